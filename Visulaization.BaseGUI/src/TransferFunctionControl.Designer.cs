namespace Visulaization.BaseGUI
{
    partial class TransferFunctionControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemLoad = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemSave = new System.Windows.Forms.ToolStripMenuItem();
            this._colorDialog = new System.Windows.Forms.ColorDialog();
            this._contextMenuPoint = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.chooseColorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deletePointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItemDetach = new System.Windows.Forms.ToolStripMenuItem();
            this._contextMenu.SuspendLayout();
            this._contextMenuPoint.SuspendLayout();
            this.SuspendLayout();
            // 
            // _contextMenu
            // 
            this._contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearToolStripMenuItem,
            this._menuItemLoad,
            this._menuItemSave,
            this._menuItemDetach});
            this._contextMenu.Name = "_contextMenu";
            this._contextMenu.Size = new System.Drawing.Size(153, 114);
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.clearToolStripMenuItem.Text = "clear";
            // 
            // _menuItemLoad
            // 
            this._menuItemLoad.Name = "_menuItemLoad";
            this._menuItemLoad.Size = new System.Drawing.Size(152, 22);
            this._menuItemLoad.Text = "load";
            // 
            // _menuItemSave
            // 
            this._menuItemSave.Name = "_menuItemSave";
            this._menuItemSave.Size = new System.Drawing.Size(152, 22);
            this._menuItemSave.Text = "save";
            // 
            // _colorDialog
            // 
            this._colorDialog.FullOpen = true;
            // 
            // _contextMenuPoint
            // 
            this._contextMenuPoint.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.chooseColorToolStripMenuItem,
            this.deletePointToolStripMenuItem,
            this.clearAllToolStripMenuItem});
            this._contextMenuPoint.Name = "_contextMenuPoint";
            this._contextMenuPoint.Size = new System.Drawing.Size(161, 70);
            // 
            // chooseColorToolStripMenuItem
            // 
            this.chooseColorToolStripMenuItem.Name = "chooseColorToolStripMenuItem";
            this.chooseColorToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.chooseColorToolStripMenuItem.Text = TOOL_COLOR;
            // 
            // deletePointToolStripMenuItem
            // 
            this.deletePointToolStripMenuItem.Name = "deletePointToolStripMenuItem";
            this.deletePointToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.deletePointToolStripMenuItem.Text = TOOL_CLEAR_POINT;
            // 
            // clearAllToolStripMenuItem
            // 
            this.clearAllToolStripMenuItem.Name = "clearAllToolStripMenuItem";
            this.clearAllToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.clearAllToolStripMenuItem.Text = TOOL_CLEAR_ALL;
            // 
            // _menuItemDetach
            // 
            this._menuItemDetach.Name = "_detachMenuItem";
            this._menuItemDetach.Size = new System.Drawing.Size(152, 22);
            this._menuItemDetach.Text = "detach";
            // 
            // TransferFunctionControl
            // 
            this.DoubleBuffered = true;
            this.Name = "TransferFunctionControl";
            this._contextMenu.ResumeLayout(false);
            this._contextMenuPoint.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        internal System.Windows.Forms.ContextMenuStrip _contextMenu;
        internal System.Windows.Forms.ColorDialog _colorDialog;
        internal System.Windows.Forms.ContextMenuStrip _contextMenuPoint;
        private System.Windows.Forms.ToolStripMenuItem chooseColorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deletePointToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearAllToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem _menuItemLoad;
        internal System.Windows.Forms.ToolStripMenuItem _menuItemSave;
        internal System.Windows.Forms.ToolStripMenuItem _menuItemDetach;
    }
}
