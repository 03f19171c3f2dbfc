/*
 * A WinForms OpenGL control that uploads a volume's density and gradient data into 3D textures,
 * builds a 1D color and alpha lookup texture, and hands drawing, matrix setup and input handling
 * to an IRenderer. A renderer must exist before InitControl runs: assigning Renderer on an
 * uninitialized control calls InitControl(null), which sets up OpenGL and initializes the
 * renderer, while InitControl with a file also fills texture units 0, 3 and 1. Paint and resize
 * reach the renderer only after initialization. Input events are forwarded to the renderer, and a
 * repaint is requested only when it reports a change and the time throttle allows it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Tao.OpenGl;
using Tao.FreeGlut;
using Visualization.Common;

namespace Visualization.TaoOpenGL
{
    /// <summary>
    /// Viewport for an OpenGL Control. This inherits from SimpleOpenGLControl in the Tao Library
    /// </summary>
    public class OGLViewport : Tao.Platform.Windows.SimpleOpenGlControl
    {
        #region Member Variables

        /// <summary>
        /// Shared by every instance; each InitOpenGL call increments it, so the first
        /// initialization yields 0.
        /// </summary>
        internal static int _openglContextID = -1;

        /// <summary>
        /// Voxel dimensions copied from the DatFile; the unchecked cast keeps only the low 16 bits
        /// of larger sizes.
        /// </summary>
        private UInt16 sizeX, sizeY, sizeZ;
        /// <summary>
        /// Each is the next power of two at or above the matching voxel size, e.g. 100 becomes 128.
        /// </summary>
        private int texSizeX, texSizeY, texSizeZ;
        //The control has been initialized
        private bool _initialized = false;
        //A file has been loaded
        private bool _fileLoaded = false;

        private int texture = -1; //The volume texture, texSizeX by texSizeY by texSizeZ

        private int lookupTexture = -1;  //The lookup texture for the transfer function
        /// <summary>
        /// Unlike the other two texture names, 0 rather than -1 marks this one as not yet
        /// generated.
        /// </summary>
        private int _gradientTexture = 0; //Texture for precomputed gradients

        private IRenderer _renderer;

        /// <summary>
        /// Set on every InitOpenGL first pass to record whether glutInit threw.
        /// </summary>
        internal static bool GLUT = false;

        #endregion

        #region Constructors and Initializers

        public OGLViewport()
            : base()
        {
            InitializeContexts();
            AutoFinish = true;
            _initialized = false;
        }

        /// <summary>
        /// Renders first, then copies the given control's pixels, so the bitmap takes Ctrl's size
        /// rather than this viewport's.
        /// </summary>
        public Bitmap Screenshot(System.Windows.Forms.Control Ctrl)
        {
            int width = Ctrl.Width;
            int height = Ctrl.Height;

            if (Initialized)
            {
                _renderer.Render();
            }
            Bitmap bmp = new Bitmap(width, height);
            Ctrl.DrawToBitmap(bmp, Rectangle.FromLTRB(0, 0, width, height));
            return bmp;
        }

        /// <summary>
        /// GL names are freed only if they were ever generated, which -1 marks (0 for the
        /// gradient texture).
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (lookupTexture != -1) Gl.glDeleteTextures(1, ref lookupTexture);
            if (texture != -1) Gl.glDeleteTextures(1, ref texture);
            if (_gradientTexture != 0) Gl.glDeleteTextures(1, ref _gradientTexture);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the control.  This is equivalent to an OpenGL Display's Init method
        /// </summary>
        public void InitControl(DatFile file)
        {
            // Must run before the texture setup because it generates the lookup texture name that
            // CreateLookup binds.
            InitOpenGL();
            // With a null file no volume, gradient or lookup texture is created; only OpenGL and
            // the renderer are initialized.
            if (file != null)
            {
                SetTexture3D(file);
                SetGradientTexture3D(file);
                CreateLookup();
            }
            _renderer.Init();
        }

        #endregion

        #region Control Callbacks

        /// <summary>
        /// Before initialization only the base painting runs, since the renderer may not exist yet.
        /// </summary>
        protected sealed override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            if (Initialized)
            {
                _renderer.Render();
            }
            base.OnPaint(e);
        }

        protected sealed override void OnResize(EventArgs e)
        {
            if (Initialized)
            {
                // Recomputes the renderer's projection and view on every resize, but only once the
                // control is initialized.
                _renderer.SetupMatrices();
                OGLHelper.CheckError("Setup Matrices");
            }
            base.OnResize(e);
        }

        #endregion

        #region Texture Setup
        /// <summary>
        /// Sets the gradient texture
        /// </summary>
        /// <param name="datFile"></param>
        private void SetGradientTexture3D(DatFile datFile)
        {
            sizeX = (UInt16)datFile.SizeX;
            sizeY = (UInt16)datFile.SizeY;
            sizeZ = (UInt16)datFile.SizeZ;
            // Worked example: size 100 gives log2 of about 6.64, rounded up to 7, so 2^7 = 128.
            texSizeX = (int)Math.Pow(2, Math.Ceiling(Math.Log(sizeX) / Math.Log(2)));
            texSizeY = (int)Math.Pow(2, Math.Ceiling(Math.Log(sizeY) / Math.Log(2)));
            texSizeZ = (int)Math.Pow(2, Math.Ceiling(Math.Log(sizeZ) / Math.Log(2)));
            // Gradients live on texture unit 3, volume density on unit 0 and the lookup on unit 1.
            // The renderer's samplers must match these units. A previous file's texture is freed.
            Gl.glActiveTexture(Gl.GL_TEXTURE3);
            // Reloading a file frees the previous gradient texture before generating a new name.
            if (_gradientTexture != 0) Gl.glDeleteTextures(1, ref _gradientTexture);
            Gl.glGenTextures(1, out _gradientTexture);
            Gl.glBindTexture(Gl.GL_TEXTURE_3D, _gradientTexture);

            Gl.glTexParameteri(Gl.GL_TEXTURE_3D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR);
            Gl.glTexParameteri(Gl.GL_TEXTURE_3D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR);

            // Allocates full power-of-two storage with no data, then uploads only the real voxel
            // block into the corner; texels outside it are left unspecified.
            Gl.glTexImage3D(Gl.GL_TEXTURE_3D, 0, Gl.GL_RGB, texSizeX, texSizeY, texSizeZ, 0,
                Gl.GL_RGB, Gl.GL_FLOAT, null);
            // err accumulates both checks, so the success message prints only when neither call
            // reported an error.
            bool err = OGLHelper.CheckError("Set Gradient Tex: glTexImage3D");
            // Gradients must hold sizeX*sizeY*sizeZ RGB float triples.
            Gl.glTexSubImage3D(Gl.GL_TEXTURE_3D, 0, 0, 0, 0, sizeX, sizeY, sizeZ, Gl.GL_RGB, Gl.GL_FLOAT, datFile.Gradients);
            err |= OGLHelper.CheckError("Set Gradient Tex: glTexSubImage3D");
            if (!err)
                Console.WriteLine("Gradient Loading produced no error");
            _fileLoaded = true;
        }

        /// <summary>
        /// Sets the data texture from the 3D data of a Dat file
        /// </summary>
        /// <param name="datFile"></param>
        private void SetTexture3D(DatFile datFile)
        {
            sizeX = (UInt16)datFile.SizeX;
            sizeY = (UInt16)datFile.SizeY;
            sizeZ = (UInt16)datFile.SizeZ;
            texSizeX = (int)Math.Pow(2, Math.Ceiling(Math.Log(sizeX) / Math.Log(2)));
            texSizeY = (int)Math.Pow(2, Math.Ceiling(Math.Log(sizeY) / Math.Log(2)));
            texSizeZ = (int)Math.Pow(2, Math.Ceiling(Math.Log(sizeZ) / Math.Log(2)));

            // The density volume lives on unit 0; the renderer's sampler must match.
            Gl.glActiveTexture(Gl.GL_TEXTURE0);
            if (texture != -1) Gl.glDeleteTextures(1, ref texture);
            Gl.glGenTextures(1, out texture);
            Gl.glBindTexture(Gl.GL_TEXTURE_3D, texture);

            Gl.glTexParameteri(Gl.GL_TEXTURE_3D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR);
            Gl.glTexParameteri(Gl.GL_TEXTURE_3D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR);
            //Clamp instead of wrapping
            Gl.glTexParameteri(Gl.GL_TEXTURE_3D, Gl.GL_TEXTURE_WRAP_S, Gl.GL_CLAMP);
            Gl.glTexParameteri(Gl.GL_TEXTURE_3D, Gl.GL_TEXTURE_WRAP_T, Gl.GL_CLAMP);
            Gl.glTexParameteri(Gl.GL_TEXTURE_3D, Gl.GL_TEXTURE_WRAP_R, Gl.GL_CLAMP);
            Gl.glTexImage3D(Gl.GL_TEXTURE_3D, 0, Gl.GL_LUMINANCE,
                        texSizeX, texSizeY, texSizeZ, 0,
                        Gl.GL_LUMINANCE, Gl.GL_FLOAT, null);
            // Data supplies one float per voxel, stored as luminance.
            Gl.glTexSubImage3D(Gl.GL_TEXTURE_3D, 0, 0, 0, 0, sizeX, sizeY, sizeZ, Gl.GL_LUMINANCE, Gl.GL_FLOAT, datFile.Data);

            OGLHelper.CheckError("SetTexture3D");
            _fileLoaded = true;
        }

        /// <summary>
        /// Generates a default black to white color lookup with full alpha
        /// </summary>
        public void CreateLookup()
        {
            // Two points at full alpha give a linear ramp from black at density 0 to white at
            // density 1.
            List<PointF> densityAlpha = new List<PointF>(2);
            List<Color> colors = new List<Color>(2);

            colors.Add(Color.Black);
            colors.Add(Color.White);
            densityAlpha.Add(new PointF(0, 1));
            densityAlpha.Add(new PointF(1, 1));

            CreateLookup(densityAlpha, colors);
        }

        /// <summary>
        /// Generates the transfer function based on the given density lookups and color data
        /// </summary>
        /// <param name="densityAlpha">List of points defining the transfer function, including density and alpha<br/>
        /// X-values should be 0, increase to 1</param>
        /// <param name="colors">List of colors.  These are interpolated between the values of densityAlpha</param>
        public void CreateLookup(List<PointF> densityAlpha, List<Color>colors)
        {
            int texSizeX;
            // The lookup is as wide as the largest texture GL allows; this local shadows the field
            // of the same name.
            Gl.glGetIntegerv(Gl.GL_MAX_TEXTURE_SIZE, out texSizeX);
            // Four floats per texel, RGBA; texels past the last density point stay zero, i.e.
            // transparent black.
            float[] lookupArray = new float[texSizeX * 4];

            int lines = densityAlpha.Count;
            float[] density = new float[lines];
            float[,] colsRGB = new float[lines, 3];
            float[] alpha = new float[lines];

            for (int l = 0; l < densityAlpha.Count; l++)
            {
                density[l] = densityAlpha[l].X;
                alpha[l] = densityAlpha[l].Y;
                // colors needs at least as many entries as densityAlpha, one per point.
                colsRGB[l, 0] = colors[l].R / 255f;
                colsRGB[l, 1] = colors[l].G / 255f;
                colsRGB[l, 2] = colors[l].B / 255f;
            }

            int start = 0, minIndex;
            // Each segment fills texels from start up to round(density[end]*width); with width
            // 1024 and densities 0, 0.5, 1, texels 0-511 and 512-1023 are filled. X values must
            // stay within 0 to 1.
            for (int l = 0; l < density.Length - 1; l++)
            {
                int end = l + 1;
                minIndex = (int)Math.Round((double)density[end] * texSizeX) * 4;
                float segSize = (minIndex - start) / 4f;
                // A density lower than the one before it aborts the whole call, so no texture is
                // uploaded and nothing is redrawn.
                if (segSize < 0) return;
                // Per-texel step; black to white over 512 texels gives diffR = 1/512.
                float diffR = (colsRGB[end, 0] - colsRGB[l, 0]) / segSize;
                float diffG = (colsRGB[end, 1] - colsRGB[l, 1]) / segSize;
                float diffB = (colsRGB[end, 2] - colsRGB[l, 2]) / segSize;
                float diffA = (alpha[end] - alpha[l]) / segSize;

                lookupArray[start] =     colsRGB[l, 0];
                lookupArray[start + 1] = colsRGB[l, 1];
                lookupArray[start + 2] = colsRGB[l, 2];
                lookupArray[start + 3] = alpha[l];
                int previousStart = start;
                // Each texel adds one step to the previous one, a linear ramp; the segment's end
                // value itself is written only as the first texel of the next segment.
                for (int next = start + 4; next < minIndex; next += 4)
                {
                    lookupArray[next] = lookupArray[previousStart] + diffR;
                    lookupArray[next + 1] = lookupArray[previousStart + 1] + diffG;
                    lookupArray[next + 2] = lookupArray[previousStart + 2] + diffB;
                    lookupArray[next + 3] = lookupArray[previousStart + 3] + diffA;

                    previousStart = next;
                }
                start = minIndex;
            }
            // The lookup lives on unit 1; glTexImage1D reallocates it, so each call replaces the
            // previous table.
            Gl.glActiveTexture(Gl.GL_TEXTURE1);
            Gl.glBindTexture(Gl.GL_TEXTURE_1D, lookupTexture);
            Gl.glTexParameteri(Gl.GL_TEXTURE_1D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR);
            Gl.glTexParameteri(Gl.GL_TEXTURE_1D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR);
            Gl.glTexParameteri(Gl.GL_TEXTURE_1D, Gl.GL_TEXTURE_WRAP_S, Gl.GL_CLAMP);

            Gl.glTexImage1D(Gl.GL_TEXTURE_1D, 0, Gl.GL_RGBA, texSizeX, 0, Gl.GL_RGBA, Gl.GL_FLOAT, lookupArray);
            OGLHelper.CheckError("Create Lookup");
            Draw();
        }

        #endregion

        #region Mouse Input

        /// <summary>
        /// Reading this property has a side effect: it returns true at most once per 200000 ticks
        /// (20 ms at 100 ns per tick) and resets the timer when it does. Changes that fall inside
        /// the window are not repainted until a later event passes.
        /// </summary>
        private bool Threshold
        {
            get
            {
                DateTime now = DateTime.Now;
                long diff = now.Ticks - _then.Ticks;
                if (diff > 200000)
                {
                    _then = now;
                    return true;
                }
                else
                    return false;
            }
        }
        //Tick cool down, because refreshing like crazy
        private DateTime _then = DateTime.Now;

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The renderer handles the event first and returns true only when the view changed.
            if (_renderer != null && _renderer.OnMouseDown(e))
                if (Threshold)
                    Invalidate();
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_renderer != null && _renderer.OnMouseUp(e))
                if (Threshold)
                    Invalidate();
        }

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_renderer != null && _renderer.OnMouseMove(e))
                if (Threshold)
                    Invalidate();
        }

        protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (_renderer != null && _renderer.OnMouseWheel(e))
                if (Threshold)
                    Invalidate();
        }

        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (_renderer != null && _renderer.OnKeyPress(e))
                if (Threshold)
                    Invalidate();
        }

        #endregion

        #region Private util functions

        /// <summary>
        /// Initializes OpenGL.  This should only be called once
        /// </summary>
        private void InitOpenGL()
        {
            // Version checks, GLUT setup and the texture unit query run once; the context counter
            // and function reload below run on every call.
            if (!_initialized)
            {
                OGLHelper.CheckVersionAndExt(false);
                try
                {
                    // Any exception from glutInit is caught and only clears the GLUT flag.
                    Glut.glutInit();
                    Console.WriteLine("GLUT init successful.");
                    GLUT = true;
                }
                catch (Exception)
                {
                    GLUT = false;
                }

                int val;
                Gl.glGetIntegerv(Gl.GL_MAX_TEXTURE_UNITS, out val);
                Console.WriteLine("GL_MAX_TEXTURE_UNITS: " + val);
            }
            _initialized = true;
            //Setup contextID and reload functions
            _openglContextID++;
            // Refreshes Tao's GL entry points for the current context.
            Gl.ReloadFunctions();

            // Generates the lookup texture name on the first call. CreateLookup binds it.
            if (lookupTexture == -1) Gl.glGenTextures(1, out lookupTexture);
            OGLHelper.CheckError("Init OpenGL");
        }
        #endregion

        #region Properties

        /// <summary>
        /// Exposes the assigned renderer
        /// </summary>
        public IRenderer Renderer
        {
            get { return _renderer; }
            set
            {
                //Fail on null value
                if (value == null)
                    return;
                if (_initialized)
                {
                    // The old renderer is cleaned up before its replacement is initialized and
                    // given its matrices, then a repaint is requested.
                    _renderer.CleanUp();
                    _renderer = value;
                    _renderer.Init();
                    _renderer.SetupMatrices();
                    Invalidate();
                }
                else
                {
                    _renderer = value;
                    // Assigning the first renderer before initialization triggers full control
                    // setup without a file.
                    InitControl(null);
                }
            }
        }

        /// <summary>
        /// Whether or not the control has been initialized
        /// </summary>
        private bool Initialized { get { return _initialized; } }
        /// <summary>
        /// Whether or not we have loaded a dat file
        /// </summary>
        public bool FileLoaded { get { return _fileLoaded; } }
        /// <summary>
        /// Returns a fresh array on each read, holding zeros until a file has been loaded.
        /// </summary>
        public UInt16[] DataSize
        {
            get
            {
                UInt16[] dataSize = new UInt16[3];
                dataSize[0] = sizeX;
                dataSize[1] = sizeY;
                dataSize[2] = sizeZ;
                return dataSize;
            }
        }
        public int[] TexSize
        {
            get
            {
                int[] texSize = new int[3];
                texSize[0] = texSizeX;
                texSize[1] = texSizeY;
                texSize[2] = texSizeZ;
                return texSize;
            }
        }
        public int LookupTexture { get { return lookupTexture; } }
        public int VolumeTexture { get { return texture; } }
        public int GradientTexture { get { return _gradientTexture; } }
        #endregion
    }
}
