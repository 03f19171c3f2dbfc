using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using Visulaization.BaseGUI;

namespace Visualization.BaseGUI.Tests
{
    /// <summary>
    /// The main window's jobs; File > Exit comes last, as it closes the shared window.
    /// </summary>
    [TestFixture, Order(2)]
    public class ProgramTest
    {
        private VisLUFrame _frame;
        private BaseUserInterface _ui;

        [SetUp]
        public void Start()
        {
            // The program and its window are shared by all fixtures, so each test starts from the
            // slicing view and an empty transfer function no matter what earlier tests left
            // behind.
            TestVolume.StartProgram();
            _frame = TestVolume.Frame;
            _ui = TestVolume.UI;
            _frame._menuItemSlicing.PerformClick();
            _frame._menuItemClearTF.PerformClick();
        }

        /// <summary>
        /// Calls the protected Control handler through reflection so the event runs at once,
        /// without real input. The handler must name a non-public instance method of Control,
        /// otherwise GetMethod returns null and Invoke throws.
        /// </summary>
        internal static void Mouse(Control control, string handler, MouseButtons button, int clicks, int x, int y, int delta)
        {
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(button, clicks, x, y, delta) });
        }

        internal static void DoubleClick(Control control, int x, int y)
        {
            // The click count is 2 because this stands for the second click of a double click.
            Mouse(control, "OnMouseDoubleClick", MouseButtons.Left, 2, x, y, 0);
        }

        [Test, Order(1)]
        public void StartShowsTheMainWindow()
        {
            Assert.AreEqual("Visualization LU1", _frame.Text);
            Assert.AreEqual("No File Loaded.", _frame._statusLabel.Text);
            Assert.AreSame(_ui, _frame.Controls.OfType<BaseUserInterface>().Single());
            Assert.IsTrue(_ui._groupBoxSlicing.Visible);
            Assert.IsFalse(_ui._groupBoxRay.Visible);
            Assert.IsNotNull(_frame.Icon);
        }

        [Test, Order(2)]
        public void OpeningAFileShowsItsNameHistogramAndVolume()
        {
            Bitmap before = TestVolume.View();
            TestVolume.Open("DataFiles/ball32.dat");

            Assert.AreEqual("ball32.dat", _frame._statusLabel.Text);
            Assert.AreEqual(100, _frame._progressBar.Value);
            Assert.IsNotNull(_ui.transferFunctionControl.Histogram);
            Assert.IsTrue(_frame._toolPopUp.Visible);
            Assert.AreEqual("ball32.dat", _frame._toolPopUp.DropDownItems[0].Text);
            Assert.Greater(TestVolume.CountDifferent(before, TestVolume.View()), 100);
        }

        [Test]
        public void OpenDoesNothingWhileAFileIsLoading()
        {
            bool dialog = false;
            // A Windows Forms timer ticks on the UI thread, even inside a modal dialog's message
            // loop. If Open showed a file dialog, this closes it so the test cannot hang, and
            // records that one appeared.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    dialog = true;
                    form.Close();
                }
            };
            timer.Start();
            // Starting the worker directly makes it busy before the Open menu item is clicked.
            _frame._backgroundWorker.RunWorkerAsync("DataFiles/ball32.dat");
            _frame._openMenuItem.PerformClick();
            timer.Dispose();
            // Waits for the load to finish so the status label shows the file that was already
            // loading.
            TestVolume.Pump(() => !_frame._backgroundWorker.IsBusy);

            Assert.IsFalse(dialog);
            Assert.AreEqual("ball32.dat", _frame._statusLabel.Text);
        }

        [Test]
        public void AFailedLoadKeepsTheVolumeAndResetsTheStatus()
        {
            TestVolume.Open("DataFiles/ball32.dat");
            // Adding a point makes the view differ from the plain one, so an unchanged view after
            // the failed load is a real check.
            DoubleClick(_ui.transferFunctionControl, _ui.transferFunctionControl.Width / 2, 10);
            Bitmap before = TestVolume.View();
            // Only the first 32000 bytes are copied, so reading the file fails partway through.
            File.WriteAllBytes("DataFiles/half.dat", File.ReadAllBytes("DataFiles/ball32.dat").Take(32000).ToArray());

            Assert.IsTrue(TestVolume.Open("DataFiles/half.dat"));
            Assert.AreEqual("No File Loaded.", _frame._statusLabel.Text);
            Assert.AreEqual(0, _frame._progressBar.Value);
            Assert.AreEqual(0, TestVolume.CountDifferent(before, TestVolume.View()));
        }

        /// <summary>
        /// Paints only the clip rectangle. Pixels outside it are left as the new bitmap's initial
        /// contents.
        /// </summary>
        private static Bitmap PaintStrip(Panel strip, Rectangle clip)
        {
            var image = new Bitmap(strip.Width, strip.Height);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.SetClip(clip);
                typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(strip, new object[] { new PaintEventArgs(g, clip) });
            }
            return image;
        }

        [Test]
        public void TheColourStripPaintsAnyPartAsTheWholeStripShowsIt()
        {
            var editor = _ui.transferFunctionControl;
            DoubleClick(editor, editor.Width / 4, 10);
            DoubleClick(editor, editor.Width * 3 / 4, 10);
            Bitmap whole = PaintStrip(_ui._colorPanel, _ui._colorPanel.ClientRectangle);
            Rectangle part = new Rectangle(editor.Width / 2, 0, editor.Width / 3, _ui._colorPanel.Height);
            Bitmap partly = PaintStrip(_ui._colorPanel, part);

            // An empty clip must not throw.
            Assert.DoesNotThrow(() => PaintStrip(_ui._colorPanel, Rectangle.Empty));
            // Only the middle row inside the partial clip is compared, pixel by pixel, with the
            // full paint.
            for (int x = part.Left; x < part.Right; x++)
                Assert.AreEqual(whole.GetPixel(x, part.Height / 2), partly.GetPixel(x, part.Height / 2), "x = " + x);
        }

        [Test]
        public void ScreenshotSavesTheDrawnFrame()
        {
            TestVolume.Open("DataFiles/ball32.dat");
            Bitmap shot = TestVolume.View();
            shot.Save("shot.png", ImageFormat.Png);

            using (var saved = new Bitmap("shot.png"))
            {
                Assert.AreEqual(0, TestVolume.CountDifferent(shot, saved));
                Assert.Greater(TestVolume.CountPixels(saved, c => c.R > 50), 100);
            }
        }

        [Test]
        public void EditingTheFunctionRecoloursTheView()
        {
            TestVolume.Open("DataFiles/ball32.dat");
            Bitmap before = TestVolume.View();
            var editor = _ui.transferFunctionControl;
            DoubleClick(editor, editor.Width / 2, 0);

            Assert.AreEqual(1, editor.TransferFunction.Count);
            Assert.Greater(TestVolume.CountDifferent(before, TestVolume.View()), 100);
        }

        [Test]
        public void DraggingAPointOutInOneLongMoveDeletesIt()
        {
            var editor = _ui.transferFunctionControl;
            DoubleClick(editor, editor.Width / 2, 20);
            Mouse(editor, "OnMouseDown", MouseButtons.Left, 1, editor.Width / 2, 20, 0);
            // One move that ends 200 pixels below the control's bottom edge, with no steps in
            // between.
            Mouse(editor, "OnMouseMove", MouseButtons.Left, 0, editor.Width / 2, editor.Height + 200, 0);
            Mouse(editor, "OnMouseUp", MouseButtons.Left, 1, editor.Width / 2, editor.Height + 200, 0);

            Assert.AreEqual(0, editor.TransferFunction.Count);
        }

        [Test]
        public void ClearFromTheMenuEmptiesTheFunctionAndResetsTheView()
        {
            TestVolume.Open("DataFiles/ball32.dat");
            Bitmap plain = TestVolume.View();
            var editor = _ui.transferFunctionControl;
            DoubleClick(editor, editor.Width / 2, 0);
            Assert.Greater(TestVolume.CountDifferent(plain, TestVolume.View()), 100);

            _frame._menuItemClearTF.PerformClick();
            Assert.AreEqual(0, editor.TransferFunction.Count);
            Assert.AreEqual(0, TestVolume.CountDifferent(plain, TestVolume.View()));
        }

        [Test]
        public void DetachedEditorEditsTheSameFunctionAndFollowsTheHistogram()
        {
            _frame._detachMenuItem.PerformClick();
            TFDetachForm form = Application.OpenForms.OfType<TFDetachForm>().Single();
            // This assumes the detached editor is the first control in the left panel.
            var detached = (TransferFunctionControl)form._splitContainer.Panel1.Controls[0];
            Assert.AreSame(_ui.transferFunctionControl.TransferFunction, detached.TransferFunction);

            DoubleClick(detached, detached.Width / 3, 10);
            Assert.AreEqual(1, _ui.transferFunctionControl.TransferFunction.Count);

            TestVolume.Open("DataFiles/ball32.dat");
            Assert.IsNotNull(detached.Histogram);
            Assert.AreSame(_ui.transferFunctionControl.Histogram, detached.Histogram);
            form.Close();
        }

        [Test]
        public void AnEditInTheDetachedEditorKeepsTheMainHistogram()
        {
            TestVolume.Open("DataFiles/ball32.dat");
            var editor = _ui.transferFunctionControl;
            Bitmap before = PaintHistogram(editor);
            _frame._detachMenuItem.PerformClick();
            TFDetachForm form = Application.OpenForms.OfType<TFDetachForm>().Single();
            var detached = (TransferFunctionControl)form._splitContainer.Panel1.Controls[0];
            // The widths must differ, or drawing at the detached size could not be told apart from
            // drawing at the main size.
            Assert.AreNotEqual(editor.Width, detached.Width);

            DoubleClick(detached, detached.Width / 2, 10);
            // Refresh paints the detached editor synchronously, so anything its drawing does to
            // the shared state happens before the second capture.
            detached.Refresh();
            Bitmap after = PaintHistogram(editor);
            form.Close();

            // The first capture must contain drawn pixels, or the equality check below would pass
            // trivially.
            Assert.Greater(TestVolume.CountPixels(before, c => c.A > 0), 100);
            Assert.AreEqual(0, TestVolume.CountDifferent(before, after));
        }

        /// <summary>
        /// DrawHistogram is private, so it is called through reflection with a Graphics bound to a
        /// bitmap of the editor's size.
        /// </summary>
        private static Bitmap PaintHistogram(TransferFunctionControl editor)
        {
            var image = new Bitmap(editor.Width, editor.Height);
            using (Graphics g = Graphics.FromImage(image))
                typeof(TransferFunctionControl).GetMethod("DrawHistogram", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(editor, new object[] { g });
            return image;
        }

        /// <summary>
        /// This runs last because Exit disposes the window that every other test shares.
        /// </summary>
        [Test, Order(int.MaxValue)]
        public void ExitClosesTheWindow()
        {
            _frame._exitMenuItem.PerformClick();
            Assert.IsTrue(_frame.IsDisposed);
        }
    }
}
