/*
 * Connects a WinForms control panel to an OpenGL viewport that shows loaded volume data with a 2D
 * slice renderer, a 3D renderer or a Phong renderer, all drawing into the same viewport. The
 * constructor builds the control and the renderers, then wires every input to a handler. Each
 * handler pushes its new value into the matching renderer and redraws. Slider and
 * transfer-function handlers do nothing until the viewport reports a loaded file. AddDatFile is
 * the entry point for new data: it resets the slice positions, initializes the viewport, and
 * re-raises the transfer function so a lookup table is built for that data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Tao.Platform.Windows;
using Visualization.Common;
using Visualization.TaoOpenGL;


namespace Visulaization.BaseGUI
{
    public class BaseUserInterfaceController
    {
        /// <summary>
        /// The control is created here and never replaced, so every handler refers to the same
        /// panel and viewport for the controller's whole lifetime.
        /// </summary>
        private readonly BaseUserInterface _control;
        private readonly OGLViewport _ogl;
        private readonly OGLRenderer2D _renderer2D;
        private readonly OGLRenderer3D _renderer3D;
        private readonly OGLTestRenderer _testRenderer;

        private OGLRendererPhong _rendererPhong;
        /// <summary>
        /// Holds the current slice positions, indexed by IRenderer.X, Y and Z; each slider handler
        /// writes one entry and passes the whole array on.
        /// </summary>
        private float[] _slices = OGLRenderer2D.DEFAULT_SLICES;


        public BaseUserInterfaceController()
        {
            // The control is docked to fill its host, and the slicing group starts visible to
            // match the 2D renderer selected below.
            _control = new BaseUserInterface();
            _control.Dock = DockStyle.Fill;
            _control._groupBoxSlicing.Visible = true;
            _control._groupBoxRay.Visible = false;
            _ogl = _control._oglViewPort;
            // create renderers
            _renderer2D = new OGLRenderer2D(_ogl);
            _renderer3D = new OGLRenderer3D(_ogl);
            _testRenderer = new OGLTestRenderer(_ogl);
            // All renderers receive the same viewport; switching modes only changes which one
            // _ogl.Renderer points to.
            _rendererPhong = new OGLRendererPhong(_ogl);
            
            // set initial renderer to 2D
            _ogl.Renderer = _renderer2D;

            // Links the color panel to the transfer function editor before handlers are attached,
            // so the editor has its panel before any update can fire.
            _control.transferFunctionControl.AddColorPanel(_control._colorPanel);
            // add custom handlers
            AddHandlers();
        }

        public BaseUserInterface Control { get { return _control; } }

        public Histogram Histogram { set { _control.transferFunctionControl.Histogram = value; } }

        /// <summary>
        /// If true, switch to 2D rendering, else 3D
        /// </summary>
        public bool ShowSlicing
        {
            get { return true; }
            // True selects the 2D renderer and shows only the slicing group; false selects the 3D
            // renderer and shows the ray and option groups instead.
            set
            {
                if (value)
                {
                    _ogl.Renderer = _renderer2D;
                    _control._groupBoxSlicing.Visible = true;
                    _control._groupBoxRay.Visible = false;
                    _control._groupBoxOptions.Visible = false;
                }
                else
                {
                    _ogl.Renderer = _renderer3D;
                    _control._groupBoxSlicing.Visible = false;
                    _control._groupBoxRay.Visible = true;
                    _control._groupBoxOptions.Visible = true;
                }
            }
        }

        /// <summary>
        /// Set test rendering mode
        /// </summary>
        public bool TestRender
        {
            // Only true has an effect, switching to the Phong renderer; false leaves the current
            // renderer in place.
            set 
            { 
                if (value)
                    _ogl.Renderer = _rendererPhong; 
            }
        }

        // called when loading .dat file
        public void AddDatFile(DatFile file)
        {
            // Centers each slider using integer division, so a maximum of 1000 gives 500 and an
            // odd maximum of 999 gives 499. These changes fire the slider handlers, which return
            // early while no file is loaded.
            _control._sliderX.Value = _control._sliderX.Maximum / 2;
            _control._sliderY.Value = _control._sliderY.Maximum / 2;
            _control._sliderZ.Value = _control._sliderZ.Maximum / 2;

            // Discards slice positions left from a previous file before the viewport is
            // initialized with the new one.
            _slices = OGLRenderer2D.DEFAULT_SLICES;
            _renderer2D.SetSlice(_slices);

            _ogl.InitControl(file);

            // Re-raises the transfer function update so the lookup table is rebuilt once the new
            // data is in place.
            _control.transferFunctionControl.FireTransFuncUpdate();
        }

        # region Events
        
        // add handler logic
        private void AddHandlers()
        {
            // Every handler below changes renderer state and then calls _ogl.Draw so the change
            // shows at once.
            _control._sliderX.ValueChanged += OnSliderX_ValueChanged;
            _control._sliderY.ValueChanged += OnSliderY_ValueChanged;
            _control._sliderZ.ValueChanged += OnSliderZ_ValueChanged;

            _control._checkBoxBounding.Click += OnBoundingBox_Click;
            _control._checkBoxGrid.CheckedChanged += OnCheckBoxGrid_CheckedChanged;
            _control._checkBoxPhong.CheckedChanged += _checkBoxPhong_CheckedChanged;
            
            _control._buttonResetView.Click += OnButtonResetView_Click;
            _control._buttonScreenshot.Click += _buttonScreenshot_Click;

            // get notifications of changed function
            _control.transferFunctionControl.OnTransFuncUpdate += OnTransferFunctionControl_Update;

            // All four radio buttons share one handler, which reads the method number from the
            // clicked button's Tag.
            _control._radioMIP.Click += OnRenderMethod_Click;
            _control._radioFTB.Click += OnRenderMethod_Click;
            _control._radioAVG.Click += OnRenderMethod_Click;
            _control._radioFirstHit.Click += OnRenderMethod_Click;
            _control._numericStepSize.ValueChanged += OnStepSize_ValueChanged;
            _control._numericFTBThresh.ValueChanged += OnFTBThresh_ValueChanged;

            _control._numericX.ValueChanged += OnLightDir_ValueChanged;
            _control._numericY.ValueChanged += OnLightDir_ValueChanged;
            _control._numericZ.ValueChanged += OnLightDir_ValueChanged;
            _control._numericSpec.ValueChanged += OnSpec_ValueChanged;
            _control._reload.Click += OnReload_Click;
            _control._checkBoxAxis.CheckedChanged += _checkBoxAxis_CheckedChanged;
        }

        private void OnSpec_ValueChanged(object sender, EventArgs e)
        {
            float spec = (float) _control._numericSpec.Value;
            _renderer3D.SetSpec(spec);
            _ogl.Draw();
        }

        private void OnLightDir_ValueChanged(object sender, EventArgs e)
        {
            float x = (float)_control._numericX.Value;
            float y = (float)_control._numericY.Value;
            float z = (float)_control._numericZ.Value;
            // The three spinners are read together, so changing any one axis resends the full
            // light direction.
            _renderer3D.SetLightDir(x,y,z);
            _ogl.Draw();
        }

        private void _buttonScreenshot_Click(object sender, EventArgs e)
        {
            // A cancelled or closed dialog ends the method without capturing the view.
            var dialogResult = _control._saveDialog.ShowDialog();

            if (dialogResult != DialogResult.OK)
                return;

            var path = _control._saveDialog.FileName;
            
            using Bitmap img = _ogl.Screenshot(_ogl);
            // A failed save is written to the console and shown to the user.
            try
            {
                img.Save(path);
                Console.WriteLine("{0} saved successfully", path);
            }
            catch(Exception)
            {
                Console.WriteLine("failed saving: {0}", path);
                MessageBox.Show(string.Format("Error saving file '{0}'", path));
            }
        }

        private void _checkBoxPhong_CheckedChanged(object sender, EventArgs e)
        {
            _renderer3D.PhongEnabled = _control._checkBoxPhong.Checked;
            _ogl.Draw();
        }

        private void _checkBoxAxis_CheckedChanged(object sender, EventArgs e)
        {
            _renderer3D.DrawAxis = _control._checkBoxAxis.Checked;
            _ogl.Draw();
        }

        public void Detach()
        {
            _control.transferFunctionControl.Detach();
        }

        private void OnReload_Click(object sender, EventArgs e)
        {
            _ogl.Draw();
        }

        private void OnCheckBoxGrid_CheckedChanged(object sender, EventArgs e)
        {
            _renderer2D.ShowGrid = _control._checkBoxGrid.Checked;
            _ogl.Draw();
        }

        private void OnStepSize_ValueChanged(object sender, EventArgs e)
        {
            var nStepSize = (NumericUpDown)sender;
            var stepSize = (float) nStepSize.Value;
            _renderer3D.SetStepSize(stepSize);
            _ogl.Draw();
        }

        private void OnFTBThresh_ValueChanged(object sender, EventArgs e)
        {
            var nThresh = (NumericUpDown)sender;
            var thresh = (float)nThresh.Value;
            _renderer3D.SetFTBThresh(thresh);
            _ogl.Draw();
        }

        private void OnRenderMethod_Click(object sender, EventArgs e)
        {
            var radioBox = (RadioButton)sender;
            // Tag must hold a numeric string; for example, a Tag of "2" gives method 2.
            var method = Convert.ToInt32((string)radioBox.Tag);
            _renderer3D.SetRenderMethod(method);
            
            // disable phong if unsupported
            _control._checkBoxPhong.Enabled = (method != OGLRenderer3D.MIP && method != OGLRenderer3D.AVG);
            // enable step size only for AVG
            _control._numericStepSize.Enabled = (method == OGLRenderer3D.AVG);
            // The label is enabled together with the step-size spinner, so it matches the
            // spinner's state.
            _control._avgLabel.Enabled = (method == OGLRenderer3D.AVG);

            _ogl.Draw();
        }

        private void OnButtonResetView_Click(object sender, EventArgs e)
        {
            _renderer3D.ResetView();
            _ogl.Draw();
        }

        // delegate for checkBox click, toggle bounding box
        private void OnBoundingBox_Click(object sender, EventArgs e)
        {
            _renderer3D.ShowBoundingBox = _control._checkBoxBounding.Checked;
            _ogl.Draw();
        }

        // delegate function, handles the transfer function update from the event provided
        // by the transfer function control
        private void OnTransferFunctionControl_Update(TransferFunction function)
        {
            // only do something if we have a loaded file
            if (!_ogl.FileLoaded)
                return;

            // no function points set, we're clearing the LUT
            if (function.Count < 1)
            {
                // An empty transfer function rebuilds the lookup with no points instead of keeping
                // the previous table.
                _ogl.CreateLookup();
                return;
            }

            // make copies, as we're manipulating the collections
            List<PointF> points = function.PointsClone;
            // The editor's lists are not modified; black padding is only added to these clones.
            List<Color> colors = function.ColorsClone;

            if (points.Count > 0)
            {
                // add start value as black
                if (points[0].X != 0.0f)
                {
                    // Pins the range start to black at zero height. For example, points at x 0.3
                    // and 0.7 become 0.0, 0.3, 0.7, with black first.
                    points.Insert(0, new PointF(0.0f, 0.0f));
                    colors.Insert(0, Color.Black);
                }

                // add end value as black
                if (points[points.Count - 1].X != 1.0f)
                {
                    // Pins the range end the same way, so the example above becomes 0.0, 0.3, 0.7,
                    // 1.0, with black at both ends.
                    points.Insert(points.Count, new PointF(1.0f, 0.0f));
                    colors.Insert(colors.Count, Color.Black);
                }

                _ogl.CreateLookup(points, colors);
            }
        }

        #region Slider Events

        private void OnSliderZ_ValueChanged(object sender, EventArgs e)
        {
            if (!_ogl.FileLoaded)
                return;

            // Turns the integer slider value into a fraction; for example, 250 becomes 0.25.
            _slices[IRenderer.Z] = _control._sliderZ.Value / 1000.0f;
            _renderer2D.SetSlice(_slices);
            _ogl.Draw();
        }

        private void OnSliderY_ValueChanged(object sender, EventArgs e)
        {
            if (!_ogl.FileLoaded)
                return;

            _slices[IRenderer.Y] = _control._sliderY.Value / 1000.0f;
            _renderer2D.SetSlice(_slices);
            _ogl.Draw();
        }

        private void OnSliderX_ValueChanged(object sender, EventArgs e)
        {
            if (!_ogl.FileLoaded)
                return;

            _slices[IRenderer.X] = _control._sliderX.Value / 1000.0f;
            _renderer2D.SetSlice(_slices);
            _ogl.Draw();
        }

        #endregion

        # endregion

        public TransferFunction TransferFunction
        {
            get { return _control.transferFunctionControl.TransferFunction; }
            set
            {
                // Assigning a function also fires the update, so the viewport's lookup table
                // follows it immediately when a file is loaded.
                _control.transferFunctionControl.TransferFunction = value;
                _control.transferFunctionControl.FireTransFuncUpdate();
            }
        }
    }
}
