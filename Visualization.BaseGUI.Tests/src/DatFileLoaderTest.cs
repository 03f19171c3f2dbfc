/*
 * Exercises volume-data plumbing as NUnit tests: loading a DatFile from disk, copying a flat float
 * buffer into a 3D array, filling an interleaved RGBA byte buffer for a 128-cube, and a few checks
 * on BitConverter, List and Console output. Only TestFileLoading and ListTest assert anything that
 * can fail; the others print values for inspection. The tests share no state and can run in any
 * order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NUnit.Framework;
using Visualization.Common;

namespace Visualization.BaseGUI.Tests
{
    [TestFixture]
    public class DatFileLoaderTest
    {
        [Test]
        public void TestSomething()
        {
            // The assertion cannot fail, so this test only shows that the runner picks up the
            // fixture and captures console output.
            System.Console.WriteLine("sadofmsad");
            Assert.IsTrue(true);
        }


        [Test]
        public void TestFileLoading()
        {
            // The path is relative, so it resolves against the test run's working directory; the
            // data file has to be present there.
            DatFile struktura = new DatFile("DataFiles/cthead128x128x128.dat");
            Assert.IsTrue(struktura.ReadFromFile());
        }

        [Test]
        public void TestFileLoading3()
        {
            // 15 × 10 × 5 gives 750 elements.
            int sizex = 15, sizey = 10, sizez = 5;
            float[] tab = new float[sizex*sizey*sizez];
            for (int i = 0; i < tab.Length; i++)
                tab[i] = i;
            float[,,] tab2 = new float[sizex, sizey, sizez];
            int count = 0;
            // i runs fastest, then j, then k, so tab2[i, j, k] ends up holding i + 15·j + 150·k;
            // for example, tab2[2, 1, 0] is 17.
            for (int k = 0; k < sizez; k++)
                for (int j = 0; j < sizey; j++)
                    for (int i = 0; i < sizex; i++)
                    {
                        tab2[i, j, k] = tab[count++];
                    }
            // Prints 750, because count was bumped once per copied element.
            System.Console.WriteLine(count);
            count = 0;

            // GetUpperBound returns the last index, not the length (14, 9 and 4 here), which is
            // why the loops below use <=.
            int xMax = tab2.GetUpperBound(0);
            int yMax = tab2.GetUpperBound(1);
            int zMax = tab2.GetUpperBound(2);
            // Each loop uses the lower and upper bounds of the same dimension, 0, 1 and 2 in turn,
            // so the walk visits all 750 elements.
            for (int x = tab2.GetLowerBound(0); x <= xMax; x++)
                for (int y = tab2.GetLowerBound(1); y <= yMax; y++)
                    for (int  z = tab2.GetLowerBound(2); z <= zMax; z++)
                    {
                        // The read is not checked; the walk only demonstrates bounds-based
                        // iteration over a rectangular array.
                        float value = tab2[x, y, z];
                        count++;
                    }
            System.Console.WriteLine(count);
        }

        [Test]
        public void TestFileLoading2()
        {
            
        }

        [Test]
        public void LoopTestCourtesyOfGamedevNetCommunity()
        {
            // One voxel for each of 128 × 128 × 128 positions, with 4 channel bytes each.
            int loop_x_addr = 128;
            int loop_y_addr = 128;
            int loop_z_addr = 128;
            int RGBA_bytes = 4;
            int intensity_bytes = 1;
            int kiks_slow_counter = 0;
            int RGBA_Buffer_Address = 0;


            // 128³ × 4 × 1 = 8,388,608 bytes.
            byte[] voxelRGBA_tab = new byte[loop_x_addr * loop_y_addr * loop_z_addr * RGBA_bytes * intensity_bytes];
            for (int i = 0; i < loop_x_addr; i++)
            {
                for (int j = 0; j < loop_y_addr; j++)
                {
                    for (int k = 0; k < loop_z_addr; k++)
                    {
                        // With intensity_bytes at 1, l only takes the value 0, so each channel
                        // stores byte 0 of the float's BitConverter bytes.
                        for (int l = 0; l < intensity_bytes; l++)
                        {
                            kiks_slow_counter++;
                            // The voxel base is ((i·128 + j)·128 + k)·4, so k is the
                            // fastest-moving axis. Voxel (0, 0, 1) starts at 4 and voxel (1, 0, 0)
                            // starts at 65,536.
                            RGBA_Buffer_Address = i * loop_y_addr * loop_z_addr * intensity_bytes * RGBA_bytes +
                                                  j * loop_z_addr * intensity_bytes * RGBA_bytes +
                                                  k * intensity_bytes * RGBA_bytes +
                                                  l;
                            // Red component for current voxel
                             voxelRGBA_tab[RGBA_Buffer_Address] = BitConverter.GetBytes((float)1)[l];
                             // Green sits one channel step past red. For voxel (0, 0, 1) red is at
                             // 4, green at 5, blue at 6 and alpha at 7.
                             RGBA_Buffer_Address =   i * loop_y_addr * loop_z_addr * intensity_bytes * RGBA_bytes +
                                                     j * loop_z_addr * intensity_bytes * RGBA_bytes +
                                                     k * intensity_bytes * RGBA_bytes +
                                                     1 * intensity_bytes +
                                                     l;
                            // Green component for current voxel
                             voxelRGBA_tab[RGBA_Buffer_Address] = BitConverter.GetBytes((float)0)[l];
                             RGBA_Buffer_Address =  i * loop_y_addr * loop_z_addr * intensity_bytes * RGBA_bytes +
                                                    j * loop_z_addr * intensity_bytes * RGBA_bytes +
                                                    k * intensity_bytes * RGBA_bytes +
                                                    2 * intensity_bytes +
                                                    l;
                            // Blue component for current voxel
                             voxelRGBA_tab[RGBA_Buffer_Address] = BitConverter.GetBytes((float)0)[l];
                             RGBA_Buffer_Address =  i * loop_y_addr * loop_z_addr * intensity_bytes * RGBA_bytes +
                                                    j * loop_z_addr * intensity_bytes * RGBA_bytes +
                                                    k * intensity_bytes * RGBA_bytes +
                                                    3 * intensity_bytes +
                                                    l;
                            // Alpha component for current voxel
                             voxelRGBA_tab[RGBA_Buffer_Address] = BitConverter.GetBytes((float)1)[l];
                        }
                    }
                }
            }
            // Prints 2,097,152, which is one count per voxel (128³).
            Console.WriteLine(kiks_slow_counter);
        }

        [Test]
        public void TestBitConverter()
        {
            // Each line prints one byte of the four-byte float 1.0, in the order given by
            // BitConverter.IsLittleEndian.
            Console.WriteLine((int)BitConverter.GetBytes((float)1)[0]);
            Console.WriteLine((int)BitConverter.GetBytes((float)1)[1]);
            Console.WriteLine((int)BitConverter.GetBytes((float)1)[2]);
            Console.WriteLine((int)BitConverter.GetBytes((float)1)[3]);
        }

        [Test]
        public void ListTest()
        {
            List<int> lista = new List<int>();
            lista.Add(0);
            lista.Add(1);
            lista.Add(2);
            // [0, 1, 2] becomes [0, 1]. Insert at index 2 then equals Count, which List allows and
            // treats as an append, giving [0, 1, 4].
            lista.RemoveAt(2);
            lista.Insert(2, 4);
            Assert.IsTrue(lista[2] == 4);
        }

        [Test]
        public void TestTime()
        {
            Int64 time = 10;
            Console.WriteLine(time);
        }
    }
}
