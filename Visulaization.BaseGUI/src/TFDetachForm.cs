/*
 * Keeps one floating, top-most window that edits a transfer function in a second
 * TransferFunctionControl, with a color strip below it. ShowDetachForm creates the window on
 * demand and points its editor at the caller's transfer function object. It relays each edit back
 * to the calling control, which then raises its own update event and repaints. SetHistogram keeps
 * the window's histogram in step with the calling control.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Visualization.Common;

namespace Visulaization.BaseGUI
{
    public class TFDetachForm : Form
    {
        private void InitializeComponent()
        {
            TransferFunction transferFunction1 = new TransferFunction();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TFDetachForm));
            this._splitContainer = new System.Windows.Forms.SplitContainer();
            this._transferFunctionControl = new TransferFunctionControl();
            this._colorPanel = new ColorPanel();
            this._splitContainer.Panel1.SuspendLayout();
            this._splitContainer.Panel2.SuspendLayout();
            this._splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // _splitContainer
            // 
            this._splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainer.Location = new System.Drawing.Point(0, 0);
            this._splitContainer.Name = "_splitContainer";
            this._splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _splitContainer.Panel1
            // 
            this._splitContainer.Panel1.Controls.Add(this._transferFunctionControl);
            // 
            // _splitContainer.Panel2
            // 
            this._splitContainer.Panel2.Controls.Add(this._colorPanel);
            this._splitContainer.Panel2MinSize = 20;
            this._splitContainer.Size = new System.Drawing.Size(579, 231);
            this._splitContainer.SplitterDistance = 193;
            this._splitContainer.TabIndex = 0;
            // 
            // _transferFunctionControl
            // 
            this._transferFunctionControl.DeletionBounds = 0;
            this._transferFunctionControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._transferFunctionControl.Histogram = null;
            this._transferFunctionControl.Location = new System.Drawing.Point(0, 0);
            this._transferFunctionControl.Name = "_transferFunctionControl";
            this._transferFunctionControl.Size = new System.Drawing.Size(579, 193);
            this._transferFunctionControl.TabIndex = 0;
            transferFunction1.ColorSerialize = new int[0];
            transferFunction1.PointsSerialize = ((System.Collections.Generic.List<System.Drawing.PointF>)(resources.GetObject("transferFunction1.PointsSerialize")));
            this._transferFunctionControl.TransferFunction = transferFunction1;
            // 
            // _colorPanel
            // 
            this._colorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._colorPanel.Location = new System.Drawing.Point(0, 0);
            this._colorPanel.Name = "_colorPanel";
            this._colorPanel.Size = new System.Drawing.Size(579, 34);
            this._colorPanel.TabIndex = 0;
            // 
            // TFDetachForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(579, 231);
            this.Controls.Add(this._splitContainer);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TFDetachForm";
            this.ShowInTaskbar = false;
            this.Text = "Transfer Function";
            this.TopMost = true;
            this._splitContainer.Panel1.ResumeLayout(false);
            this._splitContainer.Panel2.ResumeLayout(false);
            this._splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        internal SplitContainer _splitContainer;

        #region fields
        private TransferFunctionControl _transferFunctionControl;
        private ColorPanel _colorPanel;
        #endregion

        protected override void Dispose(bool disposing)
        {

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private TFDetachForm()
        {
            InitializeComponent();
            // Links the strip so the editor paints the gradient into it and refreshes it whenever
            // the editor is invalidated.
            _transferFunctionControl.AddColorPanel(_colorPanel);
        }

        #region event handling

        /// <summary>
        /// One window is shared process-wide; once it has been closed and disposed, the next
        /// ShowDetachForm builds a new one.
        /// </summary>
        private static TFDetachForm _detachForm;
        public static void ShowDetachForm(TransferFunction f, TransferFunctionControl baseControl)
        {
            if (_detachForm == null || _detachForm.IsDisposed)
            {
                _detachForm = new TFDetachForm();
                _detachForm.Show();
                // Both editors then hold the same TransferFunction instance, so an edit in either
                // one shows in both.
                _detachForm._transferFunctionControl.TransferFunction = f;
                _detachForm._transferFunctionControl.OnTransFuncUpdate += delegate(TransferFunction f1)
                {
                    baseControl.FireTransFuncUpdate();
                    baseControl.Invalidate();
                };

                if (baseControl.Histogram != null)
                    _detachForm._transferFunctionControl.Histogram = baseControl.Histogram;

            }

            // A window that is already open is only brought forward; the function and handler from
            // the call that created it stay in place.
            _detachForm.BringToFront();
        }

        public static void SetHistogram(Histogram h)
        {
            // The control's Histogram setter calls back here, so only a new histogram is set.
            if ((_detachForm != null && !_detachForm.IsDisposed) && _detachForm._transferFunctionControl.Histogram != h)
            {
                _detachForm._transferFunctionControl.Histogram = h;
            }
        }


        #endregion
    }
}
