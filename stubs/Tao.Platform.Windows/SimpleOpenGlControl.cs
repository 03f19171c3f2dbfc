// Stand-in for Tao.Platform.Windows.SimpleOpenGlControl. The real control creates its OpenGL
// context through WGL and GDI, which do not exist under Mono on X11. This one holds only the
// members the viewport uses and renders into an off-screen GLX pbuffer of the control's size;
// each paint reads the frame back and draws it with GDI+, so it reaches both the window and
// Control.DrawToBitmap.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Tao.Platform.Windows
{
    public class SimpleOpenGlControl : UserControl
    {
        private const int GLX_DOUBLEBUFFER = 5, GLX_RED_SIZE = 8, GLX_GREEN_SIZE = 9, GLX_BLUE_SIZE = 10,
            GLX_ALPHA_SIZE = 11, GLX_DEPTH_SIZE = 12, GLX_DRAWABLE_TYPE = 0x8010, GLX_RENDER_TYPE = 0x8011,
            GLX_RGBA_TYPE = 0x8014, GLX_PBUFFER_BIT = 4, GLX_RGBA_BIT = 1,
            GLX_PBUFFER_HEIGHT = 0x8040, GLX_PBUFFER_WIDTH = 0x8041;
        private const int GL_BGRA = 0x80E1, GL_UNSIGNED_BYTE = 0x1401;

        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")]
        private static extern int XDefaultScreen(IntPtr display);
        [DllImport("libGL.so.1")]
        private static extern IntPtr glXChooseFBConfig(IntPtr display, int screen, int[] attributes, out int count);
        [DllImport("libGL.so.1")]
        private static extern IntPtr glXCreatePbuffer(IntPtr display, IntPtr config, int[] attributes);
        [DllImport("libGL.so.1")]
        private static extern void glXDestroyPbuffer(IntPtr display, IntPtr pbuffer);
        [DllImport("libGL.so.1")]
        private static extern IntPtr glXCreateNewContext(IntPtr display, IntPtr config, int renderType, IntPtr share, bool direct);
        [DllImport("libGL.so.1")]
        private static extern bool glXMakeContextCurrent(IntPtr display, IntPtr draw, IntPtr read, IntPtr context);
        [DllImport("libGL.so.1")]
        private static extern void glFinish();
        [DllImport("libGL.so.1")]
        private static extern void glReadPixels(int x, int y, int width, int height, int format, int type, IntPtr pixels);

        private static IntPtr _display;
        private IntPtr _config, _context, _pbuffer;
        private Size _pbufferSize;
        private bool _autoFinish;

        public SimpleOpenGlControl()
        {
            SetStyle(ControlStyles.Opaque | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>
        /// Creates the context and makes it current, so GL calls work from here on.
        /// </summary>
        public void InitializeContexts()
        {
            if (_display == IntPtr.Zero)
                _display = XOpenDisplay(IntPtr.Zero);
            if (_display == IntPtr.Zero)
                throw new InvalidOperationException("No X display for OpenGL");
            int count;
            IntPtr configs = glXChooseFBConfig(_display, XDefaultScreen(_display), new[] {
                GLX_DRAWABLE_TYPE, GLX_PBUFFER_BIT, GLX_RENDER_TYPE, GLX_RGBA_BIT,
                GLX_RED_SIZE, 8, GLX_GREEN_SIZE, 8, GLX_BLUE_SIZE, 8, GLX_ALPHA_SIZE, 8,
                GLX_DEPTH_SIZE, 24, GLX_DOUBLEBUFFER, 1, 0 }, out count);
            if (configs == IntPtr.Zero || count == 0)
                throw new InvalidOperationException("No GLX pbuffer configuration");
            _config = Marshal.ReadIntPtr(configs);
            _context = glXCreateNewContext(_display, _config, GLX_RGBA_TYPE, IntPtr.Zero, true);
            MakeCurrent();
        }

        /// <summary>
        /// Whether each paint waits for GL to finish before it reads the frame back.
        /// </summary>
        public bool AutoFinish
        {
            get { return _autoFinish; }
            set { _autoFinish = value; }
        }

        /// <summary>
        /// Asks for a repaint, which renders a new frame.
        /// </summary>
        public void Draw()
        {
            Invalidate();
        }

        /// <summary>
        /// Makes the context current on a pbuffer of the control's size, recreating the pbuffer
        /// when the size changed.
        /// </summary>
        private void MakeCurrent()
        {
            if (_context == IntPtr.Zero)
                return;
            Size size = new Size(Math.Max(1, Width), Math.Max(1, Height));
            if (_pbuffer == IntPtr.Zero || size != _pbufferSize)
            {
                IntPtr old = _pbuffer;
                _pbuffer = glXCreatePbuffer(_display, _config,
                    new[] { GLX_PBUFFER_WIDTH, size.Width, GLX_PBUFFER_HEIGHT, size.Height, 0 });
                _pbufferSize = size;
                glXMakeContextCurrent(_display, _pbuffer, _pbuffer, _context);
                if (old != IntPtr.Zero)
                    glXDestroyPbuffer(_display, old);
            }
            else
            {
                glXMakeContextCurrent(_display, _pbuffer, _pbuffer, _context);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            MakeCurrent();
            base.OnResize(e);
            Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            MakeCurrent();
        }

        /// <summary>
        /// Runs after the subclass has drawn: copies the finished frame onto the control.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_context != IntPtr.Zero && Width > 0 && Height > 0)
            {
                MakeCurrent();
                if (_autoFinish)
                    glFinish();
                using (Bitmap frame = new Bitmap(_pbufferSize.Width, _pbufferSize.Height, PixelFormat.Format32bppRgb))
                {
                    BitmapData data = frame.LockBits(new Rectangle(Point.Empty, frame.Size), ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);
                    glReadPixels(0, 0, frame.Width, frame.Height, GL_BGRA, GL_UNSIGNED_BYTE, data.Scan0);
                    frame.UnlockBits(data);
                    frame.RotateFlip(RotateFlipType.RotateNoneFlipY);
                    e.Graphics.DrawImageUnscaled(frame, 0, 0);
                }
            }
            base.OnPaint(e);
        }
    }
}
