using System;
using System.Drawing;
using System.Windows.Forms;

namespace Visualization {
	public class VisLUFrame : System.Windows.Forms.Form  {
		
		public VisLUFrame()
			:base()
		{
			InitializeComponent();
		}
		#region Properties
		#endregion
		#region Methods
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VisLUFrame));
			this._openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.somethingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.closeFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._menuItemSlicing = new System.Windows.Forms.ToolStripMenuItem();
			this._menuItemProjection = new System.Windows.Forms.ToolStripMenuItem();
			this._menuItemTestRender = new System.Windows.Forms.ToolStripMenuItem();
			this.renderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openGLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.direct3DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.transferFunctionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._menuItemLoadTF = new System.Windows.Forms.ToolStripMenuItem();
			this._menuItemSaveTF = new System.Windows.Forms.ToolStripMenuItem();
			this._menuItemClearTF = new System.Windows.Forms.ToolStripMenuItem();
			this._detachMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._statusStrip = new System.Windows.Forms.StatusStrip();
			this._statusMsgLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this._statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this._progressBar = new System.Windows.Forms.ToolStripProgressBar();
			this._toolPopUp = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this._backgroundWorker = new System.ComponentModel.BackgroundWorker();
			this._openFileDialogTF = new System.Windows.Forms.OpenFileDialog();
			this._saveFileDialogTF = new System.Windows.Forms.SaveFileDialog();
			this.contextMenuStrip1.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this._statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// _openFileDialog
			// 
			this._openFileDialog.Filter = "LUVis Volume Files (*.dat)|*.dat";
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.somethingToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(132, 26);
			// 
			// somethingToolStripMenuItem
			// 
			this.somethingToolStripMenuItem.Name = "somethingToolStripMenuItem";
			this.somethingToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
			this.somethingToolStripMenuItem.Text = "something";
			// 
			// menuStrip1
			// 
			this.menuStrip1.AutoSize = false;
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.fileToolStripMenuItem,
				this.viewToolStripMenuItem,
				this.renderToolStripMenuItem,
				this.transferFunctionToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(1101, 22);
			this.menuStrip1.TabIndex = 1;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this._openMenuItem,
				this.closeFileToolStripMenuItem,
				this._exitMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 18);
			this.fileToolStripMenuItem.Text = "&File";
			// 
			// _openMenuItem
			// 
			this._openMenuItem.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._openMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this._openMenuItem.Name = "_openMenuItem";
			this._openMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this._openMenuItem.Size = new System.Drawing.Size(143, 22);
			this._openMenuItem.Text = "&Open File";
			// 
			// closeFileToolStripMenuItem
			// 
			this.closeFileToolStripMenuItem.Name = "closeFileToolStripMenuItem";
			this.closeFileToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
			this.closeFileToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
			this.closeFileToolStripMenuItem.Text = "&Close File";
			// 
			// _exitMenuItem
			// 
			this._exitMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this._exitMenuItem.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._exitMenuItem.Name = "_exitMenuItem";
			this._exitMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F3;
			this._exitMenuItem.Size = new System.Drawing.Size(143, 22);
			this._exitMenuItem.Text = "&Exit";
			this._exitMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._exitMenuItem.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			// 
			// viewToolStripMenuItem
			// 
			this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this._menuItemSlicing,
				this._menuItemProjection,
				this._menuItemTestRender});
			this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
			this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 18);
			this.viewToolStripMenuItem.Text = "&View";
			// 
			// _menuItemSlicing
			// 
			this._menuItemSlicing.Checked = true;
			this._menuItemSlicing.CheckState = System.Windows.Forms.CheckState.Checked;
			this._menuItemSlicing.Name = "_menuItemSlicing";
			this._menuItemSlicing.Size = new System.Drawing.Size(159, 22);
			this._menuItemSlicing.Text = "&Slicing (2D)";
			// 
			// _menuItemProjection
			// 
			this._menuItemProjection.Name = "_menuItemProjection";
			this._menuItemProjection.Size = new System.Drawing.Size(159, 22);
			this._menuItemProjection.Text = "&Perspective (3D)";
			// 
			// _menuItemTestRender
			// 
			this._menuItemTestRender.Name = "_menuItemTestRender";
			this._menuItemTestRender.Size = new System.Drawing.Size(159, 22);
			this._menuItemTestRender.Text = "&TestRender (4D)";
			// 
			// renderToolStripMenuItem
			// 
			this.renderToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.openGLToolStripMenuItem,
				this.direct3DToolStripMenuItem});
			this.renderToolStripMenuItem.Name = "renderToolStripMenuItem";
			this.renderToolStripMenuItem.Size = new System.Drawing.Size(56, 18);
			this.renderToolStripMenuItem.Text = "&Render";
			// 
			// openGLToolStripMenuItem
			// 
			this.openGLToolStripMenuItem.Checked = true;
			this.openGLToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.openGLToolStripMenuItem.Name = "openGLToolStripMenuItem";
			this.openGLToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
			this.openGLToolStripMenuItem.Text = "OpenGL";
			// 
			// direct3DToolStripMenuItem
			// 
			this.direct3DToolStripMenuItem.Enabled = false;
			this.direct3DToolStripMenuItem.Name = "direct3DToolStripMenuItem";
			this.direct3DToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
			this.direct3DToolStripMenuItem.Text = "&Direct3D";
			// 
			// transferFunctionToolStripMenuItem
			// 
			this.transferFunctionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this._menuItemLoadTF,
				this._menuItemSaveTF,
				this._menuItemClearTF,
				this._detachMenuItem});
			this.transferFunctionToolStripMenuItem.Name = "transferFunctionToolStripMenuItem";
			this.transferFunctionToolStripMenuItem.Size = new System.Drawing.Size(109, 18);
			this.transferFunctionToolStripMenuItem.Text = "&TransferFunction";
			this.transferFunctionToolStripMenuItem.Click += new System.EventHandler(this.transferFunctionToolStripMenuItem_Click);
			// 
			// _menuItemLoadTF
			// 
			this._menuItemLoadTF.Name = "_menuItemLoadTF";
			this._menuItemLoadTF.Size = new System.Drawing.Size(111, 22);
			this._menuItemLoadTF.Text = "&Load";
			// 
			// _menuItemSaveTF
			// 
			this._menuItemSaveTF.Name = "_menuItemSaveTF";
			this._menuItemSaveTF.Size = new System.Drawing.Size(111, 22);
			this._menuItemSaveTF.Text = "&Safe";
			// 
			// _menuItemClearTF
			// 
			this._menuItemClearTF.Name = "_menuItemClearTF";
			this._menuItemClearTF.Size = new System.Drawing.Size(111, 22);
			this._menuItemClearTF.Text = "&Clear";
			// 
			// _detachMenuItem
			// 
			this._detachMenuItem.Name = "_detachMenuItem";
			this._detachMenuItem.Size = new System.Drawing.Size(111, 22);
			this._detachMenuItem.Text = "&Detach";
			// 
			// _statusStrip
			// 
			this._statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this._statusMsgLabel,
				this._statusLabel,
				this._progressBar,
				this._toolPopUp});
			this._statusStrip.Location = new System.Drawing.Point(0, 642);
			this._statusStrip.Name = "_statusStrip";
			this._statusStrip.Size = new System.Drawing.Size(1101, 23);
			this._statusStrip.TabIndex = 2;
			// 
			// _statusMsgLabel
			// 
			this._statusMsgLabel.Name = "_statusMsgLabel";
			this._statusMsgLabel.Size = new System.Drawing.Size(0, 18);
			// 
			// _statusLabel
			// 
			this._statusLabel.Name = "_statusLabel";
			this._statusLabel.Size = new System.Drawing.Size(966, 18);
			this._statusLabel.Spring = true;
			this._statusLabel.Text = "No File Loaded.";
			this._statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _progressBar
			// 
			this._progressBar.Name = "_progressBar";
			this._progressBar.Size = new System.Drawing.Size(118, 17);
			this._progressBar.Step = 1;
			// 
			// _toolPopUp
			// 
			this._toolPopUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripMenuItem1});
			this._toolPopUp.Enabled = false;
			this._toolPopUp.Image = ((System.Drawing.Image)(resources.GetObject("_toolPopUp.Image")));
			this._toolPopUp.Name = "_toolPopUp";
			this._toolPopUp.Size = new System.Drawing.Size(87, 21);
			this._toolPopUp.Text = "Data Sets";
			this._toolPopUp.Visible = false;
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Checked = true;
			this.toolStripMenuItem1.CheckOnClick = true;
			this.toolStripMenuItem1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
			this.toolStripMenuItem1.Text = "toolStripMenuItem1";
			// 
			// _backgroundWorker
			// 
			this._backgroundWorker.WorkerReportsProgress = true;
			// 
			// _openFileDialogTF
			// 
			this._openFileDialogTF.FileName = "openFileDialog1";
			this._openFileDialogTF.Filter = "TransferFunction Files (*.xml)|*.xml";
			// 
			// _saveFileDialogTF
			// 
			this._saveFileDialogTF.Filter = "TransferFunction Files (*.xml)|*.xml";
			// 
			// VisLUFrame
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1101, 665);
			this.Controls.Add(this._statusStrip);
			this.Controls.Add(this.menuStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "VisLUFrame";
			this.Text = "Visualization LU1";
			this.contextMenuStrip1.ResumeLayout(false);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this._statusStrip.ResumeLayout(false);
			this._statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#region Event Handling
		private void transferFunctionToolStripMenuItem_Click(object sender, EventArgs e) {
		}
		#endregion
		#endregion
		#region Fields
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem somethingToolStripMenuItem;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		internal System.Windows.Forms.ToolStripMenuItem _openMenuItem;
		internal System.Windows.Forms.ToolStripMenuItem _exitMenuItem;
		internal System.Windows.Forms.OpenFileDialog _openFileDialog;
		internal System.Windows.Forms.ToolStripStatusLabel _statusLabel;
		private System.Windows.Forms.ToolStripMenuItem renderToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openGLToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem direct3DToolStripMenuItem;
		internal System.ComponentModel.BackgroundWorker _backgroundWorker;
		internal System.Windows.Forms.ToolStripProgressBar _progressBar;
		internal System.Windows.Forms.ToolStripSplitButton _toolPopUp;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		internal System.Windows.Forms.StatusStrip _statusStrip;
		private System.Windows.Forms.ToolStripMenuItem transferFunctionToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem closeFileToolStripMenuItem;
		internal System.Windows.Forms.ToolStripMenuItem _menuItemSlicing;
		internal System.Windows.Forms.ToolStripMenuItem _menuItemProjection;
		internal System.Windows.Forms.ToolStripMenuItem _menuItemSaveTF;
		internal System.Windows.Forms.ToolStripMenuItem _menuItemLoadTF;
		internal System.Windows.Forms.ToolStripMenuItem _menuItemClearTF;
		internal System.Windows.Forms.OpenFileDialog _openFileDialogTF;
		internal System.Windows.Forms.SaveFileDialog _saveFileDialogTF;
		internal System.Windows.Forms.ToolStripMenuItem _menuItemTestRender;
		internal System.Windows.Forms.ToolStripStatusLabel _statusMsgLabel;
		internal System.Windows.Forms.ToolStripMenuItem _detachMenuItem;
		#endregion

	}
}
