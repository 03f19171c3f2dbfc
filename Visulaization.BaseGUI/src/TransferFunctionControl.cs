/*
 * Draws and edits a transfer function as points whose X and Y are stored as fractions of the
 * control's width and height, over an optional histogram, with an optional panel showing the color
 * gradient. Mouse handlers add points on double click, drag them, and delete them by middle click,
 * by menu or by dragging past DeletionBounds. The context menus clear, load, save or detach. After
 * edits OnTransFuncUpdate is raised, with drag updates throttled. Status text and load/save go
 * through an ITransFuncLoadSaveDialog taken from the hosting form's Tag.
 */
using System;
using System.Collections.Generic;
using Visulaization.BaseGUI;
using System.Drawing;
using System.Windows.Forms;
using Visualization.Common;
using System.Drawing.Drawing2D;

namespace Visulaization.BaseGUI
{
    public partial class TransferFunctionControl : UserControl
    {
        private TransferFunction _transFunc;
        private Pen _penPath = System.Drawing.Pens.Black;
        private Pen _penHistogram = System.Drawing.Pens.CornflowerBlue;
        private Brush _brushPoint = System.Drawing.Brushes.Black;
        private Brush _brushMouseOver = System.Drawing.Brushes.LightPink;
        private Brush _brushMovingPoint = System.Drawing.Brushes.LightGreen;
        /// <summary>
        /// The point being dragged, or (float.MinValue, float.MinValue) when none; it is compared
        /// by value, so it must equal a stored point exactly to be found.
        /// </summary>
        private PointF _movingPoint;
        /// <summary>
        /// Point under the cursor, which the point menu acts on; X equal to float.MinValue marks
        /// none.
        /// </summary>
        private PointF _mouseOverPoint;
        private int _deletionBounds;
        private bool _useHighlight = true;
        /// <summary>
        /// Width the histogram was last grouped for; int.MinValue forces a regroup on the next
        /// paint.
        /// </summary>
        private int _oldHistWidth;
        /// <summary>
        /// Set when a dragged point was removed by leaving the allowed area; the next mouse move
        /// then adds a point at the cursor and grabs it.
        /// </summary>
        private bool _leftTarget;
        private Histogram _histogram;
        private Panel _colorPanel;

        /// <summary>
        /// The menu texts double as the switch keys in OnContextMenuPoint_ItemClicked, so editing a
        /// text changes which case matches.
        /// </summary>
        private const string TOOL_CLEAR_ALL = "Delete All Points";
        private const string TOOL_CLEAR_POINT = "Delete Point";
        private const string TOOL_COLOR = "Choose Color";

        /// <summary>
        /// Side in pixels of a point's square, which is also its hit area; highlights are drawn at
        /// twice this size.
        /// </summary>
        private const int RECT_SIZE = 6;

        /// <summary>
        /// Time of the last throttled update, in DateTime ticks of 100 ns.
        /// </summary>
        private long _lastTick;

        public event TransFuncUpdate OnTransFuncUpdate;

        #region construction

        /// <summary>
        /// Starts with an empty function and both markers set to none; InitializeComponent must run
        /// before AddEventHandlers because it creates the menus being hooked.
        /// </summary>
        public TransferFunctionControl()
        {
            _transFunc = new TransferFunction();
            _leftTarget = false;
            _histogram = null;
            _colorPanel = null;
            _mouseOverPoint = new PointF(float.MinValue, float.MinValue);
            _movingPoint = new PointF(float.MinValue, float.MinValue);
            _lastTick = DateTime.Now.Ticks;

            InitializeComponent();
            AddEventHandlers();

        }

        private void AddEventHandlers()
        {
            _contextMenu.ItemClicked += new ToolStripItemClickedEventHandler(OnContextMenu_ItemClicked);
            _contextMenuPoint.ItemClicked += new ToolStripItemClickedEventHandler(OnContextMenuPoint_ItemClicked);
        }

        #endregion

        #region TF

        /// <summary>
        /// Unthrottled update, which the detached window uses to make this control notify its own
        /// listeners.
        /// </summary>
        internal void FireTransFuncUpdate()
        {
            FireTransFuncUpdate(true);
        }

        /// <summary>
        /// With force false, raises the event only if enough time has passed since the last
        /// throttled raise, and then also shows the dragged point's info. Skipped calls are not
        /// queued; the forced update on mouse up delivers the final state.
        /// </summary>
        private void FireTransFuncUpdate(bool force)
        {
            if (OnTransFuncUpdate == null)
            {
                return;
            }

            if (force)
            {
                OnTransFuncUpdate(_transFunc);
            }
            else
            {
                // 300000 ticks of 100 ns are 30 ms, so a drag raises at most about 33 updates a
                // second.
                long dTicks = DateTime.Now.Ticks - _lastTick;
                if (dTicks > 300000)
                {
                    OnTransFuncUpdate(_transFunc);
                    // The stamp changes only on a throttled raise, so forced raises do not reset
                    // the throttle.
                    _lastTick = DateTime.Now.Ticks;
                    ShowPointInfo(_movingPoint);
                }
            }
        }

        #endregion

        #region MenuEvents

        /// <summary>
        /// The point acted on is _mouseOverPoint, which is still set while this menu is open
        /// because OnMouseLeave does not clear it while a menu is visible.
        /// </summary>
        void OnContextMenuPoint_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            switch (e.ClickedItem.Text)
            {
                case TOOL_CLEAR_ALL:
                    _transFunc.Clear();
                    Invalidate();
                    break;
                case TOOL_CLEAR_POINT:
                    _transFunc.Remove(_mouseOverPoint);
                    ClearMouseOverPoint();
                    Invalidate();
                    break;
                case TOOL_COLOR:
                    _contextMenuPoint.Hide();
                    if (_colorDialog.ShowDialog().Equals(System.Windows.Forms.DialogResult.OK))
                    {
                        _transFunc.SetColor(_mouseOverPoint, _colorDialog.Color);
                    }
                    // Cleared whether or not a color was chosen in the dialog.
                    ClearMouseOverPoint();
                    break;
                default:
                    System.Console.WriteLine(e.ClickedItem.Text);
                    break;
            }

            // Every item, unknown ones included, ends in a forced update.
            FireTransFuncUpdate();
        }

        /// <summary>
        /// Load and save go to the hosting form's handler, and detach opens the shared window; the
        /// only remaining item, clear, empties the function.
        /// </summary>
        private void OnContextMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Equals(_menuItemLoad) || e.ClickedItem.Equals(_menuItemSave))
            {
                _contextMenu.Hide();
                Visualization.Common.ITransFuncLoadSaveDialog mainForm;
                // Without a hosting form whose Tag implements ITransFuncLoadSaveDialog nothing is
                // loaded or saved, but the update below still fires.
                if (GetMainForm(out mainForm))
                {
                    if (e.ClickedItem.Equals(_menuItemLoad))
                    {
                        mainForm.LoadTransferFunctionDialog();
                    }
                    else
                    {
                        mainForm.SaveTransferFunctionDialog();
                    }
                }
                FireTransFuncUpdate();
            }
            else 
            {
                if (e.ClickedItem.Equals(_menuItemDetach))
                {
                    TFDetachForm.ShowDetachForm(_transFunc, this);
                }
                else
                {
                    _transFunc.Clear();
                    Invalidate();
                    FireTransFuncUpdate();
                }
            }
        }

        public void Detach() 
        {
            TFDetachForm.ShowDetachForm(_transFunc, this);
        }

        /// <summary>
        /// Looks the handler up in the Tag of the form that hosts this control; returns false with
        /// mainForm null when there is no form or the Tag is of another type.
        /// </summary>
        private bool GetMainForm(out ITransFuncLoadSaveDialog mainForm) 
        {
            mainForm = null;
            System.Windows.Forms.Form form = this.FindForm();
            if (form == null)
            {
                return false;
            }

            if (form.Tag != null && form.Tag is ITransFuncLoadSaveDialog)
            {
                mainForm = (ITransFuncLoadSaveDialog) form.Tag;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Shows info only for a point that is currently stored, with a 1-based index. Density
        /// scales X by DatFile.MAX_DENSITY and opacity is 1 - Y because screen Y grows downward;
        /// for example, a point at (0.5, 0.25) shows opacity 0.750.
        /// </summary>
        private void ShowPointInfo(PointF point)
        {
            int pIndex = _transFunc.IndexOf(point);
            if (pIndex >= 0)
            {
                SetStatusMsg(string.Format("Transfer Function: Point {0}/{1} (Density: {2,4:f0} | Opacity {3:f3})",
                    pIndex + 1, _transFunc.Count,
                    point.X * DatFile.MAX_DENSITY,
                    1f - point.Y));                
            }
        }

        /// <summary>
        /// Returns whether a handler was found to take the message.
        /// </summary>
        private bool SetStatusMsg(string message) 
        {
            Visualization.Common.ITransFuncLoadSaveDialog mainForm;
            if (GetMainForm(out mainForm))
            {
                mainForm.SetStatusMessage(message);
                return true;
            }
            else
                return false;
        }

        #endregion

        #region painting
        /// <summary>
        /// Any repaint of the curve also repaints the color strip at once, so the strip matches the
        /// function being edited.
        /// </summary>
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            base.OnInvalidated(e);
            if (_colorPanel != null)
            {
                _colorPanel.Refresh();
            }

        }

        /// <summary>
        /// The histogram is drawn at the back, then the point squares, then the path over them.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.Clear(Color.WhiteSmoke);

            DrawHistogram(g);

            DrawPoints(g);

            DrawPath(g);

            base.OnPaint(pe);
        }

        private void DrawHistogram(Graphics g)
        {
            if(_histogram==null) return;

            // Regrouping the histogram is done when the width changes or when the other editor
            // sharing the histogram object (main or detached) last grouped it to its own width,
            // giving one group per pixel column; the Histogram setter forces a regroup by resetting
            // the width to int.MinValue.
            if (_oldHistWidth != Size.Width || _histogram.MaximumGroup != Size.Width)
            {
                _histogram.CreateEqualGrouping(Size.Width);
                _oldHistWidth = Size.Width;
            }

            // Bars are scaled to Height - 1; for example, a group value of 0.5 at height 101 gives
            // h = 50 and a line from y 50 to 100.
            int y = Size.Height - 1;
            for (int x = 0; x < Size.Width; x++)
            {
                int h = (int)(_histogram.GetHistValueForGroup(x) * y);

                g.DrawLine(_penHistogram, x, y - h, x, y);
            }

            _oldHistWidth = Size.Width;
        }

        /// <summary>
        /// The polyline starts at the bottom-left corner, runs through the points in the order
        /// PointsF returns them, and ends at the bottom-right corner.
        /// </summary>
        private void DrawPath(Graphics g)
        {
            if (_transFunc.Count < 1) return;

            using GraphicsPath path = new GraphicsPath();
            // There are two extra slots for the corner anchors, so 3 points give an array of 5.
            PointF[] points = new PointF[_transFunc.Count + 2];
            points[0] = new PointF(0, Size.Height);

            for (int i = 1; i < _transFunc.Count + 1; i++)
            {
                points[i] = Point2ScreenPoint(_transFunc.PointsF[i - 1]);
            }

            points[points.Length - 1] = new PointF(Size.Width, Size.Height);

            path.AddLines(points);
            g.DrawPath(_penPath, path);
        }

        /// <summary>
        /// Highlights are matched by exact value against the two markers, and the black square is
        /// drawn on top of any highlight.
        /// </summary>
        private void DrawPoints(Graphics g)
        {
            foreach (PointF p in _transFunc.PointsF)
            {
                if (_useHighlight && p.Equals(_mouseOverPoint))
                {
                    g.FillEllipse(_brushMouseOver, Point2ScreenRect(p, RECT_SIZE*2));
                }

                if (_useHighlight && p.Equals(_movingPoint))
                {
                    g.FillEllipse(_brushMovingPoint, Point2ScreenRect(p, RECT_SIZE*2));
                }

                g.FillRectangle(_brushPoint, Point2ScreenRect(p, RECT_SIZE));
            }
        }
        #endregion

        #region MouseHandler
        /// <summary>
        /// Resizing repaints, and DrawHistogram then regroups the histogram for the new width.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            Invalidate();
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Handles three cases in turn: re-adding a point after a drag-out, dragging with the left
        /// button, and hovering with no button pressed.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (_leftTarget)
            {
                _leftTarget = false;

                // Stored coordinates are fractions of the control size; for example, x 150 on a
                // 300-wide control gives 0.5.
                PointF pointF = new PointF((float)e.X / Size.Width, (float)e.Y / Size.Height);
                _transFunc.AddWithLastColor(pointF);
                // Passing the same event to OnMouseDown grabs the new point as _movingPoint, so
                // the drag carries on with it.
                OnMouseDown(e);

                FireTransFuncUpdate();
            }
            if (e.Button.Equals(MouseButtons.Left))
            {
                // The allowed area is the control grown by DeletionBounds on each side; dragging
                // beyond it deletes the dragged point, however far the cursor jumped.
                Rectangle allowedArea = new Rectangle
                    (
                    -_deletionBounds,
                    -_deletionBounds,
                    Size.Width + (_deletionBounds * 2),
                    Size.Height - 1 + (_deletionBounds * 2)
                    );
                if (!allowedArea.Contains(e.Location))
                {
                    // Remove reports whether the point was stored, and re-adding is armed only if
                    // it was.
                    _leftTarget = _transFunc.Remove(_movingPoint);
                    Invalidate();
                    FireTransFuncUpdate();
                }

                {
                    // A drag moves a point by removing its old value and adding the new one;
                    // Remove fails when no stored point equals the marker, so a left drag over
                    // empty space changes nothing.
                    if (_transFunc.Remove(_movingPoint))
                    {
                        // The marker takes the new value so the next move event finds the same
                        // point.
                        _movingPoint.X = (float)e.X / Size.Width;
                        _movingPoint.Y = (float)e.Y / Size.Height;
                        _transFunc.AddWithLastColor(_movingPoint);

                        Invalidate();
                        // Throttled so that a fast drag does not flood listeners.
                        FireTransFuncUpdate(false);
                    }
                }

            }
            else if (e.Button.Equals(MouseButtons.None))
            {
                // Hover: the first point whose square contains the cursor becomes the mouse-over
                // point, and the early return keeps the clear at the end from undoing it.
                foreach (PointF p in _transFunc.PointsF)
                {
                    if (Point2ScreenRect(p, RECT_SIZE).Contains(e.Location))
                    {
                        _mouseOverPoint = p;
                        ShowPointInfo(_mouseOverPoint);
                        Invalidate();
                        return;
                    }
                }
            }

            // Reached after any drag and when hovering over empty space.
            ClearMouseOverPoint();
        }

        /// <summary>
        /// Resets the mouse-over marker and empties the status message, doing nothing when no point
        /// is marked.
        /// </summary>
        private void ClearMouseOverPoint()
        {
            if (_mouseOverPoint.X.Equals(float.MinValue)) return;//To prevent repaints...

            _mouseOverPoint.X = float.MinValue;
            _mouseOverPoint.Y = float.MinValue;
            SetStatusMsg("");
            Invalidate();
        }

        /// <summary>
        /// A middle click deletes the first point under the cursor, and a click with any button
        /// raises a forced update.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e.Button.Equals(MouseButtons.Middle))
            {
                RemovePointFromList(_transFunc, e.Location);
            }

            base.OnMouseClick(e);

            FireTransFuncUpdate();
        }

        /// <summary>
        /// Left on a point grabs it, right on a point opens the point menu, and right elsewhere
        /// opens the general menu. Left on empty space does nothing here, so adding a point takes a
        /// double click.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            foreach (PointF p in _transFunc.PointsF)
            {
                if (Point2ScreenRect(p, RECT_SIZE).Contains(e.Location))
                {
                    if (e.Button.Equals(MouseButtons.Left))
                    {
                        _movingPoint = p;
                        return;
                    }

                    if (e.Button.Equals(MouseButtons.Right))
                    {
                        _contextMenuPoint.Show(this, e.Location);
                        return;
                    }
                }
            }

            if (e.Button == MouseButtons.Right)
            {
                _contextMenu.Show(this, e.Location);
                return;
            }

            
        }

        /// <summary>
        /// Ends a drag: the marker is reset, releasing outside the control cancels a pending
        /// re-add, and the function is normalized before the final forced update.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            _movingPoint.X = float.MinValue;
            _movingPoint.Y = float.MinValue;

            Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
            bool inRect = rect.Contains(e.Location);
            if (inRect == false)
            {
                _leftTarget = false;
            }
            _transFunc.Normalize();

            // After a right click the point menu may be open, and it still needs the mouse-over
            // point.
            if (e.Button != MouseButtons.Right )
                ClearMouseOverPoint();

            Invalidate();

            base.OnMouseUp(e);
            
            FireTransFuncUpdate();

        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            if (e.Button.Equals(MouseButtons.Left))
            {
                // Adds a point at the cursor using the same fraction mapping as dragging; this
                // path uses Add, while dragging and re-adding use AddWithLastColor.
                PointF pointF = new PointF((float)e.X / Size.Width, (float)e.Y / Size.Height);
                _transFunc.Add(pointF);
                base.OnMouseDoubleClick(e);
                Invalidate();

                FireTransFuncUpdate();
                return;
            }
            base.OnMouseDoubleClick(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // While a menu is open the mouse has moved onto it, and its items still need the
            // mouse-over point.
            if (_contextMenuPoint.Visible || _contextMenu.Visible) return;

            ClearMouseOverPoint();
        }
        #endregion

        #region helper


        /// <summary>
        /// Maps stored fractions to pixels; for example, (0.5, 0.25) on a 200x100 control gives
        /// (100, 25).
        /// </summary>
        private PointF Point2ScreenPoint(PointF point)
        {
            return new PointF()
            {
                X = Size.Width * point.X,
                Y = Size.Height * point.Y,
            };
        }

        /// <summary>
        /// Returns a square of the given side centred on the point and truncated to ints; for
        /// example, size 6 at pixel (100, 25) gives X 97 and Y 22.
        /// </summary>
        private Rectangle Point2ScreenRect(PointF point, int size)
        {
            return new Rectangle()
            {
                X = (int)(Size.Width * point.X - size / 2f),
                Y = (int)(Size.Height * point.Y - size / 2f),
                Width = size,
                Height = size,
            };
        }

        /// <summary>
        /// Deletes only the first point whose square contains p, removing it through _transFunc,
        /// and returns whether a point was deleted.
        /// </summary>
        private bool RemovePointFromList(TransferFunction points, Point p)
        {
            foreach (PointF point in points.PointsF)
            {
                if (Point2ScreenRect(point, RECT_SIZE).Contains(p))
                {
                    if (_transFunc.Remove(point))
                    {
                        Invalidate();
                        return true;
                    }

                }
            }
            return false;
        }
        #endregion

        #region color panel
        /// <summary>
        /// Unhooks the paint handler so the old panel no longer draws the gradient.
        /// </summary>
        public void RemoveColorPanel()
        {
            if (_colorPanel != null)
            {
                _colorPanel.Paint -= OnColorPanel_Paint;
                _colorPanel = null;
            }
        }

        /// <summary>
        /// Removing first keeps the handler from being attached twice or to two panels at once.
        /// </summary>
        public void AddColorPanel(Panel colorPanel)
        {
            RemoveColorPanel();

            _colorPanel = colorPanel;
            _colorPanel.Paint += OnColorPanel_Paint;
        }


        /// <summary>
        /// Fills the panel with one horizontal gradient piece between each pair of neighbouring
        /// stops.
        /// </summary>
        void OnColorPanel_Paint(object sender, PaintEventArgs e)
        {
            if (_transFunc.Count > 0)
            {
                // The gradient spans the whole panel; the paint's clip keeps it to the part being
                // repainted.
                Rectangle segment = _colorPanel.ClientRectangle;
                Graphics g = e.Graphics;

                int stripWidth = segment.Width + 1;

                g.SmoothingMode = SmoothingMode.HighQuality;
                // The two arrays are used index for index: stop i sits at pointArray[i] and has
                // color colorArray[i].
                int[] pointArray = _transFunc.GetPointArray(stripWidth);
                Color[] colorArray = _transFunc.ColorArray;

                for (int i = 0; i < pointArray.Length-1; i++)
                {
                    segment.X = pointArray[i];
                    // The width spans both stop pixels; for example, stops at 10 and 20 give X 10
                    // and width 11, and pieces with no positive width are skipped.
                    segment.Width = pointArray[(i + 1)] - pointArray[i] + 1;
                    if (segment.Width > 0)
                    {
                        // The brush rectangle is one pixel wider on each side than the filled one;
                        // for example, a segment at X 10 with width 11 gets a brush at X 9 with
                        // width 13.
                        Rectangle brushArea = segment;
                        brushArea.X -= 1;
                        brushArea.Width += 2;

                        using Brush b = new LinearGradientBrush(brushArea, colorArray[i], colorArray[i + 1], LinearGradientMode.Horizontal);
                        g.FillRectangle(b, segment);
                    }
                }
            }
        }

        #endregion

        #region properties
        /// <summary>
        /// Margin in pixels beyond the control within which a dragged point survives; with 0, the
        /// point is deleted as soon as the cursor leaves the control.
        /// </summary>
        public int DeletionBounds
        {
            get { return _deletionBounds; }
            set { _deletionBounds = value; }
        }

        /// <summary>
        /// Resets the width marker so the next paint regroups, then hands the histogram to the
        /// detached window if one is open.
        /// </summary>
        public Histogram Histogram
        {
            get { return _histogram; }
            set
            {
                _histogram = value;
                _oldHistWidth = int.MinValue;
                Invalidate();
                TFDetachForm.SetHistogram(value);
            }
        }

        /// <summary>
        /// Replaces the edited function object and requests a repaint; listeners are not notified.
        /// </summary>
        public TransferFunction TransferFunction
        {
            get { return _transFunc; }
            set 
            {
                _transFunc = value;
                Invalidate();
            }
        }
        #endregion
    }
}
