/*
 * DataGridView subclass that paints headers and selected rows with its own gradients, starts
 * editing on a click, and adds a Copy and Select All menu with matching Ctrl shortcuts. While
 * AllowSelectionChange is false, the Set*Core overrides redirect new selections to the last
 * remembered row, column or cell, so the highlight stays put. An optional TruncationLine is drawn
 * after every paint and shifted on horizontal scroll. An optional ColumnPropertiesRecovery
 * restores column layout when the control is created, if AutomaticRecovery is set, and stores it
 * when the grid is disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

namespace Rentetix.Components
{
    [Description("DataGridView with a Vista look and support for Column Order, Width and Visibility saving.")]
    [ToolboxBitmap(typeof(DataGridView))]
    public class VistaGrid : DataGridView, IActiveControl
    {
        #region Declarations

        private bool allowEdit;
        private IContainer components;
        private ContextMenuStrip contextMenuStrip;
        /// <summary>
        /// Backing delegate for ActiveControlChanged; null while no handler is attached.
        /// </summary>
        private ActiveControlChangedHandler ah;
        /// <summary>
        /// Row and column last selected while selection changes were allowed; -1 means none is
        /// remembered, and locked selection requests then pass through unchanged.
        /// </summary>
        private int selectedRowIndex;
        private int selectedColumnIndex;
        /// <summary>
        /// Column whose left edge the truncation line is measured to by InitializeTruncationLine.
        /// </summary>
        private int truncationLineColumnIndex;
        private ToolStripMenuItem copyMenuItem;
        private ToolStripMenuItem selectAllMenuItem;
        /// <summary>
        /// Selection mode saved by OnCellBeginEdit and put back by OnCellEndEdit.
        /// </summary>
        private DataGridViewSelectionMode previousSelectionMode;

        #endregion

        #region Initializers

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        #region Constructors

        public VistaGrid()
        {
            // DataGridView
            this.RowTemplate.Height = 18;
            this.RowHeadersVisible = false;
            this.BorderStyle = BorderStyle.Fixed3D;

            this.AllowUserToResizeRows = false;
            this.AllowUserToDeleteRows = false;
            this.AllowUserToAddRows = false;

            this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.AllowSelectionChange = true;
            this.selectedRowIndex = -1;
            this.selectedColumnIndex = -1;

            // Editing is programmatic, so cells only enter edit mode through OnCellClick, and only
            // while AllowEdit is true.
            this.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.allowEdit = true;

            // ContextMenuStrip
            InitializeContextMenuStrip();
            AddContextMenuStripToGrid();

            this.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithAutoHeaderText;

            // UserPaint with AllPaintingInWmPaint makes the control do all of its drawing in the
            // paint message instead of erasing the background separately.
            this.SetStyle(ControlStyles.UserPaint |
                          ControlStyles.AllPaintingInWmPaint, true);
        } 

        #endregion

        #region Public Events

        public event ActiveControlChangedHandler ActiveControlChanged
        {
            // Combines the handler into ah without a lock. If another thread replaced ah between
            // the read and the exchange, CompareExchange returns that newer value and the loop
            // retries with it.
            add
            {
                ActiveControlChangedHandler head = this.ah;
                ActiveControlChangedHandler comparand;
                do
                {
                    comparand = head;
                    ActiveControlChangedHandler value2 = (ActiveControlChangedHandler) Delegate.Combine(comparand, value);
                    head = Interlocked.CompareExchange<ActiveControlChangedHandler>(ref this.ah, value2, comparand);
                }
                while (head != comparand);
            }
            // Same retry loop as add, but removing the handler; removing a handler that is not
            // attached leaves the list as it was.
            remove
            {
                ActiveControlChangedHandler head = this.ah;
                ActiveControlChangedHandler comparand;
                do
                {
                    comparand = head;
                    ActiveControlChangedHandler value2 = (ActiveControlChangedHandler) Delegate.Remove(comparand, value);
                    head = Interlocked.CompareExchange<ActiveControlChangedHandler>(ref this.ah, value2, comparand);
                }
                while (head != comparand);
            }
        } 

        #endregion

        #region Public Properties

        public bool AllowSelectionChange { get; set; }

        /// <summary>
        /// Setting this also sets ReadOnly to the opposite value, so the flag and the grid's own
        /// read-only state stay in step.
        /// </summary>
        public bool AllowEdit
        {
            get
            {
                return this.allowEdit;
            }
            set
            {
                this.ReadOnly = !value;
                this.allowEdit = value;
            }
        }

        public TruncationLine TruncationLine { get; private set; } 

        public VistaGridColumnPropertiesRecovery ColumnPropertiesRecovery { get; set; }

        /// <summary>
        /// True while the current cell holds an uncommitted edit. Mono's DataGridView never sets
        /// its own flag, so the editing control's changed flag counts as well.
        /// </summary>
        public new bool IsCurrentCellDirty
        {
            // Declared with new, so callers holding the control as a plain DataGridView get only
            // the base flag.
            get
            {
                IDataGridViewEditingControl editingControl = this.EditingControl as IDataGridViewEditingControl;
                return base.IsCurrentCellDirty || (editingControl != null && editingControl.EditingControlValueChanged);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a red TruncationLine and places it at the left edge of the given column. It does
        /// this by summing the widths, less horizontal padding, of the columns met before that
        /// column in Columns order. Example: widths 100 and 80, each with 4 pixels of horizontal
        /// padding, and lineColumnIndex 2 give 96 + 76 = 172. If no column has that index, every
        /// column is summed.
        /// </summary>
        public void InitializeTruncationLine(int truncationThreshold, int lineColumnIndex)
        {
            this.TruncationLine = new TruncationLine(this, Brushes.Red, truncationThreshold);

            this.truncationLineColumnIndex = lineColumnIndex;
            this.TruncationLine.Font = this.RowTemplate.DefaultCellStyle.Font;

            int leftOffset = 0;

            foreach (DataGridViewColumn dataGridViewColumn in Columns)
            {
                if (dataGridViewColumn.Index == this.truncationLineColumnIndex)
                    break;

                leftOffset += dataGridViewColumn.Width - dataGridViewColumn.DefaultCellStyle.Padding.Horizontal;
            }

            this.TruncationLine.LeftOffset = leftOffset;
            this.TruncationLine.Draw();
        }

        /// <summary>
        /// Hooks the binder's TargetControl so later OnActiveControlChanged calls reach it.
        /// </summary>
        public void Initialize(IControlBinder controlBinder)
        {
            ActiveControlChanged += controlBinder.TargetControl;
        }

        /// <summary>
        /// Raises ActiveControlChanged with the given control; nothing happens when no handler is
        /// attached.
        /// </summary>
        public void OnActiveControlChanged(Control control)
        {
            if (this.ah != null)
            {
                this.ah((Control)control);
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Returns quietly when no recovery object is set; otherwise lets it apply stored column
        /// settings to this grid.
        /// </summary>
        internal void RecoverColumnProperties()
        {
            if (ColumnPropertiesRecovery == null)
            {
                return;
            }

            ColumnPropertiesRecovery.Recover(this);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Because EditMode is EditProgrammatically, editing starts here. A click on any non-header
        /// row begins an edit with the cell text selected, as long as AllowEdit is true.
        /// </summary>
        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            if (e.RowIndex != -1 && AllowEdit)
            {
                BeginEdit(true);
            }

            base.OnCellClick(e);
        }

        /// <summary>
        /// Header cells (row or column index -1) and cells of selected rows get the custom
        /// painting. Setting Handled stops the grid's default drawing of those cells, while base
        /// still raises CellPainting for outside handlers.
        /// </summary>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
            {
                PaintHeaderBackground(e);
                e.Handled = true;
            }
            else if (Rows[e.RowIndex].Selected)
            {
                PaintCellBackground(e);
                e.Handled = true;
            }

            base.OnCellPainting(e);
        }

        /// <summary>
        /// Moves the truncation line by the scroll distance so it stays over the same column.
        /// Example: scrolling from 0 to 30 adds 0 and subtracts 30, moving it 30 pixels left.
        /// </summary>
        protected override void OnScroll(ScrollEventArgs e)
        {
            if (this.TruncationLine != null && e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
            {
                this.TruncationLine.LeftOffset += e.OldValue;
                this.TruncationLine.LeftOffset -= e.NewValue;
            }

            base.OnScroll(e);
        }

        /// <summary>
        /// Header hover highlighting is decided from the cursor position at paint time. Entering a
        /// header cell therefore invalidates the whole column-header or row-header strip so it
        /// repaints.
        /// </summary>
        protected override void OnCellMouseEnter(DataGridViewCellEventArgs e)
        {
            if(e.RowIndex == -1)
            {
                Invalidate(new Rectangle(0, 0, Width, ColumnHeadersHeight));
            }
            else if(e.ColumnIndex == -1)
            {
                Invalidate(new Rectangle(0, 0, RowHeadersWidth, Height));
            }

            base.OnCellMouseEnter(e);
        }

        /// <summary>
        /// Repaints the header strip the cursor left, so its hover highlight is cleared.
        /// </summary>
        protected override void OnCellMouseLeave(DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                Invalidate(new Rectangle(0, 0, Width, ColumnHeadersHeight));
            }
            else if (e.ColumnIndex == -1)
            {
                Invalidate(new Rectangle(0, 0, RowHeadersWidth, Height));
            }

            base.OnCellMouseLeave(e);
        }

        /// <summary>
        /// While selection is locked, header clicks skip base handling entirely, including sorting
        /// and the ColumnHeaderMouseClick event.
        /// </summary>
        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            if (AllowSelectionChange)
            {
                base.OnColumnHeaderMouseClick(e);
            }
        }

        /// <summary>
        /// With selection allowed, remembers the newest selected row and forgets it when that row
        /// is deselected. With selection locked, any attempt to select a row selects the remembered
        /// row instead: with row 3 remembered, a request for row 7 passes (3, true) to the base.
        /// Deselection, or having no remembered row, passes the request through unchanged.
        /// </summary>
        protected override void SetSelectedRowCore(int rowIndex, bool selected)
        {
            if (AllowSelectionChange)
            {
                if (selected)
                {
                    selectedRowIndex = rowIndex;
                }
                else if (rowIndex == selectedRowIndex)
                {
                    selectedRowIndex = -1;
                }

                base.SetSelectedRowCore(rowIndex, selected);
            }
            else
            {
                int correctedIndex = (selected && selectedRowIndex >= 0) ? selectedRowIndex : rowIndex;
                base.SetSelectedRowCore(correctedIndex, selected);
            }
        }

        /// <summary>
        /// Same rules as SetSelectedRowCore, applied to columns.
        /// </summary>
        protected override void SetSelectedColumnCore(int columnIndex, bool selected)
        {
            if (AllowSelectionChange)
            {
                if (selected)
                {
                    selectedColumnIndex = columnIndex;
                }
                else if (columnIndex == selectedColumnIndex)
                {
                    selectedColumnIndex = -1;
                }

                base.SetSelectedColumnCore(columnIndex, selected);
            }
            else
            {
                int correctedIndex = (selected && selectedColumnIndex >= 0) ? selectedColumnIndex : columnIndex;
                base.SetSelectedColumnCore(correctedIndex, selected);
            }
        }

        /// <summary>
        /// Same rules for single cells. A locked request is redirected only when both a row and a
        /// column are remembered, and then both indexes are replaced together. Selecting a cell
        /// also overwrites the row and column that the row and column overrides rely on.
        /// </summary>
        protected override void SetSelectedCellCore(int rowIndex, int columnIndex, bool selected)
        {
            if (AllowSelectionChange)
            {
                if (selected)
                {
                    selectedRowIndex = rowIndex;
                    selectedColumnIndex = columnIndex;
                }
                else if (rowIndex == selectedRowIndex && columnIndex == selectedColumnIndex)
                {
                    selectedRowIndex = -1;
                    selectedColumnIndex = -1;
                }

                base.SetSelectedCellCore(rowIndex, columnIndex, selected);
            }
            else
            {
                int correctedRowIndex = (selected && selectedRowIndex >= 0 && selectedColumnIndex >= 0) ? selectedRowIndex : rowIndex;
                int correctedColumnIndex = (selected && selectedRowIndex >= 0 && selectedColumnIndex >= 0) ? selectedColumnIndex : columnIndex;
                base.SetSelectedCellCore(correctedRowIndex, correctedColumnIndex, selected);
            }
        }

        /// <summary>
        /// Marking Ctrl combinations as input keys keeps them from being handled as dialog or
        /// navigation keys, so they reach OnKeyDown.
        /// </summary>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            if (e.Control)
            {
                //handle control key detection
                e.IsInputKey = true;
            }

            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Runs the grid's Ctrl shortcuts before base handling sees the key.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            HandleKeyDownEvent(e);

            base.OnKeyDown(e);
        }


        /// <summary>
        /// The truncation line is drawn after the base paint so it lies on top of the cells.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            DrawTruncationLine();
        }

        /// <summary>
        /// Column settings are restored only once the control exists, and only when the recovery
        /// object asks for automatic recovery.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            if (ColumnPropertiesRecovery == null || !ColumnPropertiesRecovery.AutomaticRecovery)
            {
                return;
            }
          
            RecoverColumnProperties();
        }

        /// <summary>
        /// Column settings are stored before base disposal, while the columns are still in place;
        /// this runs on every Dispose call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            SaveColumnProperties();
            base.Dispose(disposing);
        }

        #endregion 

        #region Private Methods

        /// <summary>
        /// Fills the selected cell with a light vertical gradient, then draws only its bottom and
        /// right grid lines. They sit at Bottom - 1 and Right - 1 because those are the last pixels
        /// inside the bounds.
        /// </summary>
        private void PaintCellBackground(DataGridViewCellPaintingEventArgs e)
        {
            Color gradientColor1 = Color.FromArgb(227, 239, 255);
            Color gradientColor2 = Color.FromArgb(203, 225, 252);

            LinearGradientBrush backgroundBrush = new LinearGradientBrush(e.CellBounds, gradientColor1,
                                                                          gradientColor2,
                                                                          LinearGradientMode.Vertical);

            e.Graphics.FillRectangle(backgroundBrush, e.CellBounds);

            SolidBrush gridBrush = new SolidBrush(GridColor);
            Pen gridLinePen = new Pen(gridBrush);

            // Draw the right and bottom cell lines.
            Point startPoint = new Point(e.CellBounds.Left, e.CellBounds.Bottom - 1);
            Point endPoint = new Point(e.CellBounds.Right - 1, e.CellBounds.Bottom - 1);
            e.Graphics.DrawLine(gridLinePen, startPoint, endPoint);

            startPoint = new Point(e.CellBounds.Right - 1, e.CellBounds.Top);
            endPoint = new Point(e.CellBounds.Right - 1, e.CellBounds.Bottom);
            e.Graphics.DrawLine(gridLinePen, startPoint, endPoint);
            gridLinePen.Dispose();
            gridBrush.Dispose();
            backgroundBrush.Dispose();
            // Black text stays readable on the light gradient; PaintContent then draws the cell
            // content over the filled background without repainting it.
            e.CellStyle.SelectionForeColor = Color.Black;
            e.PaintContent(e.CellBounds);
        }

        /// <summary>
        /// The top band takes 55% of the height, rounded. Example: a 22-pixel header gives 12.1,
        /// rounded to 12, leaving 10 for the bottom band.
        /// </summary>
        private void PaintHeaderBackground(DataGridViewCellPaintingEventArgs e)
        {
            // Calculate the height of the top band of the header.
            int darkHeightPercent = Convert.ToInt32(e.CellBounds.Height * 0.55);

            // Store the remaining height in the remainder variable.
            int remainder = e.CellBounds.Height - darkHeightPercent;

            // Create a rectangle for the top and bottom areas of the header.
            Rectangle rectTop = new Rectangle(e.CellBounds.X,
                                              e.CellBounds.Y,
                                              e.CellBounds.Width,
                                              darkHeightPercent + 1);
            Rectangle rectBottom = new Rectangle(e.CellBounds.X,
                                                 e.CellBounds.Y + darkHeightPercent,
                                                 e.CellBounds.Width,
                                                 remainder);

            // Create the gradient brushes.
            var brushTop = new LinearGradientBrush(rectTop, Color.FromArgb(227, 239, 255),
                                                  Color.FromArgb(203, 225, 252),
                                                  LinearGradientMode.Vertical);

            var brushBottom = new LinearGradientBrush(rectBottom, Color.FromArgb(197, 220, 250),
                                                  Color.FromArgb(135, 173, 228),
                                                  LinearGradientMode.Vertical);

            // Draw the header background and text.
            e.Graphics.FillRectangle(brushBottom, rectBottom);
            // Filled after the bottom band, so the extra pixel of rectTop overlaps the seam
            // between the two gradients.
            e.Graphics.FillRectangle(brushTop, rectTop);
            brushBottom.Dispose();
            brushTop.Dispose();

            // The cursor position is read in client coordinates at paint time. A header under the
            // cursor, or the row header of a selected row, gets a diagonal highlight and a 2-pixel
            // orange line along its bottom.
            Point mouseCursorPosition = PointToClient(Cursor.Position);

            if (e.CellBounds.Contains(mouseCursorPosition) ||
                (e.RowIndex > -1 && Rows[e.RowIndex].Selected))
            {
                var mouseOverBrush = new LinearGradientBrush(e.CellBounds,
                                                  Color.FromArgb(253, 255, 255),
                                                  Color.FromArgb(185, 218, 251),
                                                  LinearGradientMode.ForwardDiagonal);

                e.Graphics.FillRectangle(mouseOverBrush, e.CellBounds);
                mouseOverBrush.Dispose();

                var sortPen = new Pen(Color.Orange, 2);
                e.Graphics.DrawLine(sortPen, e.CellBounds.Left, e.CellBounds.Bottom - 2, e.CellBounds.Right - 1, e.CellBounds.Bottom - 2);
                sortPen.Dispose();
            }

            // Header grid lines use a darker colour than the cell grid lines, again drawn only on
            // the bottom and right edges.
            var gridLinePen = new Pen(Color.FromArgb(59, 97, 156));
            e.Graphics.DrawLine(gridLinePen, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1);
            e.Graphics.DrawLine(gridLinePen, e.CellBounds.Right - 1, e.CellBounds.Top, e.CellBounds.Right - 1, e.CellBounds.Bottom);
            gridLinePen.Dispose();
            e.PaintContent(e.CellBounds);
        }

        private void DrawTruncationLine()
        {
            if (TruncationLine == null)
            {
                return;
            }

            TruncationLine.Draw();
        }

        /// <summary>
        /// Stores the grid column display details.
        /// </summary>
        private void SaveColumnProperties()
        {
            if (ColumnPropertiesRecovery == null)
            {
                return;
            }

            ColumnPropertiesRecovery.Store(this);
        }

        private void AddContextMenuStripToGrid()
        {
            this.ContextMenuStrip = this.contextMenuStrip;
        }

        /// <summary>
        /// Builds the menu with Copy and Select All. The same menu is also handed to each editing
        /// control in OnEditingControlShowing.
        /// </summary>
        private void InitializeContextMenuStrip()
        {
            this.contextMenuStrip = new ContextMenuStrip();
            InitializeCopyMenuItem();
            InitializeSelectAllMenuItem();
            contextMenuStrip.Opening += ContextMenuStripOpened;
        }

        private void InitializeCopyMenuItem()
        {
            copyMenuItem = new ToolStripMenuItem("Copy");
            copyMenuItem.Click += CopyMenuItemClicked;
            contextMenuStrip.Items.Add(copyMenuItem);
        }

        private void InitializeSelectAllMenuItem()
        {
            selectAllMenuItem = new ToolStripMenuItem("Select All");
            selectAllMenuItem.Click += SelectAllMenuItemClicked;
            contextMenuStrip.Items.Add(selectAllMenuItem);
        }

        /// <summary>
        /// Ctrl+C and Ctrl+Insert copy, Ctrl+A selects all, and Ctrl+B is consumed with no action.
        /// Any other key, or any key without Ctrl, returns before the key press is suppressed.
        /// </summary>
        private void HandleKeyDownEvent(KeyEventArgs keyEventArgs)
        {
            if (keyEventArgs.Control == false)
            {
                return;
            }

            switch (keyEventArgs.KeyCode)
            {
                case Keys.C:
                    Copy();
                    break;

                case Keys.Insert:
                    Copy();
                    break;

                case Keys.A:
                    SelectAll();
                    break;

                case Keys.B:
                    break;

                default:
                    return;
            }

            // Suppress the Windows beep of the keys handled above
            keyEventArgs.SuppressKeyPress = true;
        }

        /// <summary>
        /// The value captured when editing began goes on the clipboard first. Copy then replaces it
        /// with the selected cells whenever GetClipboardContent returns something, so the captured
        /// text survives only when nothing is selected. The Tag is cleared afterward, so a later
        /// Copy without a new edit copies only the selection.
        /// </summary>
        private void CopyMenuItemClicked(object sender, EventArgs e)
        {
            if (contextMenuStrip.Tag != null)
            {
                Clipboard.SetDataObject(contextMenuStrip.Tag.ToString());
            }
            
            Copy();

            contextMenuStrip.Tag = null;
        }

        /// <summary>
        /// Select All is offered only when the grid allows multiple selection.
        /// </summary>
        private void ContextMenuStripOpened(object sender, EventArgs e)
        {
            selectAllMenuItem.Enabled = MultiSelect;
        }

        private void SelectAllMenuItemClicked(object sender, EventArgs e)
        {
            SelectAll();
        }

        /// <summary>
        /// GetClipboardContent returns null when there is nothing to copy, and the clipboard is
        /// then left unchanged.
        /// </summary>
        private void Copy()
        {
            DataObject clipboardContent = GetClipboardContent();
            if (clipboardContent != null)
            {
                System.Windows.Forms.Clipboard.SetDataObject(clipboardContent);
            }
        }

        /// <summary>
        /// Gives the editing control the grid's menu, so right-clicking inside an edited cell shows
        /// Copy and Select All instead of the control's own menu.
        /// </summary>
        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.ContextMenuStrip = this.contextMenuStrip;
            base.OnEditingControlShowing(e);
        }

        /// <summary>
        /// Stores the cell's formatted value in the menu Tag for CopyMenuItemClicked, then switches
        /// to cell selection for the length of the edit. The old mode must be saved before the
        /// switch so OnCellEndEdit can restore it.
        /// </summary>
        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            contextMenuStrip.Tag = this.CurrentCell.EditedFormattedValue;
            previousSelectionMode = this.SelectionMode;
            this.SelectionMode = DataGridViewSelectionMode.CellSelect;

            base.OnCellBeginEdit(e);
        }

        protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
        {
            this.SelectionMode = previousSelectionMode;
            base.OnCellEndEdit(e);
        }

        #endregion
    }
}
