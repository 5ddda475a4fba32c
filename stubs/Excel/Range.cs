// Stand-in for Microsoft Excel's COM interop assembly (Microsoft.Office.Interop.Excel): Excel's
// Range, Font and Interior objects over the cells of an NPOI sheet. Formats (number format, bold,
// fill colour, alignment, borders) are stored as cell styles; formatting whole rows or columns sets
// the row or column style, which new cells there take. See Application.cs.
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// A block of cells of one worksheet, rows and columns numbered from 1. Like Excel's, it keeps
    /// to its cells when rows above or inside it are deleted.
    /// </summary>
    public class Range
    {
        private readonly Worksheet sheet;

        // What Count and the indexer walk: 'c' cells, 'r' rows, 'k' columns.
        private readonly char kind;

        private int row1, column1, row2, column2;

        // How many of the sheet's row deletions this range has followed.
        private int deletions;

        internal Range(Worksheet sheet, int row1, int column1, int row2, int column2, char kind)
        {
            if (row1 < 1 || column1 < 1 || row2 > sheet.MaxRow || column2 > sheet.MaxColumn)
            {
                throw new COMException("Exception from HRESULT: 0x800A03EC", unchecked((int)0x800A03EC));
            }
            this.sheet = sheet;
            this.row1 = row1;
            this.column1 = column1;
            this.row2 = row2;
            this.column2 = column2;
            this.kind = kind;
            deletions = sheet.Deletions.Count;
        }

        /// <summary>
        /// The values: for one cell null (empty), double (number or date serial), string, bool or
        /// int (error code); for more cells an object[,] numbered from 1. Setting a 2-D array
        /// (numbered from any base) fills the block from its top left; setting anything else fills
        /// every cell, null or "" emptying them. Text is taken as if typed into the cell.
        /// </summary>
        public object Value2
        {
            get
            {
                Follow();
                if (row1 == row2 && column1 == column2)
                {
                    return Read(sheet.Cell(row1, column1, false));
                }
                object[,] values = (object[,])Array.CreateInstance(typeof(object), new[] { row2 - row1 + 1, column2 - column1 + 1 }, new[] { 1, 1 });
                ForEachCell(false, cell => values[cell.RowIndex + 2 - row1, cell.ColumnIndex + 2 - column1] = Read(cell));
                return values;
            }
            set
            {
                Follow();
                Array array = value as Array;
                if (array != null && array.Rank == 2)
                {
                    for (int i = 0; i < Math.Min(row2 - row1 + 1, array.GetLength(0)); i++)
                    {
                        for (int j = 0; j < Math.Min(column2 - column1 + 1, array.GetLength(1)); j++)
                        {
                            Write(sheet.Cell(row1 + i, column1 + j, true), array.GetValue(array.GetLowerBound(0) + i, array.GetLowerBound(1) + j));
                        }
                    }
                }
                else
                {
                    ForEachCell(value != null && !"".Equals(value), cell => Write(cell, value));
                }
            }
        }

        /// <summary>
        /// Sets the values, as Value2 does.
        /// </summary>
        public object Value
        {
            set
            {
                Value2 = value;
            }
        }

        /// <summary>
        /// Rows[row], Columns[column] or Cells[row, column] of this range, counted from its top
        /// left; setting it sets that cell's value.
        /// </summary>
        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get
            {
                return At(RowIndex, ColumnIndex);
            }
            set
            {
                At(RowIndex, ColumnIndex).Value2 = value;
            }
        }

        /// <summary>
        /// The same cells, counted and indexed by row.
        /// </summary>
        public Range Rows
        {
            get
            {
                Follow();
                return new Range(sheet, row1, column1, row2, column2, 'r');
            }
        }

        /// <summary>
        /// The same cells, counted and indexed by column.
        /// </summary>
        public Range Columns
        {
            get
            {
                Follow();
                return new Range(sheet, row1, column1, row2, column2, 'k');
            }
        }

        /// <summary>
        /// The same cells, counted and indexed by cell.
        /// </summary>
        public Range Cells
        {
            get
            {
                Follow();
                return new Range(sheet, row1, column1, row2, column2, 'c');
            }
        }

        /// <summary>
        /// The number of rows, or of columns, as the range was reached (Rows or Columns).
        /// </summary>
        public int Count
        {
            get
            {
                Follow();
                return kind == 'r' ? row2 - row1 + 1 : column2 - column1 + 1;
            }
        }

        /// <summary>
        /// The whole rows of the range.
        /// </summary>
        public Range EntireRow
        {
            get
            {
                Follow();
                return new Range(sheet, row1, 1, row2, sheet.MaxColumn, 'c');
            }
        }

        /// <summary>
        /// The whole columns of the range.
        /// </summary>
        public Range EntireColumn
        {
            get
            {
                Follow();
                return new Range(sheet, 1, column1, sheet.MaxRow, column2, 'c');
            }
        }

        /// <summary>
        /// Sets the width of the range's columns in characters; 0 hides them.
        /// </summary>
        public object ColumnWidth
        {
            set
            {
                Follow();
                double width = Convert.ToDouble(value);
                for (int c = column1 - 1; c < column2; c++)
                {
                    sheet.Sheet.SetColumnHidden(c, width == 0);
                    if (width > 0)
                    {
                        sheet.Sheet.SetColumnWidth(c, (int)(width * 256));
                    }
                }
            }
        }

        /// <summary>
        /// Sets the number format code; "@" keeps text written later as text.
        /// </summary>
        public object NumberFormat
        {
            set
            {
                string format = (string)value;
                Restyle("format " + format, style => style.DataFormat = Book.CreateDataFormat().GetFormat(format));
            }
        }

        /// <summary>
        /// The font of the cells.
        /// </summary>
        public Font Font
        {
            get
            {
                return new Font(this);
            }
        }

        /// <summary>
        /// The fill of the cells.
        /// </summary>
        public Interior Interior
        {
            get
            {
                return new Interior(this);
            }
        }

        /// <summary>
        /// Sets the horizontal alignment (the program sets xlHAlignLeft).
        /// </summary>
        public object HorizontalAlignment
        {
            set
            {
                bool left = Convert.ToInt32(value) == (int)XlHAlign.xlHAlignLeft;
                Restyle("align " + left, style => style.Alignment = left ? NPOI.SS.UserModel.HorizontalAlignment.Left : NPOI.SS.UserModel.HorizontalAlignment.General);
            }
        }

        /// <summary>
        /// Sets the vertical alignment (the program sets xlVAlignCenter).
        /// </summary>
        public object VerticalAlignment
        {
            set
            {
                bool center = Convert.ToInt32(value) == (int)XlVAlign.xlVAlignCenter;
                Restyle("valign " + center, style => style.VerticalAlignment = center ? NPOI.SS.UserModel.VerticalAlignment.Center : NPOI.SS.UserModel.VerticalAlignment.Bottom);
            }
        }

        /// <summary>
        /// Height in points of the range's rows.
        /// </summary>
        public object Height
        {
            get
            {
                Follow();
                return sheet.RowsHeight(row1, row2);
            }
        }

        /// <summary>
        /// Width in points of the range's columns.
        /// </summary>
        public object Width
        {
            get
            {
                Follow();
                return sheet.ColumnsWidth(column1, column2);
            }
        }

        /// <summary>
        /// Distance in points from the sheet's left edge.
        /// </summary>
        public object Left
        {
            get
            {
                Follow();
                return sheet.ColumnsWidth(1, column1 - 1);
            }
        }

        /// <summary>
        /// Distance in points from the sheet's top edge.
        /// </summary>
        public object Top
        {
            get
            {
                Follow();
                return sheet.RowsHeight(1, row1 - 1);
            }
        }

        /// <summary>
        /// Draws a continuous line of the given weight (medium or thick) round the block's outline,
        /// in the automatic colour (black).
        /// </summary>
        public void BorderAround(object LineStyle, XlBorderWeight Weight, XlColorIndex ColorIndex, object Color)
        {
            Follow();
            BorderStyle line = Weight == XlBorderWeight.xlThick ? BorderStyle.Thick : BorderStyle.Medium;
            for (int c = column1; c <= column2; c++)
            {
                Restyle(sheet.Cell(row1, c, true), "top " + line, style => style.BorderTop = line);
                Restyle(sheet.Cell(row2, c, true), "bottom " + line, style => style.BorderBottom = line);
            }
            for (int r = row1; r <= row2; r++)
            {
                Restyle(sheet.Cell(r, column1, true), "left " + line, style => style.BorderLeft = line);
                Restyle(sheet.Cell(r, column2, true), "right " + line, style => style.BorderRight = line);
            }
        }

        /// <summary>
        /// The block moved by RowOffset rows and ColumnOffset columns (0 when omitted).
        /// </summary>
        public Range get_Offset(object RowOffset, [Optional] object ColumnOffset)
        {
            Follow();
            int rows = Convert.ToInt32(RowOffset), columns = ColumnOffset is Missing ? 0 : Convert.ToInt32(ColumnOffset);
            return new Range(sheet, row1 + rows, column1 + columns, row2 + rows, column2 + columns, kind);
        }

        /// <summary>
        /// The block of RowSize rows and ColumnSize columns at the same top left.
        /// </summary>
        public Range get_Resize(object RowSize, object ColumnSize)
        {
            Follow();
            return new Range(sheet, row1, column1, row1 + Convert.ToInt32(RowSize) - 1, column1 + Convert.ToInt32(ColumnSize) - 1, kind);
        }

        /// <summary>
        /// Copies values, formats and merged areas to the block at Destination's top left; whole
        /// rows also take their row height and style. Source cells that are empty empty the target.
        /// </summary>
        public void Copy(object Destination)
        {
            Follow();
            Range target = (Range)Destination;
            int[] to = target.Box();
            int rows = to[0] - row1, columns = to[1] - column1;
            bool entireRows = column1 == 1 && column2 == sheet.MaxColumn;
            ISheet from = sheet.Sheet, into = target.sheet.Sheet;
            for (int n = 0; n <= row2 - row1; n++)
            {
                // Walks away from the target so that an overlapping copy reads each row before
                // writing over it.
                int r = rows > 0 ? row2 - n : row1 + n;
                IRow source = from.GetRow(r - 1);
                IRow copy = into.GetRow(r - 1 + rows) ?? into.CreateRow(r - 1 + rows);
                int last = entireRows ? Math.Max(copy.LastCellNum, source == null ? 0 : (int)source.LastCellNum) : column2;
                for (int c = column1; c <= last; c++)
                {
                    ICell cell = source == null ? null : source.GetCell(c - 1), old = copy.GetCell(c - 1 + columns);
                    if (cell == null)
                    {
                        if (old != null)
                        {
                            copy.RemoveCell(old);
                        }
                        continue;
                    }
                    CopyCell(cell, old ?? copy.CreateCell(c - 1 + columns));
                }
                if (entireRows && source != null)
                {
                    copy.Height = source.Height;
                    if (source.IsFormatted)
                    {
                        copy.RowStyle = source.RowStyle;
                    }
                }
            }
            for (int i = from.NumMergedRegions - 1; i >= 0; i--)
            {
                CellRangeAddress area = from.GetMergedRegion(i);
                if (area.FirstRow >= row1 - 1 && area.LastRow < row2 && area.FirstColumn >= column1 - 1 && area.LastColumn < column2)
                {
                    into.AddMergedRegion(new CellRangeAddress(area.FirstRow + rows, area.LastRow + rows, area.FirstColumn + columns, area.LastColumn + columns));
                }
            }
        }

        /// <summary>
        /// Deletes the range's rows and moves the rows below up (the program calls it on EntireRow
        /// ranges only).
        /// </summary>
        public void Delete(object Shift)
        {
            Follow();
            sheet.DeleteRows(row1, row2);
            deletions = sheet.Deletions.Count;
        }

        /// <summary>
        /// Empties the cells and keeps their formats.
        /// </summary>
        public void ClearContents()
        {
            Follow();
            ForEachCell(false, cell => cell.SetCellType(CellType.Blank));
        }

        /// <summary>
        /// Sets each column of the range as wide as the longest text it shows within the range's
        /// rows (estimated from the number of characters); columns with no text keep their width.
        /// </summary>
        public void AutoFit()
        {
            Follow();
            int[] widest = new int[column2 - column1 + 1];
            ForEachCell(false, cell =>
            {
                foreach (string line in sheet.Parent.Text(cell).Split('\n'))
                {
                    int i = cell.ColumnIndex + 1 - column1;
                    widest[i] = Math.Max(widest[i], line.Length);
                }
            });
            for (int i = 0; i < widest.Length; i++)
            {
                if (widest[i] > 0)
                {
                    sheet.Sheet.SetColumnWidth(column1 - 1 + i, Math.Min(255, widest[i] + 2) * 256);
                }
            }
        }

        /// <summary>
        /// The NPOI workbook the cells belong to.
        /// </summary>
        internal IWorkbook Book
        {
            get
            {
                return sheet.Parent.Book;
            }
        }

        /// <summary>
        /// {first row, first column, last row, last column}, after following row deletions.
        /// </summary>
        internal int[] Box()
        {
            Follow();
            return new[] { row1, column1, row2, column2 };
        }

        /// <summary>
        /// Gives each cell a style like its own with one change. Whole columns and whole rows set
        /// the column or row style and restyle only the cells that exist; a block restyles every
        /// cell, making the empty ones.
        /// </summary>
        internal void Restyle(string change, Action<ICellStyle> apply)
        {
            Follow();
            Workbook book = sheet.Parent;
            bool entireRows = column1 == 1 && column2 == sheet.MaxColumn, entireColumns = row1 == 1 && row2 == sheet.MaxRow;
            if (entireColumns && !entireRows)
            {
                for (int c = column1 - 1; c < column2; c++)
                {
                    sheet.Sheet.SetDefaultColumnStyle(c, book.Restyle(sheet.ColumnStyle(c), change, apply));
                }
            }
            if (entireRows && !entireColumns)
            {
                for (int r = row1 - 1; r < row2; r++)
                {
                    IRow row = sheet.Sheet.GetRow(r) ?? sheet.Sheet.CreateRow(r);
                    row.RowStyle = book.Restyle(row.IsFormatted ? row.RowStyle : null, change, apply);
                }
            }
            ForEachCell(!entireRows && !entireColumns, cell => Restyle(cell, change, apply));
        }

        private void Restyle(ICell cell, string change, Action<ICellStyle> apply)
        {
            cell.CellStyle = sheet.Parent.Restyle(cell.CellStyle, change, apply);
        }

        /// <summary>
        /// Replays the row deletions made since this range last looked: rows deleted above move it
        /// up, rows deleted inside shrink it. Whole columns stay whole.
        /// </summary>
        private void Follow()
        {
            for (; deletions < sheet.Deletions.Count; deletions++)
            {
                int first = sheet.Deletions[deletions][0], count = sheet.Deletions[deletions][1], last = first + count - 1;
                if ((row1 == 1 && row2 == sheet.MaxRow) || row2 < first)
                {
                    continue;
                }
                if (row1 > last)
                {
                    row1 -= count;
                    row2 -= count;
                    continue;
                }
                row1 = Math.Min(row1, first);
                row2 = row2 > last ? row2 - count : first - 1;
                if (row2 < row1)
                {
                    throw new COMException("Object required: the range's cells were deleted.", unchecked((int)0x800A01A8));
                }
            }
        }

        private Range At(object rowIndex, object columnIndex)
        {
            Follow();
            int index = Convert.ToInt32(rowIndex);
            if (kind == 'r')
            {
                return new Range(sheet, row1 + index - 1, column1, row1 + index - 1, column2, 'c');
            }
            if (kind == 'k')
            {
                return new Range(sheet, row1, column1 + index - 1, row2, column1 + index - 1, 'c');
            }
            int column = column1 + Convert.ToInt32(columnIndex) - 1;
            return new Range(sheet, row1 + index - 1, column, row1 + index - 1, column, 'c');
        }

        /// <summary>
        /// Runs action on each cell of the block, making the missing ones when create is set;
        /// otherwise on the cells that exist.
        /// </summary>
        private void ForEachCell(bool create, Action<ICell> action)
        {
            int lastRow = create ? row2 : Math.Min(row2, sheet.Sheet.LastRowNum + 1);
            for (int r = row1; r <= lastRow; r++)
            {
                IRow row = sheet.Sheet.GetRow(r - 1);
                int lastColumn = create ? column2 : row == null ? 0 : Math.Min(column2, (int)row.LastCellNum);
                for (int c = column1; c <= lastColumn; c++)
                {
                    ICell cell = sheet.Cell(r, c, create);
                    if (cell != null)
                    {
                        action(cell);
                    }
                }
            }
        }

        private static object Read(ICell cell)
        {
            if (cell == null)
            {
                return null;
            }
            switch (cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType)
            {
                case CellType.Numeric:
                    return cell.NumericCellValue;
                case CellType.String:
                    return cell.StringCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue;
                case CellType.Error:
                    // As the interop hands over an error value: the CVErr number (2000 + code) in
                    // an HRESULT.
                    return unchecked((int)0x800A07D0) + cell.ErrorCellValue;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Stores a value as Excel stores it. Text goes in as if typed, unless the cell's number
        /// format is "@": a leading '=' makes a formula (#NAME? where NPOI cannot read it), a number in the current culture (no group
        /// separators) a number, TRUE or FALSE (any case) a boolean, a date in the culture's short
        /// date pattern a date serial with that date format; anything else stays text.
        /// </summary>
        private void Write(ICell cell, object value)
        {
            TypeCode type = Convert.GetTypeCode(value);
            if (value == null || "".Equals(value))
            {
                cell.SetCellType(CellType.Blank);
            }
            else if (type == TypeCode.Boolean)
            {
                cell.SetCellValue((bool)value);
            }
            else if (type >= TypeCode.SByte && type <= TypeCode.Decimal)
            {
                cell.SetCellValue(Convert.ToDouble(value));
            }
            else
            {
                WriteText(cell, value.ToString());
            }
        }

        private void WriteText(ICell cell, string text)
        {
            double number;
            DateTime date;
            string dates = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            if (cell.CellStyle.GetDataFormatString() == "@")
            {
                cell.SetCellValue(text);
            }
            else if (text.Length > 1 && text[0] == '=')
            {
                try
                {
                    cell.SetCellFormula(text.Substring(1));
                }
                catch (NPOI.SS.Formula.FormulaParseException)
                {
                    // NPOI rejects formulas that name nothing it knows; Excel keeps them and shows #NAME?.
                    cell.SetCellErrorValue(FormulaError.NAME.Code);
                }
            }
            else if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number) && !double.IsInfinity(number) && !double.IsNaN(number))
            {
                cell.SetCellValue(number);
            }
            else if (text.Equals("TRUE", StringComparison.OrdinalIgnoreCase) || text.Equals("FALSE", StringComparison.OrdinalIgnoreCase))
            {
                cell.SetCellValue(text.Length == 4);
            }
            else if (DateTime.TryParseExact(text, dates, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out date))
            {
                cell.SetCellValue(date.ToOADate());
                if (cell.CellStyle.DataFormat == 0)
                {
                    string format = dates.Replace('M', 'm');
                    Restyle(cell, "format " + format, style => style.DataFormat = Book.CreateDataFormat().GetFormat(format));
                }
            }
            else
            {
                cell.SetCellValue(text);
            }
        }

        private static void CopyCell(ICell cell, ICell copy)
        {
            copy.CellStyle = cell.CellStyle;
            switch (cell.CellType)
            {
                case CellType.Numeric:
                    copy.SetCellValue(cell.NumericCellValue);
                    break;
                case CellType.String:
                    copy.SetCellValue(cell.StringCellValue);
                    break;
                case CellType.Boolean:
                    copy.SetCellValue(cell.BooleanCellValue);
                    break;
                case CellType.Error:
                    copy.SetCellErrorValue(cell.ErrorCellValue);
                    break;
                case CellType.Formula:
                    copy.SetCellFormula(cell.CellFormula);
                    break;
                default:
                    copy.SetCellType(CellType.Blank);
                    break;
            }
        }
    }

    /// <summary>
    /// The font of a range's cells.
    /// </summary>
    public class Font
    {
        private readonly Range range;

        internal Font(Range range)
        {
            this.range = range;
        }

        /// <summary>
        /// Sets bold on or off, keeping the rest of each cell's font.
        /// </summary>
        public object Bold
        {
            set
            {
                bool bold = Convert.ToBoolean(value);
                range.Restyle("bold " + bold, style =>
                {
                    IWorkbook book = range.Book;
                    IFont old = style.GetFont(book), font = book.CreateFont();
                    font.FontName = old.FontName;
                    font.FontHeight = old.FontHeight;
                    font.Color = old.Color;
                    font.IsItalic = old.IsItalic;
                    font.Underline = old.Underline;
                    font.Boldweight = (short)(bold ? FontBoldWeight.Bold : FontBoldWeight.Normal);
                    style.SetFont(font);
                });
            }
        }
    }

    /// <summary>
    /// The fill of a range's cells.
    /// </summary>
    public class Interior
    {
        private readonly Range range;

        internal Interior(Range range)
        {
            this.range = range;
        }

        /// <summary>
        /// Sets a solid fill from a colour number 0xBBGGRR (as ColorTranslator.ToWin32 gives;
        /// higher bits are ignored). .xls files take the nearest colour of their palette.
        /// </summary>
        public object Color
        {
            set
            {
                int bgr = Convert.ToInt32(value) & 0xFFFFFF;
                byte red = (byte)bgr, green = (byte)(bgr >> 8), blue = (byte)(bgr >> 16);
                range.Restyle("fill " + bgr, style =>
                {
                    HSSFWorkbook xls = range.Book as HSSFWorkbook;
                    if (xls != null)
                    {
                        style.FillForegroundColor = xls.GetCustomPalette().FindSimilarColor(red, green, blue).Indexed;
                    }
                    else
                    {
                        ((XSSFCellStyle)style).SetFillForegroundColor(new XSSFColor(new[] { red, green, blue }));
                    }
                    style.FillPattern = FillPattern.SolidForeground;
                });
            }
        }
    }
}
