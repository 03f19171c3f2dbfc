using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using Tao.OpenGl;
using Visualization.Common;
using Visualization.TaoOpenGL;
using Visulaization.BaseGUI;

namespace Visualization.BaseGUI.Tests
{
    /// <summary>
    /// The three views through BaseUserInterfaceController, on a ball of density 1 at its centre
    /// falling to 0 at its rim.
    /// </summary>
    [TestFixture, Order(1)]
    public class RendererTest
    {
        private BaseUserInterfaceController _controller;
        private BaseUserInterface _ui;

        [SetUp]
        public void Start()
        {
            TestVolume.StartProgram();
            _controller = TestVolume.Controller;
            _ui = TestVolume.UI;
            _controller.ShowSlicing = true;
            // Each test gets a new, empty transfer function so earlier edits do not carry over.
            _controller.TransferFunction = new TransferFunction();
        }

        private void Load()
        {
            DatFile file = new DatFile("DataFiles/ball32.dat");
            // The load must succeed here, or every image check that follows would be meaningless.
            Assert.IsTrue(file.ReadFromFile());
            _controller.AddDatFile(file);
        }

        /// <summary>
        /// Red, fully opaque at density 0.5; the controller adds transparent black at 0 and 1.
        /// </summary>
        private static TransferFunction RedAtHalf()
        {
            var function = new TransferFunction();
            function.Add(new PointF(0.5f, 0), Color.Red);
            return function;
        }

        private static bool IsRed(Color c)
        {
            // Loose limits so that red blended at partial opacity still counts as red.
            return c.R > 100 && c.G < 30 && c.B < 30;
        }

        [Test]
        public void SlicesAreColouredByTheFunctionAndFollowTheSliders()
        {
            Load();
            Bitmap grey = TestVolume.View();
            Assert.AreEqual(0, TestVolume.CountPixels(grey, IsRed));

            _controller.TransferFunction = RedAtHalf();
            Bitmap red = TestVolume.View();
            Assert.Greater(TestVolume.CountPixels(red, IsRed), 100);

            _ui._sliderX.Value = 100;
            Assert.Greater(TestVolume.CountDifferent(red, TestVolume.View()), 100);

            _ui._checkBoxGrid.Checked = true;
            Bitmap grid = TestVolume.View();
            // Grid lines are found as grey pixels, where R, G and B are equal and brighter than
            // 100.
            Assert.Greater(TestVolume.CountPixels(grid, c => c.R == c.G && c.G == c.B && c.R > 100), 50);
        }

        [Test]
        public void EachRayCastingMethodGivesItsOwnImage()
        {
            Load();
            _controller.TransferFunction = RedAtHalf();
            _controller.ShowSlicing = false;
            Assert.IsTrue(_ui._groupBoxRay.Visible);

            // The order is MIP, front-to-back, average, first hit, so index 3 below is the
            // first-hit image.
            var images = new[] { _ui._radioMIP, _ui._radioFTB, _ui._radioAVG, _ui._radioFirstHit }.Select(radio =>
            {
                radio.PerformClick();
                Bitmap image = TestVolume.View();
                Assert.Greater(TestVolume.CountPixels(image, c => c.R > 30), 100, radio.Text);
                return image;
            }).ToList();
            // Every pair of methods must differ, not just neighbouring ones.
            for (int i = 0; i < images.Count; i++)
                for (int j = i + 1; j < images.Count; j++)
                    Assert.Greater(TestVolume.CountDifferent(images[i], images[j]), 100, "{0} and {1}", i, j);
            Assert.IsFalse(_ui._numericStepSize.Enabled);

            _ui._checkBoxPhong.Checked = false;
            // Turning Phong shading off must change the first-hit image, which is still the
            // selected method.
            Assert.Greater(TestVolume.CountDifferent(images[3], TestVolume.View()), 100);
        }

        [Test]
        public void ANewFileKeepsTheThresholdTheSpinnerShows()
        {
            Load();
            _controller.ShowSlicing = false;
            _ui._numericFTBThresh.Value = 0.5m;
            Bitmap before = TestVolume.View();

            // Loading again must reapply the 0.5 the spinner shows, not fall back to a default.
            Load();
            Assert.AreEqual(0, TestVolume.CountDifferent(before, TestVolume.View()));
        }

        [Test]
        public void ANewFileFreesThePreviousFilesTextures()
        {
            Load();
            OGLViewport view = _ui._oglViewPort;
            // The texture names are recorded before the reload so they can be checked afterwards.
            int volume = view.VolumeTexture, gradients = view.GradientTexture;
            Load();

            // A freed name may be handed out again, to the new file.
            var current = new[] { view.VolumeTexture, view.GradientTexture };
            foreach (int name in new[] { volume, gradients })
                Assert.IsTrue(current.Contains(name) || !Gl.glIsTexture(name), "texture " + name);
        }

        [Test]
        public void TheInvertedTransformUndoesRotationPanAndZoom()
        {
            var arcball = new Arcball();
            arcball.InitArcball();
            arcball.MousePress(400, 300, 200, 150, MouseButtons.Left);
            arcball.MouseDrag(400, 300, 260, 190, MouseButtons.Left);
            arcball.MouseRelease();
            arcball.MousePress(400, 300, 200, 150, MouseButtons.Middle);
            arcball.MouseDrag(400, 300, 240, 130, MouseButtons.Middle);
            arcball.MouseRelease();
            arcball.MousePress(400, 300, 100, 100, MouseButtons.Left);
            // This drag is not released until after the matrix is read, so the transform includes
            // a drag still in progress.
            arcball.MouseDrag(400, 300, 90, 160, MouseButtons.Left);

            // Push and Pop keep the shared context's modelview matrix unchanged.
            var matrix = new float[16];
            Gl.glMatrixMode(Gl.GL_MODELVIEW);
            Gl.glPushMatrix();
            Gl.glLoadIdentity();
            arcball.ApplyTransform();
            arcball.ApplyTransformInverted();
            Gl.glGetFloatv(Gl.GL_MODELVIEW_MATRIX, matrix);
            Gl.glPopMatrix();
            arcball.MouseRelease();

            // Indices 0, 5, 10 and 15 are the diagonal of the 4x4 matrix, so the result must be
            // the identity.
            for (int i = 0; i < 16; i++)
                Assert.AreEqual(i % 5 == 0 ? 1f : 0f, matrix[i], 1e-4f, "element " + i);
        }

        private void Mouse(string handler, MouseButtons button, int x, int y, int delta)
        {
            ProgramTest.Mouse(_ui._oglViewPort, handler, button, 1, x, y, delta);
        }

        private void Drag(MouseButtons button)
        {
            Mouse("OnMouseDown", button, 300, 200, 0);
            Mouse("OnMouseMove", button, 360, 240, 0);
            Mouse("OnMouseUp", button, 360, 240, 0);
        }

        [Test]
        public void MouseMovesTheViewAndResetViewRestoresIt()
        {
            Load();
            _controller.TransferFunction = RedAtHalf();
            _controller.ShowSlicing = false;
            Bitmap start = TestVolume.View();

            Drag(MouseButtons.Left);
            Bitmap rotated = TestVolume.View();
            Assert.Greater(TestVolume.CountDifferent(start, rotated), 100);
            Drag(MouseButtons.Middle);
            Bitmap panned = TestVolume.View();
            Assert.Greater(TestVolume.CountDifferent(rotated, panned), 100);
            // A delta of 1200 is ten notches of 120.
            Mouse("OnMouseWheel", MouseButtons.None, 300, 200, 1200);
            Assert.Greater(TestVolume.CountDifferent(panned, TestVolume.View()), 100);

            _ui._buttonResetView.PerformClick();
            Assert.AreEqual(0, TestVolume.CountDifferent(start, TestVolume.View()));

            // Calling OnClick toggles the check box the way a user click does, not just by setting
            // Checked.
            _ui._checkBoxBounding.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(_ui._checkBoxBounding, new object[] { System.EventArgs.Empty });
            Assert.IsTrue(_ui._checkBoxBounding.Checked);
            _ui._checkBoxAxis.Checked = true;
            Bitmap boxed = TestVolume.View();
            Assert.Greater(TestVolume.CountDifferent(start, boxed), 100);
        }

        [Test]
        public void TestRenderShowsAPhongLitObjectAndSlicingComesBack()
        {
            Load();
            Bitmap slices = TestVolume.View();
            _controller.TestRender = true;
            Bitmap image = TestVolume.View();
            Color background = image.GetPixel(0, 0);
            // Samples every fourth pixel of every fourth row. For a width of 400, i = 100 gives x
            // = 400 % 400 = 0 and y = 400 / 400 * 4 = 4.
            var lit = Enumerable.Range(0, image.Width * image.Height / 16)
                .Select(i => image.GetPixel(i * 4 % image.Width, i * 4 / image.Width * 4))
                .Where(c => c != background).Select(c => c.R + c.G + c.B).ToList();
            Assert.Greater(lit.Count, 100);
            // The brightest sample must exceed the average by half, which a flat, unlit colour
            // would not.
            Assert.Greater(lit.Max(), 1.5 * lit.Average());

            _controller.ShowSlicing = true;
            Assert.AreEqual(0, TestVolume.CountDifferent(slices, TestVolume.View()));
        }
    }
}
