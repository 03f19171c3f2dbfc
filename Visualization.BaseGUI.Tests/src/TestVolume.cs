using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using Visulaization.BaseGUI;

namespace Visualization.BaseGUI.Tests
{
    /// <summary>
    /// Runs before every test here: works from the output folder, where the shader files lie,
    /// and writes the synthetic volume that TestFileLoading reads. StartProgram opens the main
    /// window as Program.Main does; the viewport initialises GLUT, which freeglut allows once a
    /// process, so every test shares this one window.
    /// </summary>
    [SetUpFixture]
    public class TestVolume
    {
        public static VisLUFrame Frame;
        public static BaseUserInterfaceController Controller;
        public static BaseUserInterface UI;
        private static Thread _thread;

        [OneTimeTearDown]
        public void CloseWindows()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Dispose();
        }

        public static Bitmap View()
        {
            return UI._oglViewPort.Screenshot(UI._oglViewPort);
        }

        [OneTimeSetUp]
        public void WriteVolumes()
        {
            Directory.SetCurrentDirectory(TestContext.CurrentContext.TestDirectory);
            Directory.CreateDirectory("DataFiles");
            Write("DataFiles/cthead128x128x128.dat", 128);
            Write("DataFiles/ball32.dat", 32);
        }

        /// <summary>
        /// Opens the window on first use, on the thread the tests run on, which then holds its
        /// GL context and receives the worker's events as the program's own thread does.
        /// </summary>
        public static void StartProgram()
        {
            if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            if (Frame != null)
            {
                Assert.AreSame(_thread, Thread.CurrentThread, "the window belongs to another thread");
                return;
            }
            _thread = Thread.CurrentThread;
            Frame = new VisLUFrame();
            var frameController = new VisLUFrameController(Frame);
            Frame.Show();
            Controller = (BaseUserInterfaceController)typeof(VisLUFrameController)
                .GetField("_baseUI", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frameController);
            UI = Controller.Control;
        }

        /// <summary>
        /// A ball whose density falls from 4095 at its centre to 0 at its rim.
        /// </summary>
        public static void Write(string path, int size)
        {
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                for (int i = 0; i < 3; i++)
                    writer.Write((ushort)size);
                float c = (size - 1) / 2f;
                for (int z = 0; z < size; z++)
                    for (int y = 0; y < size; y++)
                        for (int x = 0; x < size; x++)
                        {
                            double r = Math.Sqrt((x - c) * (x - c) + (y - c) * (y - c) + (z - c) * (z - c)) / c;
                            writer.Write((ushort)(4095 * Math.Max(0, 1 - r)));
                        }
            }
        }

        public static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            Assert.IsTrue(done(), "timed out");
        }

        /// <summary>
        /// Runs the frame's worker on a file as the Open menu does after its dialog, and closes
        /// the message box a failed load shows from the worker; tells whether one showed.
        /// </summary>
        public static bool Open(string path)
        {
            VisLUFrame frame = Frame;
            bool completed = false, message = false;
            RunWorkerCompletedEventHandler handler = (s, e) => completed = true;
            frame._backgroundWorker.RunWorkerCompleted += handler;
            frame._backgroundWorker.RunWorkerAsync(path);
            Pump(() =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().ToList())
                    if (box.GetType().Name == "MessageBoxForm" && box.Visible)
                    {
                        message = true;
                        box.Invoke((MethodInvoker)box.Close);
                    }
                return completed;
            });
            frame._backgroundWorker.RunWorkerCompleted -= handler;
            return message;
        }

        public static int CountDifferent(Bitmap a, Bitmap b)
        {
            int count = 0;
            for (int y = 0; y < Math.Min(a.Height, b.Height); y += 2)
                for (int x = 0; x < Math.Min(a.Width, b.Width); x += 2)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y))
                        count++;
            return count;
        }

        public static int CountPixels(Bitmap image, Func<Color, bool> test)
        {
            int count = 0;
            for (int y = 0; y < image.Height; y += 2)
                for (int x = 0; x < image.Width; x += 2)
                    if (test(image.GetPixel(x, y)))
                        count++;
            return count;
        }
    }
}
