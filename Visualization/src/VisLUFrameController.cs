/*
 * Connects the designer-built main window to a BaseUserInterfaceController, whose control it adds
 * to the frame, and routes the window's menus to it. Opening a volume file saves its short name
 * and starts the frame's BackgroundWorker with the full path. DoWork reads a DatFile and reports
 * progress, ProgressChanged clamps it and picks a stage label, and RunWorkerCompleted builds a
 * histogram, lists the file under the Data Sets button and hands both to the base UI. The
 * transfer-function menu items go through the load, save and clear methods, all acting on the base
 * UI's current function.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Visualization.Common;
using System.ComponentModel;
using Visulaization.BaseGUI;

namespace Visualization {
    /// <summary>
    /// Controller class for the main Application window.
    /// </summary>
    public class VisLUFrameController : ITransFuncLoadSaveDialog {

        #region Constructors
        /// <summary>
        /// Reads designer fields such as the worker and menu items, so the frame's
        /// InitializeComponent must already have run. Handlers are attached last, once every field
        /// they use is set.
        /// </summary>
        public VisLUFrameController(VisLUFrame frame) {
            this._frame = frame;
            this._frame.Icon = Pictures.cg_klecks_ico;
            this._frame.Dock = DockStyle.Fill;
            this._frame.Tag = this;
            // The same worker the designer set to report progress, which ReportProgress requires.
            this._backgroundWorker = this._frame._backgroundWorker;
            this._baseUI = new BaseUserInterfaceController();
            this._frame.Controls.Add(_baseUI.Control);
            // Docked last, so the filling control takes the room the menu and status bar leave.
            _baseUI.Control.BringToFront();

            this.AddEventHandler();
        }
        #endregion
        #region Properties

        public VisLUFrame Frame {
            get { return _frame; }
        }
        #endregion
        #region Methods
        #region private
        /// <summary>
        /// Restores the designer's initial text and empties the bar; used when a load ends without
        /// a DatFile.
        /// </summary>
        void ResetStatusBar() {
            this._frame._statusLabel.Text = "No File Loaded.";
            this._frame._progressBar.Value = 0;
        }
        /// <summary>
        /// Called once from the constructor; a second call would attach every handler twice. The
        /// three view items share one handler that tells them apart by sender.
        /// </summary>
        void AddEventHandler() {
            this._frame._openMenuItem.Click += this.OnOpenMenuItem_Click;
            this._frame._exitMenuItem.Click += this.OnExitMenuItem_Click;
            this._frame._menuItemSlicing.Click += this.OnMenuItemView_Click;
            this._frame._menuItemProjection.Click += this.OnMenuItemView_Click;
            this._frame._menuItemTestRender.Click += this.OnMenuItemView_Click;
            this._frame._menuItemLoadTF.Click += this.OnMenuTransFuncLoad_Click;
            this._frame._menuItemSaveTF.Click += OnMenuItemSaveTF_Click;
            this._frame._menuItemClearTF.Click += OnMenuItemClearTF_Click;
            this._frame._detachMenuItem.Click += _detachMenuItem_Click;
            this._backgroundWorker.DoWork += OnBackgroundWorker_DoWork;
            this._backgroundWorker.ProgressChanged += OnBackgroundWorker_ProgressChanged;
            this._backgroundWorker.RunWorkerCompleted += OnBackgroundWorker_RunWorkerCompleted;

        }
        void _detachMenuItem_Click(object sender, EventArgs e) {
            _baseUI.Detach();
        }
        #region TransferFunction Loading and Saving
        /// <summary>
        /// Cancelling the dialog returns at once. If the base UI holds no transfer function,
        /// nothing is written and no message appears; only a false result from Save shows an error
        /// box.
        /// </summary>
        public void SaveTransferFunctionDialog() {
            DialogResult result = _frame._saveFileDialogTF.ShowDialog();
            if (result != DialogResult.OK) {
                return;
            }
            string fileName = _frame._saveFileDialogTF.FileName;
            if (_baseUI.TransferFunction != null) {
                bool done = _baseUI.TransferFunction.Save(fileName);
                System.Console.WriteLine("Saving successful?{0}  {1}",done,fileName);
                if (!done) {
                    MessageBox.Show(string.Format("Error saving file '{0}'", fileName), "Couldn't save TransferFunction");
                }
            }

        }
        /// <summary>
        /// LoadTransferFunction reports failure by its return value and fills message, which
        /// becomes the error box text; on success the loaded function replaces the base UI's.
        /// </summary>
        public void LoadTransferFunctionDialog() {
            _frame._openFileDialogTF.CheckFileExists = true;
            DialogResult result = _frame._openFileDialogTF.ShowDialog();
            if (result != DialogResult.OK) {
                return;
            }
            string fileName = _frame._openFileDialogTF.FileName;
            string message = "";
            TransferFunction transferfunc;
            if (TransferFunction.LoadTransferFunction(fileName, out transferfunc,ref message)) {
                _baseUI.TransferFunction= transferfunc;
                Console.WriteLine("Loaded successfully: " + fileName);
            } 
            else {
                MessageBox.Show(message,"Couldn't load TransferFunction");
            }
        }
        #endregion
        #region ITransFuncLoadSaveDialog Members

        /// <summary>
        /// Writes to the leftmost label, which starts at zero width, kept apart from the label the
        /// file-loading progress uses.
        /// </summary>
        public void SetStatusMessage(string message) {
            _frame._statusMsgLabel.Text = message;
        }
        #endregion
        #region Background Worker Methods
        void OnBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            // ProgressBar.Value throws outside its range (0 to 100 here), so the reported value is
            // clamped first.
            int progress = Math.Min(e.ProgressPercentage, 100);
            progress = Math.Max(0, progress);
            _frame._progressBar.Value = progress;
            // Stage by clamped value: 30 gives "File Loading", 75 gives "Gradient Calculation",
            // and 98 or more gives "OpenGL Init".
            if (progress < 50) {
                this._frame._statusLabel.Text = string.Format("Loading File: '{0}' ({1})", _currentFileName, "File Loading");
            }
            else {
                if (progress < 98) {
                    this._frame._statusLabel.Text = string.Format("Loading File: '{0}' ({1})", _currentFileName, "Gradient Calculation");
                } else this._frame._statusLabel.Text = string.Format("Loading File: '{0}' ({1})", _currentFileName, "OpenGL Init");
            }
        }
        /// <summary>
        /// Runs on the worker thread. Result is set only on a successful read; on failure, or for a
        /// non-string argument, it stays null, so the completed handler resets the status bar.
        /// </summary>
        void OnBackgroundWorker_DoWork(object sender, DoWorkEventArgs e) {
            if (e.Argument is string) {
                // Restarts the bar at zero before reading begins.
                this._backgroundWorker.ReportProgress(0);
                string fileName = (string)e.Argument;
                Console.WriteLine(fileName);
                DatFile datfile = new DatFile(fileName);
                if (datfile.ReadFromFile(_backgroundWorker)) {
                    e.Result = datfile;
                    this._backgroundWorker.ReportProgress(100);
                }
                else {
                    MessageBox.Show(string.Format("Error loading file '{0}'",fileName));
                }
            }
        }
        /// <summary>
        /// Runs after DoWork ends. Anything other than a DatFile in Result, including null, counts
        /// as a failed load.
        /// </summary>
        void OnBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if (!(e.Result is DatFile)) {
                    ResetStatusBar();
                    return;
            }
            DatFile file = (DatFile)e.Result;
            this._frame._statusLabel.Text = file.FileName;

            ToolStripMenuItem item = new ToolStripMenuItem();
            // Clearing first means the button lists only the most recently loaded file.
            this._frame._toolPopUp.DropDownItems.Clear();
            this._frame._toolPopUp.DropDownItems.Add(item);
            // The designer hides the Data Sets button until there is a data set to list.
            this._frame._toolPopUp.Enabled = this._frame._toolPopUp.Visible = true;
            item.CheckState = CheckState.Checked;
            item.CheckOnClick = true;
            // Name keeps the full path and Text the short name shown in the list.
            item.Name = file.FileNameFullPath;
            item.Text = file.FileName;
            item.MouseUp += new MouseEventHandler(OnItem_MouseUp);

            long ticks = DateTime.Now.Ticks;
            Visualization.Common.Histogram hist = new Visualization.Common.Histogram(file.DataInt, 4096);
            // Dropped once the histogram is built, so the file passed to AddDatFile no longer
            // carries that array.
            file.DataInt = null;

                this._baseUI.Histogram = hist;
            this._baseUI.AddDatFile(file);
            
            Console.WriteLine("File '{0}' has been loaded successfully.", file.FileName);
        }
        /// <summary>
        /// The first figure is whole seconds, minutes times sixty plus seconds, and the second is
        /// the leftover milliseconds; 75.25 seconds prints as "75,250".
        /// </summary>
        void TimeTesting(Visualization.Common.Histogram hist,long ticks) {
            System.TimeSpan diff = new TimeSpan(DateTime.Now.Ticks - ticks);
            System.Console.WriteLine("Calculating Hist took {0},{1} Milliseconds", (diff.Minutes * 60 + diff.Seconds), diff.Milliseconds);

            //Time testing
            ticks = DateTime.Now.Ticks;
            hist.CreateEqualGrouping(355);
            diff = new TimeSpan(DateTime.Now.Ticks - ticks);
            System.Console.WriteLine("Shrinking Hist took {0},{1} Milliseconds", (diff.Minutes * 60 + diff.Seconds), diff.Milliseconds);
        }
        private void OnMenuItemSaveTF_Click(object sender, EventArgs e) {
            SaveTransferFunctionDialog();
        }
        private void OnMenuItemClearTF_Click(object sender, EventArgs e) {
            // Clears the shared function in place, as the editor's clear does, and hands it back
            // so the editor and the view update.
            TransferFunction function = _baseUI.TransferFunction;
            // Expects the base UI to hold a transfer function.
            function.Clear();
            _baseUI.TransferFunction = function;
        }
        private void OnMenuTransFuncLoad_Click(object sender, EventArgs e) {
            LoadTransferFunctionDialog();
        }
        /// <summary>
        /// Only the clicked item stays checked. Slicing sets ShowSlicing true and Perspective sets
        /// it false; TestRender only sets TestRender true, leaving ShowSlicing as it was, and
        /// nothing here sets TestRender back to false.
        /// </summary>
        private void OnMenuItemView_Click(object sender, EventArgs e) {
            _frame._menuItemSlicing.Checked = sender.Equals(_frame._menuItemSlicing);
            _frame._menuItemProjection.Checked = sender.Equals(_frame._menuItemProjection);
            _frame._menuItemTestRender.Checked = sender.Equals(_frame._menuItemTestRender);

            if (sender.Equals(_frame._menuItemSlicing)) {
                _baseUI.ShowSlicing = true;
            }
            if (sender.Equals(_frame._menuItemProjection)) {
                _baseUI.ShowSlicing = false;
            }
            if (sender.Equals(_frame._menuItemTestRender)) {
                _baseUI.TestRender = true;
            }
        }

        void OnItem_MouseUp(object sender, MouseEventArgs e) {
        }
        #endregion
        private void OnExitMenuItem_Click(object sender, System.EventArgs e) {
            try {
                // FindForm on the frame returns the frame itself; the catch runs only if that
                // lookup gives null.
                _frame.FindForm().Close();
            }
            catch (NullReferenceException) {
                MessageBox.Show("The Item you clicked on is not in the Window the Item is in. You created a Paradoxon!");
            }
        }

        private void OnOpenMenuItem_Click(object sender, System.EventArgs e) {
            // The worker takes one file at a time, so Open does nothing while a load runs; the
            // status bar shows that load.
            if (this._backgroundWorker.IsBusy) {
                return;
            }
			this._frame._openFileDialog.CheckFileExists = true;
				DialogResult result = this._frame._openFileDialog.ShowDialog();
            if (result == DialogResult.OK) {
                string fileName = this._frame._openFileDialog.FileName;
                // Takes the part after the last slash or backslash: "C:\data\head.dat" gives
                // "head.dat"; a name with no separator gives index -1 and is kept whole.
                int index = fileName.LastIndexOfAny(new[] { '\\', '/' });
                _currentFileName = fileName.Substring(index+1);
                this._frame._statusLabel.Text = string.Format("Loading File: '{0}'",_currentFileName);
                // The full path becomes the worker argument, which DoWork checks is a string.
                this._backgroundWorker.RunWorkerAsync(fileName);
            }
        }
        #endregion
        #endregion
        #region Fields

        VisLUFrame _frame;
        BackgroundWorker _backgroundWorker;
        BaseUserInterfaceController _baseUI;
        /// <summary>
        /// Set by Open before the worker starts and read by the progress handler for its status
        /// text; empty until the first file is opened.
        /// </summary>
        string _currentFileName = "";
        #endregion
	}
}
