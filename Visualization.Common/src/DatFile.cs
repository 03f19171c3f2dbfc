/*
 * Loads a volume file whose header holds three 16-bit little-endian sizes, followed by one
 * unsigned 16-bit density per voxel. Each density is kept raw and also divided by MAX_DENSITY.
 * ReadFromFile reads the voxels and then calls GenerateGradients, which builds a per-voxel
 * gradient from central differences with edges clamped. The gradient is normalized and packed into
 * the range 0 to 1. An optional BackgroundWorker gets progress from 0 to 50 while reading and from
 * 50 to 98 for gradients. VolumeData builds an RGBA colour array from the densities on first
 * request and keeps it.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace Visualization.Common
{
    public class DatFile
    {
        /// <summary>
        /// Divisor that maps raw densities into floats, so raw 2048 becomes 0.5; VolumeData
        /// multiplies by it again to get the raw value back.
        /// </summary>
        public const float MAX_DENSITY = 4096f;
        private readonly String _fileName;
        /// <summary>
        /// _data and _dataInt are flat arrays in the same order, with x running fastest, then y,
        /// then z.
        /// </summary>
        private float[] _data;
        private int[] _dataInt;
        /// <summary>
        /// Cache filled on the first VolumeData get.
        /// </summary>
        private byte[] _volumeData;
        private int _sizeX;
        private int _sizeY;
        private int _sizeZ;

        /// <summary>
        /// Stays null until GenerateGradients runs or the setter assigns it.
        /// </summary>
        private float[] _gradients = null;

        public DatFile(String fileName)
        {
            this._fileName = fileName;
        }

        public bool ReadFromFile()
        {
            return ReadFromFile(null);
        }

        /// <summary>
        /// Drops the float densities and gradients but keeps _dataInt, the sizes and any cached
        /// VolumeData.
        /// </summary>
        public void DeleteArrays()
        {
            this._gradients = null;
            this._data = null;
        }

        public bool ReadFromFile(BackgroundWorker worker)
        {
            bool success = false;
            // Progress is reported only when a worker is supplied.
            bool canReportProgress = (worker != null);            
            bool isExisting = File.Exists(_fileName);


            if (!isExisting)
            {
                Console.WriteLine("File {0} could not be found.", _fileName);
                return success;
            }
            else
            {
                // From here on, success turns false again only if the stream ends early.
                success = true;    
            }

            // Create BinaryReader on the 16-bit little-endian file
            BinaryReader lReader = new BinaryReader(File.Open(this._fileName,FileMode.Open,FileAccess.Read,FileShare.Read));
            try
            {
                // Get byte[] data of first 6 bytes, which contain the three dimensions
                byte[] ldimBytes = lReader.ReadBytes(6);
                if (ldimBytes.Length < 6)
                    throw new EndOfStreamException();
                // Reconstruct 16-bit dimensions
                _sizeX = ldimBytes[0] | (ldimBytes[1] << 8);
                _sizeY = ldimBytes[2] | (ldimBytes[3] << 8);
                _sizeZ = ldimBytes[4] | (ldimBytes[5] << 8);
                // Each voxel takes two bytes after the 6-byte header, so a 256x256x100 volume has
                // 6,553,600 voxels and needs 13,107,200 more bytes.
                _data = new float[_sizeX*_sizeY*_sizeZ];
                _dataInt = new int[_sizeX*_sizeY*_sizeZ];

                // Read remaining shorts from file, normalize, and save them as float
                // Normalization to range [0..1] is based on maximum density of 4096, 
                // like it is expected, when the Data.dat-file was extracted
                for (int i = 0; i < _data.Length; ++i)
                {
                    _dataInt[i] = lReader.ReadUInt16();
                    // Nothing clamps the result, so raw values above 4096 give floats above 1.
                    _data[i] = _dataInt[i] / MAX_DENSITY;

                    //Report progress from 0 to 50 % for reading file
                    if (canReportProgress && i%10000 == 0)
                    {
                        // loadProgress runs from 0 towards 1 over the whole loop, so the reported
                        // value stays below 50 until every voxel is read.
                        float loadProgress = i/(float)_data.Length;
                        worker.ReportProgress((int) (Math.Min(loadProgress*50f, 50)));
                    }
                    
                }

                // Gradients come from _data, so they can only be built once every voxel has been
                // read.
                GenerateGradients(worker);
            }
            catch (EndOfStreamException e)
            {
                // A file shorter than its header, or than the voxels its header promises, ends up
                // here, leaving the arrays partly filled.
                Console.WriteLine("{0} caught and ignored.", e.GetType().Name);
                // The method then reports failure, while the sizes and arrays from this read stay
                // set.
                success = false;
            }
            finally
            {
                // Runs on both success and failure, so the file handle is released; exceptions
                // other than EndOfStreamException still propagate after this.
                lReader.Close();
            }

            return success;
        }

        public void GenerateGradients(BackgroundWorker worker)
        {
            bool canReportProgress = (worker != null);

            // Copies the flat array into [x, y, z] form, using flat index x + sizeX*(y + sizeY*z),
            // so neighbour lookups can use coordinates.
            float[,,] localData = new float[_sizeX, _sizeY, _sizeZ];
            // Three floats per voxel, in the same x-fastest order as _data.
            _gradients = new float[_sizeX*_sizeY*_sizeZ*3];
            int count = 0;

            int index = 0;
            for (int z = 0; z < _sizeZ; z++)
            {
                for (int y = 0; y < _sizeY; y++)
                {
                    for (int x = 0; x < _sizeX; x++)
                    {
                        localData[x, y, z] = _data[index++];

                    }
                }
            }

          
            index = 0;

            int counter = 0;
            for (int z = 0; z < _sizeZ; z++)
            {
                for (int y = 0; y < _sizeY; y++)
                {
                    for (int x = 0; x < _sizeX; x++)
                    {
                        Vector3 gradient = GetGradient(ref localData, x, y, z);

                        // A zero gradient, as in a flat region, is left as is and encodes as 0.5
                        // in all three channels.
                        if (gradient.Magnitude != 0)
                            gradient.Normalize();


                        // Maps each component from -1..1 to 0..1; for example -1 becomes 0 and 0.6
                        // becomes 0.8.
                        _gradients[index++] = (gradient.X + 1) * 0.5f;
                        _gradients[index++] = (gradient.Y + 1) * 0.5f;
                        _gradients[index++] = (gradient.Z + 1) * 0.5f;

                        // These counts feed only the console message after the loop.
                        if (gradient.X < 0)
                            count++;
                        if (gradient.Y < 0)
                            count++;
                        if (gradient.Z < 0)
                            count++;

                        //Report progress from 50 to 98
                        if (canReportProgress && (counter++%10000 < 3))
                        {
                            // Because of the short-circuit above, counter advances only when a
                            // worker exists, and progress is reported three times per 10000 voxels
                            // (counter values 0, 1, 2, 10000, ...).
                            float gradientProgress = counter/(float) _data.Length;
                            // With counter/length reaching 1, this expression reaches the cap of 98.
                            worker.ReportProgress((int) Math.Min(98, (50 + gradientProgress*48)));
                        }


                    }
                }
            }

            Console.WriteLine("Done with Gradients. Negative components {0}/{1}", count,
                              (_sizeX*_sizeY*_sizeZ*3));
        }

        /// <summary>
        /// Takes half the difference of the two neighbours on each axis. At a border the missing
        /// neighbour clamps to the voxel itself: at x=0, with data[0]=0.2 and data[1]=0.6, X =
        /// 0.5*(0.6-0.2) = 0.2.
        /// </summary>
        private Vector3 GetGradient(ref float[,,] data, int x, int y, int z)
        {   
            Vector3 result = new Vector3();
            
            float xRight = GetClampedVal(data, x + 1, y, z);
            float xLeft = GetClampedVal(data, x - 1, y, z);

            float yTop = GetClampedVal(data, x, y + 1, z);
            float yBottom = GetClampedVal(data, x, y - 1, z);

            float zFront = GetClampedVal(data, x, y, z + 1);
            float zBack = GetClampedVal(data, x, y, z - 1);

            result.X = 0.5f*(xRight - xLeft);
            result.Y = 0.5f*(yTop - yBottom);
            result.Z = 0.5f*(zFront - zBack);

            return result;
        }

        /// <summary>
        /// Pulls each coordinate into 0..size-1, so x=-1 reads x=0 and x=sizeX reads sizeX-1.
        /// </summary>
        private float GetClampedVal(float[,,] data, int x, int y, int z)
        {
            x = Math.Min(Math.Max(x, 0), _sizeX - 1);
            y = Math.Min(Math.Max(y, 0), _sizeY - 1);
            z = Math.Min(Math.Max(z, 0), _sizeZ - 1);

            return data[x, y, z];
        }

        public String FileNameFullPath
        {
            get
            {
                return _fileName;
            }
        }

        public String FileName
        {
            get
            {
                // If there is no backslash or slash, LastIndexOfAny returns -1 and the whole
                // string is returned.
                int filenameIndex = _fileName.LastIndexOfAny(new[] { '\\', '/' });
                return _fileName.Substring(filenameIndex + 1); // without backslash                
            }
        }

        public float[] Gradients
        {          
            get
            {
                return _gradients;
            }
            set
            {
                _gradients = value;
            }
        }

        public int SizeZ
        {
            get
            {
                return _sizeZ;
            }
        }

        public int SizeY
        {
            get
            {
                return _sizeY;
            }
        }

        public int SizeX
        {
            get
            {
                return _sizeX;
            }
        }

        public float[] Data
        {
            get
            {
                return _data;
            }
        }

        /// <summary>
        /// Raw 16-bit densities, as read, before division.
        /// </summary>
        public int[] DataInt
        {
            get { return _dataInt; }
            set { _dataInt = value; }
        }

        /// <summary>
        /// Built from _data on the first get; later gets return the same array without looking at
        /// _data again.
        /// </summary>
        public byte[] VolumeData
        {
            get
            {
                if (this._volumeData != null)
                {
                    return this._volumeData;
                }

                // v moves four bytes per voxel, in R, G, B, A order.
                int v = 0;
                // One RGBA entry per voxel.
                byte[] data = new byte[this._data.Length * 4];
                for (int i = 0; i < this._data.Length; i++)
                {

                    // Voxels below raw density 384 are red, those above 384 are blue, and those at
                    // 384 are black. Alpha is always 255.
                    data[v++] = (byte)((this._data[i] * MAX_DENSITY < 384) ? 0xFF : 0x00);
                    data[v++] = 0x00;
                    data[v++] = (byte)((this._data[i] * MAX_DENSITY > 384) ? 0xFF : 0x00);
                    data[v++] = 0xFF;
                    
                }
                this._volumeData = data;

                return this._volumeData;
            }
        }



    }
}
