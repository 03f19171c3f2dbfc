namespace Visulaization.BaseGUI
{
    partial class BaseUserInterface
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._panelRight = new System.Windows.Forms.Panel();
            this._panelTransferFunction = new System.Windows.Forms.Panel();
            this._oglViewPort = new Visualization.TaoOpenGL.OGLViewport();
            this.transferFunctionControl = new Visulaization.BaseGUI.TransferFunctionControl();
            this._colorPanel = new Visulaization.BaseGUI.ColorPanel();
            this._groupBoxSlicing = new System.Windows.Forms.GroupBox();
            this._groupBoxRay = new System.Windows.Forms.GroupBox();
            this._groupBoxOptions = new System.Windows.Forms.GroupBox();
            this._labelSliderX = new System.Windows.Forms.Label();
            this._sliderX = new System.Windows.Forms.TrackBar();
            this._labelSliderY = new System.Windows.Forms.Label();
            this._sliderY = new System.Windows.Forms.TrackBar();
            this._labelSliderZ = new System.Windows.Forms.Label();
            this._sliderZ = new System.Windows.Forms.TrackBar();
            this._checkBoxGrid = new System.Windows.Forms.CheckBox();
            this._radioMIP = new System.Windows.Forms.RadioButton();
            this._radioFTB = new System.Windows.Forms.RadioButton();
            this._radioAVG = new System.Windows.Forms.RadioButton();
            this._radioFirstHit = new System.Windows.Forms.RadioButton();
            this._avgLabel = new System.Windows.Forms.Label();
            this._numericStepSize = new System.Windows.Forms.NumericUpDown();
            this._labelFTBThresh = new System.Windows.Forms.Label();
            this._numericFTBThresh = new System.Windows.Forms.NumericUpDown();
            this._checkBoxPhong = new System.Windows.Forms.CheckBox();
            this._labelLight = new System.Windows.Forms.Label();
            this._numericX = new System.Windows.Forms.NumericUpDown();
            this._numericY = new System.Windows.Forms.NumericUpDown();
            this._numericZ = new System.Windows.Forms.NumericUpDown();
            this._labelSpec = new System.Windows.Forms.Label();
            this._numericSpec = new System.Windows.Forms.NumericUpDown();
            this._checkBoxBounding = new System.Windows.Forms.CheckBox();
            this._checkBoxAxis = new System.Windows.Forms.CheckBox();
            this._buttonResetView = new System.Windows.Forms.Button();
            this._reload = new System.Windows.Forms.Button();
            this._buttonScreenshot = new System.Windows.Forms.Button();
            this._saveDialog = new System.Windows.Forms.SaveFileDialog();
            this._panelRight.SuspendLayout();
            this._panelTransferFunction.SuspendLayout();
            this._groupBoxSlicing.SuspendLayout();
            this._groupBoxRay.SuspendLayout();
            this._groupBoxOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._sliderX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._sliderY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._sliderZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericStepSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericFTBThresh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericSpec)).BeginInit();
            this.SuspendLayout();
            // 
            // _panelRight
            // 
            this._panelRight.Controls.Add(this._buttonScreenshot);
            this._panelRight.Controls.Add(this._groupBoxOptions);
            this._panelRight.Controls.Add(this._groupBoxRay);
            this._panelRight.Controls.Add(this._groupBoxSlicing);
            this._panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this._panelRight.Location = new System.Drawing.Point(871, 0);
            this._panelRight.Name = "_panelRight";
            this._panelRight.Size = new System.Drawing.Size(230, 450);
            this._panelRight.TabIndex = 1;
            // 
            // _panelTransferFunction
            // 
            this._panelTransferFunction.Controls.Add(this.transferFunctionControl);
            this._panelTransferFunction.Controls.Add(this._colorPanel);
            this._panelTransferFunction.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._panelTransferFunction.Location = new System.Drawing.Point(0, 450);
            this._panelTransferFunction.Name = "_panelTransferFunction";
            this._panelTransferFunction.Size = new System.Drawing.Size(1101, 170);
            this._panelTransferFunction.TabIndex = 2;
            // 
            // _oglViewPort
            // 
            this._oglViewPort.AutoFinish = true;
            this._oglViewPort.Dock = System.Windows.Forms.DockStyle.Fill;
            this._oglViewPort.Location = new System.Drawing.Point(0, 0);
            this._oglViewPort.Name = "_oglViewPort";
            this._oglViewPort.Size = new System.Drawing.Size(871, 450);
            this._oglViewPort.TabIndex = 0;
            // 
            // transferFunctionControl
            // 
            this.transferFunctionControl.DeletionBounds = 20;
            this.transferFunctionControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.transferFunctionControl.Location = new System.Drawing.Point(0, 0);
            this.transferFunctionControl.Name = "transferFunctionControl";
            this.transferFunctionControl.Size = new System.Drawing.Size(1101, 146);
            this.transferFunctionControl.TabIndex = 0;
            // 
            // _colorPanel
            // 
            this._colorPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._colorPanel.Location = new System.Drawing.Point(0, 146);
            this._colorPanel.Name = "_colorPanel";
            this._colorPanel.Size = new System.Drawing.Size(1101, 24);
            this._colorPanel.TabIndex = 1;
            // 
            // _groupBoxSlicing
            // 
            this._groupBoxSlicing.Controls.Add(this._labelSliderX);
            this._groupBoxSlicing.Controls.Add(this._sliderX);
            this._groupBoxSlicing.Controls.Add(this._labelSliderY);
            this._groupBoxSlicing.Controls.Add(this._sliderY);
            this._groupBoxSlicing.Controls.Add(this._labelSliderZ);
            this._groupBoxSlicing.Controls.Add(this._sliderZ);
            this._groupBoxSlicing.Controls.Add(this._checkBoxGrid);
            this._groupBoxSlicing.Dock = System.Windows.Forms.DockStyle.Top;
            this._groupBoxSlicing.Location = new System.Drawing.Point(0, 0);
            this._groupBoxSlicing.Name = "_groupBoxSlicing";
            this._groupBoxSlicing.Size = new System.Drawing.Size(230, 200);
            this._groupBoxSlicing.TabIndex = 0;
            this._groupBoxSlicing.Text = "Slicing";
            // 
            // _labelSliderX
            // 
            this._labelSliderX.AutoSize = true;
            this._labelSliderX.Location = new System.Drawing.Point(8, 28);
            this._labelSliderX.Name = "_labelSliderX";
            this._labelSliderX.Size = new System.Drawing.Size(14, 13);
            this._labelSliderX.TabIndex = 0;
            this._labelSliderX.Text = "X";
            // 
            // _sliderX
            // 
            this._sliderX.LargeChange = 100;
            this._sliderX.Location = new System.Drawing.Point(24, 20);
            this._sliderX.Maximum = 1000;
            this._sliderX.Name = "_sliderX";
            this._sliderX.Size = new System.Drawing.Size(196, 45);
            this._sliderX.TabIndex = 1;
            this._sliderX.SmallChange = 10;
            this._sliderX.TickFrequency = 100;
            this._sliderX.Value = 500;
            // 
            // _labelSliderY
            // 
            this._labelSliderY.AutoSize = true;
            this._labelSliderY.Location = new System.Drawing.Point(8, 78);
            this._labelSliderY.Name = "_labelSliderY";
            this._labelSliderY.Size = new System.Drawing.Size(14, 13);
            this._labelSliderY.TabIndex = 2;
            this._labelSliderY.Text = "Y";
            // 
            // _sliderY
            // 
            this._sliderY.LargeChange = 100;
            this._sliderY.Location = new System.Drawing.Point(24, 70);
            this._sliderY.Maximum = 1000;
            this._sliderY.Name = "_sliderY";
            this._sliderY.Size = new System.Drawing.Size(196, 45);
            this._sliderY.TabIndex = 3;
            this._sliderY.SmallChange = 10;
            this._sliderY.TickFrequency = 100;
            this._sliderY.Value = 500;
            // 
            // _labelSliderZ
            // 
            this._labelSliderZ.AutoSize = true;
            this._labelSliderZ.Location = new System.Drawing.Point(8, 128);
            this._labelSliderZ.Name = "_labelSliderZ";
            this._labelSliderZ.Size = new System.Drawing.Size(14, 13);
            this._labelSliderZ.TabIndex = 4;
            this._labelSliderZ.Text = "Z";
            // 
            // _sliderZ
            // 
            this._sliderZ.LargeChange = 100;
            this._sliderZ.Location = new System.Drawing.Point(24, 120);
            this._sliderZ.Maximum = 1000;
            this._sliderZ.Name = "_sliderZ";
            this._sliderZ.Size = new System.Drawing.Size(196, 45);
            this._sliderZ.TabIndex = 5;
            this._sliderZ.SmallChange = 10;
            this._sliderZ.TickFrequency = 100;
            this._sliderZ.Value = 500;
            // 
            // _checkBoxGrid
            // 
            this._checkBoxGrid.AutoSize = true;
            this._checkBoxGrid.Location = new System.Drawing.Point(10, 172);
            this._checkBoxGrid.Name = "_checkBoxGrid";
            this._checkBoxGrid.Size = new System.Drawing.Size(45, 17);
            this._checkBoxGrid.TabIndex = 6;
            this._checkBoxGrid.Text = "Grid";
            this._checkBoxGrid.UseVisualStyleBackColor = true;
            // 
            // _groupBoxRay
            // 
            this._groupBoxRay.Controls.Add(this._radioMIP);
            this._groupBoxRay.Controls.Add(this._radioFTB);
            this._groupBoxRay.Controls.Add(this._radioAVG);
            this._groupBoxRay.Controls.Add(this._radioFirstHit);
            this._groupBoxRay.Controls.Add(this._avgLabel);
            this._groupBoxRay.Controls.Add(this._numericStepSize);
            this._groupBoxRay.Controls.Add(this._labelFTBThresh);
            this._groupBoxRay.Controls.Add(this._numericFTBThresh);
            this._groupBoxRay.Controls.Add(this._checkBoxPhong);
            this._groupBoxRay.Controls.Add(this._labelLight);
            this._groupBoxRay.Controls.Add(this._numericX);
            this._groupBoxRay.Controls.Add(this._numericY);
            this._groupBoxRay.Controls.Add(this._numericZ);
            this._groupBoxRay.Controls.Add(this._labelSpec);
            this._groupBoxRay.Controls.Add(this._numericSpec);
            this._groupBoxRay.Dock = System.Windows.Forms.DockStyle.Top;
            this._groupBoxRay.Location = new System.Drawing.Point(0, 200);
            this._groupBoxRay.Name = "_groupBoxRay";
            this._groupBoxRay.Size = new System.Drawing.Size(230, 230);
            this._groupBoxRay.TabIndex = 1;
            this._groupBoxRay.Text = "Ray Casting";
            // 
            // _radioMIP
            // 
            this._radioMIP.AutoSize = true;
            this._radioMIP.Location = new System.Drawing.Point(10, 20);
            this._radioMIP.Name = "_radioMIP";
            this._radioMIP.Size = new System.Drawing.Size(100, 17);
            this._radioMIP.TabIndex = 0;
            this._radioMIP.Text = "MIP";
            this._radioMIP.Tag = "0";
            this._radioMIP.UseVisualStyleBackColor = true;
            // 
            // _radioFTB
            // 
            this._radioFTB.AutoSize = true;
            this._radioFTB.Location = new System.Drawing.Point(115, 20);
            this._radioFTB.Name = "_radioFTB";
            this._radioFTB.Size = new System.Drawing.Size(100, 17);
            this._radioFTB.TabIndex = 1;
            this._radioFTB.Text = "FTB";
            this._radioFTB.Tag = "1";
            this._radioFTB.UseVisualStyleBackColor = true;
            // 
            // _radioAVG
            // 
            this._radioAVG.AutoSize = true;
            this._radioAVG.Location = new System.Drawing.Point(10, 44);
            this._radioAVG.Name = "_radioAVG";
            this._radioAVG.Size = new System.Drawing.Size(100, 17);
            this._radioAVG.TabIndex = 2;
            this._radioAVG.Text = "AVG";
            this._radioAVG.Tag = "2";
            this._radioAVG.UseVisualStyleBackColor = true;
            // 
            // _radioFirstHit
            // 
            this._radioFirstHit.AutoSize = true;
            this._radioFirstHit.Checked = true;
            this._radioFirstHit.Location = new System.Drawing.Point(115, 44);
            this._radioFirstHit.Name = "_radioFirstHit";
            this._radioFirstHit.Size = new System.Drawing.Size(100, 17);
            this._radioFirstHit.TabIndex = 3;
            this._radioFirstHit.TabStop = true;
            this._radioFirstHit.Text = "First hit";
            this._radioFirstHit.Tag = "3";
            this._radioFirstHit.UseVisualStyleBackColor = true;
            // 
            // _avgLabel
            // 
            this._avgLabel.AutoSize = true;
            this._avgLabel.Enabled = false;
            this._avgLabel.Location = new System.Drawing.Point(8, 76);
            this._avgLabel.Name = "_avgLabel";
            this._avgLabel.Size = new System.Drawing.Size(53, 13);
            this._avgLabel.TabIndex = 4;
            this._avgLabel.Text = "Step size";
            // 
            // _numericStepSize
            // 
            this._numericStepSize.DecimalPlaces = 3;
            this._numericStepSize.Enabled = false;
            this._numericStepSize.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this._numericStepSize.Location = new System.Drawing.Point(120, 74);
            this._numericStepSize.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this._numericStepSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this._numericStepSize.Name = "_numericStepSize";
            this._numericStepSize.Size = new System.Drawing.Size(100, 20);
            this._numericStepSize.TabIndex = 5;
            this._numericStepSize.Value = new decimal(new int[] {
            5,
            0,
            0,
            196608});
            // 
            // _labelFTBThresh
            // 
            this._labelFTBThresh.AutoSize = true;
            this._labelFTBThresh.Location = new System.Drawing.Point(8, 102);
            this._labelFTBThresh.Name = "_labelFTBThresh";
            this._labelFTBThresh.Size = new System.Drawing.Size(74, 13);
            this._labelFTBThresh.TabIndex = 6;
            this._labelFTBThresh.Text = "FTB threshold";
            // 
            // _numericFTBThresh
            // 
            this._numericFTBThresh.DecimalPlaces = 2;
            this._numericFTBThresh.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this._numericFTBThresh.Location = new System.Drawing.Point(120, 100);
            this._numericFTBThresh.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._numericFTBThresh.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._numericFTBThresh.Name = "_numericFTBThresh";
            this._numericFTBThresh.Size = new System.Drawing.Size(100, 20);
            this._numericFTBThresh.TabIndex = 7;
            this._numericFTBThresh.Value = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            // 
            // _checkBoxPhong
            // 
            this._checkBoxPhong.AutoSize = true;
            this._checkBoxPhong.Checked = true;
            this._checkBoxPhong.CheckState = System.Windows.Forms.CheckState.Checked;
            this._checkBoxPhong.Location = new System.Drawing.Point(10, 128);
            this._checkBoxPhong.Name = "_checkBoxPhong";
            this._checkBoxPhong.Size = new System.Drawing.Size(56, 17);
            this._checkBoxPhong.TabIndex = 8;
            this._checkBoxPhong.Text = "Phong";
            this._checkBoxPhong.UseVisualStyleBackColor = true;
            // 
            // _labelLight
            // 
            this._labelLight.AutoSize = true;
            this._labelLight.Location = new System.Drawing.Point(8, 156);
            this._labelLight.Name = "_labelLight";
            this._labelLight.Size = new System.Drawing.Size(75, 13);
            this._labelLight.TabIndex = 9;
            this._labelLight.Text = "Light direction";
            // 
            // _numericX
            // 
            this._numericX.DecimalPlaces = 1;
            this._numericX.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this._numericX.Location = new System.Drawing.Point(10, 174);
            this._numericX.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this._numericX.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this._numericX.Name = "_numericX";
            this._numericX.Size = new System.Drawing.Size(60, 20);
            this._numericX.TabIndex = 10;
            this._numericX.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            // 
            // _numericY
            // 
            this._numericY.DecimalPlaces = 1;
            this._numericY.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this._numericY.Location = new System.Drawing.Point(80, 174);
            this._numericY.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this._numericY.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this._numericY.Name = "_numericY";
            this._numericY.Size = new System.Drawing.Size(60, 20);
            this._numericY.TabIndex = 11;
            this._numericY.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // _numericZ
            // 
            this._numericZ.DecimalPlaces = 1;
            this._numericZ.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this._numericZ.Location = new System.Drawing.Point(150, 174);
            this._numericZ.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this._numericZ.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this._numericZ.Name = "_numericZ";
            this._numericZ.Size = new System.Drawing.Size(60, 20);
            this._numericZ.TabIndex = 12;
            this._numericZ.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // _labelSpec
            // 
            this._labelSpec.AutoSize = true;
            this._labelSpec.Location = new System.Drawing.Point(8, 204);
            this._labelSpec.Name = "_labelSpec";
            this._labelSpec.Size = new System.Drawing.Size(49, 13);
            this._labelSpec.TabIndex = 13;
            this._labelSpec.Text = "Specular";
            // 
            // _numericSpec
            // 
            this._numericSpec.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._numericSpec.Location = new System.Drawing.Point(120, 202);
            this._numericSpec.Maximum = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this._numericSpec.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._numericSpec.Name = "_numericSpec";
            this._numericSpec.Size = new System.Drawing.Size(100, 20);
            this._numericSpec.TabIndex = 14;
            this._numericSpec.Value = new decimal(new int[] {
            128,
            0,
            0,
            0});
            // 
            // _groupBoxOptions
            // 
            this._groupBoxOptions.Controls.Add(this._checkBoxBounding);
            this._groupBoxOptions.Controls.Add(this._checkBoxAxis);
            this._groupBoxOptions.Controls.Add(this._buttonResetView);
            this._groupBoxOptions.Controls.Add(this._reload);
            this._groupBoxOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this._groupBoxOptions.Location = new System.Drawing.Point(0, 430);
            this._groupBoxOptions.Name = "_groupBoxOptions";
            this._groupBoxOptions.Size = new System.Drawing.Size(230, 80);
            this._groupBoxOptions.TabIndex = 2;
            this._groupBoxOptions.Text = "Options";
            this._groupBoxOptions.Visible = false;
            // 
            // _checkBoxBounding
            // 
            this._checkBoxBounding.AutoSize = true;
            this._checkBoxBounding.Location = new System.Drawing.Point(10, 20);
            this._checkBoxBounding.Name = "_checkBoxBounding";
            this._checkBoxBounding.Size = new System.Drawing.Size(92, 17);
            this._checkBoxBounding.TabIndex = 0;
            this._checkBoxBounding.Text = "Bounding box";
            this._checkBoxBounding.UseVisualStyleBackColor = true;
            // 
            // _checkBoxAxis
            // 
            this._checkBoxAxis.AutoSize = true;
            this._checkBoxAxis.Location = new System.Drawing.Point(120, 20);
            this._checkBoxAxis.Name = "_checkBoxAxis";
            this._checkBoxAxis.Size = new System.Drawing.Size(76, 17);
            this._checkBoxAxis.TabIndex = 1;
            this._checkBoxAxis.Text = "Axis cross";
            this._checkBoxAxis.UseVisualStyleBackColor = true;
            // 
            // _buttonResetView
            // 
            this._buttonResetView.Location = new System.Drawing.Point(10, 46);
            this._buttonResetView.Name = "_buttonResetView";
            this._buttonResetView.Size = new System.Drawing.Size(100, 23);
            this._buttonResetView.TabIndex = 2;
            this._buttonResetView.Text = "Reset View";
            this._buttonResetView.UseVisualStyleBackColor = true;
            // 
            // _reload
            // 
            this._reload.Location = new System.Drawing.Point(120, 46);
            this._reload.Name = "_reload";
            this._reload.Size = new System.Drawing.Size(100, 23);
            this._reload.TabIndex = 3;
            this._reload.Text = "Reload";
            this._reload.UseVisualStyleBackColor = true;
            // 
            // _buttonScreenshot
            // 
            this._buttonScreenshot.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._buttonScreenshot.Location = new System.Drawing.Point(0, 427);
            this._buttonScreenshot.Name = "_buttonScreenshot";
            this._buttonScreenshot.Size = new System.Drawing.Size(230, 23);
            this._buttonScreenshot.TabIndex = 3;
            this._buttonScreenshot.Text = "Screenshot";
            this._buttonScreenshot.UseVisualStyleBackColor = true;
            // 
            // _saveDialog
            // 
            this._saveDialog.DefaultExt = "png";
            this._saveDialog.Filter = "PNG Image (*.png)|*.png";
            // 
            // BaseUserInterface
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._oglViewPort);
            this.Controls.Add(this._panelRight);
            this.Controls.Add(this._panelTransferFunction);
            this.Name = "BaseUserInterface";
            this.Size = new System.Drawing.Size(1101, 620);
            this._panelRight.ResumeLayout(false);
            this._panelTransferFunction.ResumeLayout(false);
            this._groupBoxSlicing.ResumeLayout(false);
            this._groupBoxSlicing.PerformLayout();
            this._groupBoxRay.ResumeLayout(false);
            this._groupBoxRay.PerformLayout();
            this._groupBoxOptions.ResumeLayout(false);
            this._groupBoxOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._sliderX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._sliderY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._sliderZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericStepSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericFTBThresh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numericSpec)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        internal System.Windows.Forms.Panel _panelRight;
        internal System.Windows.Forms.Panel _panelTransferFunction;
        internal Visualization.TaoOpenGL.OGLViewport _oglViewPort;
        internal Visulaization.BaseGUI.TransferFunctionControl transferFunctionControl;
        internal Visulaization.BaseGUI.ColorPanel _colorPanel;
        internal System.Windows.Forms.GroupBox _groupBoxSlicing;
        internal System.Windows.Forms.GroupBox _groupBoxRay;
        internal System.Windows.Forms.GroupBox _groupBoxOptions;
        internal System.Windows.Forms.Label _labelSliderX;
        internal System.Windows.Forms.TrackBar _sliderX;
        internal System.Windows.Forms.Label _labelSliderY;
        internal System.Windows.Forms.TrackBar _sliderY;
        internal System.Windows.Forms.Label _labelSliderZ;
        internal System.Windows.Forms.TrackBar _sliderZ;
        internal System.Windows.Forms.CheckBox _checkBoxGrid;
        internal System.Windows.Forms.RadioButton _radioMIP;
        internal System.Windows.Forms.RadioButton _radioFTB;
        internal System.Windows.Forms.RadioButton _radioAVG;
        internal System.Windows.Forms.RadioButton _radioFirstHit;
        internal System.Windows.Forms.Label _avgLabel;
        internal System.Windows.Forms.NumericUpDown _numericStepSize;
        internal System.Windows.Forms.Label _labelFTBThresh;
        internal System.Windows.Forms.NumericUpDown _numericFTBThresh;
        internal System.Windows.Forms.CheckBox _checkBoxPhong;
        internal System.Windows.Forms.Label _labelLight;
        internal System.Windows.Forms.NumericUpDown _numericX;
        internal System.Windows.Forms.NumericUpDown _numericY;
        internal System.Windows.Forms.NumericUpDown _numericZ;
        internal System.Windows.Forms.Label _labelSpec;
        internal System.Windows.Forms.NumericUpDown _numericSpec;
        internal System.Windows.Forms.CheckBox _checkBoxBounding;
        internal System.Windows.Forms.CheckBox _checkBoxAxis;
        internal System.Windows.Forms.Button _buttonResetView;
        internal System.Windows.Forms.Button _reload;
        internal System.Windows.Forms.Button _buttonScreenshot;
        internal System.Windows.Forms.SaveFileDialog _saveDialog;
    }
}
