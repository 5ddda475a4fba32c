// Stand-in for Microsoft Excel's COM interop assembly (Microsoft.Office.Interop.Excel): Excel's
// Worksheet, _Worksheet, Pictures, Picture, HPageBreaks and VPageBreaks over an NPOI sheet. See
// Application.cs.
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// The worksheet members the program reaches through the _Worksheet interface.
    /// </summary>
    public interface _Worksheet
    {
        /// <summary>
        /// All cells, indexed [row, column].
        /// </summary>
        Range Cells { get; }

        /// <summary>
        /// All columns, indexed [column, Missing].
        /// </summary>
        Range Columns { get; }

        /// <summary>
        /// The cells an address, a defined name or a pair of corners denotes.
        /// </summary>
        Range get_Range(object Cell1, [Optional] object Cell2);
    }

    /// <summary>
    /// One worksheet.
    /// </summary>
    public class Worksheet : _Worksheet
    {
        internal readonly Workbook Parent;
        internal readonly ISheet Sheet;
        internal readonly int MaxRow;
        internal readonly int MaxColumn;

        /// <summary>
        /// Rows deleted so far, as {first row, count}, in order; ranges replay them to follow
        /// their cells.
        /// </summary>
        internal readonly List<int[]> Deletions = new List<int[]>();

        /// <summary>
        /// Pictures inserted and not yet written to the sheet's drawing (that happens on saving).
        /// </summary>
        internal readonly List<Picture> NewPictures = new List<Picture>();

        private static readonly Regex Address = new Regex(@"^\$?([A-Za-z]{0,3})\$?([0-9]*)$");

        internal Worksheet(Workbook parent, ISheet sheet)
        {
            Parent = parent;
            Sheet = sheet;
            bool xls = parent.Book is HSSFWorkbook;
            MaxRow = xls ? 65536 : 1048576;
            MaxColumn = xls ? 256 : 16384;
        }

        /// <summary>
        /// All cells, indexed [row, column].
        /// </summary>
        public Range Cells
        {
            get
            {
                return new Range(this, 1, 1, MaxRow, MaxColumn, 'c');
            }
        }

        /// <summary>
        /// All rows, indexed [row, Missing].
        /// </summary>
        public Range Rows
        {
            get
            {
                return new Range(this, 1, 1, MaxRow, MaxColumn, 'r');
            }
        }

        /// <summary>
        /// All columns, indexed [column, Missing].
        /// </summary>
        public Range Columns
        {
            get
            {
                return new Range(this, 1, 1, MaxRow, MaxColumn, 'k');
            }
        }

        /// <summary>
        /// A1 to the last row and column that hold a cell.
        /// </summary>
        public Range UsedRange
        {
            get
            {
                int rows = 1, columns = 1;
                for (int r = Sheet.FirstRowNum; r <= Sheet.LastRowNum; r++)
                {
                    IRow row = Sheet.GetRow(r);
                    if (row != null && row.LastCellNum > 0)
                    {
                        rows = r + 1;
                        columns = Math.Max(columns, row.LastCellNum);
                    }
                }
                return new Range(this, 1, 1, rows, columns, 'c');
            }
        }

        /// <summary>
        /// Manual page breaks above rows.
        /// </summary>
        public HPageBreaks HPageBreaks
        {
            get
            {
                return new HPageBreaks(this);
            }
        }

        /// <summary>
        /// Manual page breaks left of columns.
        /// </summary>
        public VPageBreaks VPageBreaks
        {
            get
            {
                return new VPageBreaks(this);
            }
        }

        /// <summary>
        /// The cells an A1 address ("B2", "A1:L1", "A:A", "S:V"), a defined name (any case) or a
        /// Range denotes; with Cell2, the block spanning both. Throws as Excel does when neither fits.
        /// </summary>
        public Range get_Range(object Cell1, [Optional] object Cell2)
        {
            int[] a = Area(Cell1), b = Cell2 == null || Cell2 is Missing ? a : Area(Cell2);
            return new Range(this, Math.Min(a[0], b[0]), Math.Min(a[1], b[1]), Math.Max(a[2], b[2]), Math.Max(a[3], b[3]), 'c');
        }

        /// <summary>
        /// The sheet's pictures (the program passes Missing for Index).
        /// </summary>
        public object Pictures(object Index)
        {
            return new Pictures(this);
        }

        /// <summary>
        /// Writes the sheet's used range as a CSV file (the program always passes xlCSV): the text
        /// each cell shows, '.' as decimal point, fields quoted where needed, CRLF line ends, UTF-8,
        /// replacing the file.
        /// </summary>
        public void SaveAs(string Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, object AddToMru, object TextCodepage,
            object TextVisualLayout, object Local)
        {
            string path = Workbooks.LocalPath(Filename);
            int[] used = UsedRange.Box();
            StringBuilder csv = new StringBuilder();
            for (int r = 1; r <= used[2]; r++)
            {
                for (int c = 1; c <= used[3]; c++)
                {
                    string text = Parent.Text(Cell(r, c, false));
                    if (text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0)
                    {
                        text = "\"" + text.Replace("\"", "\"\"") + "\"";
                    }
                    csv.Append(c > 1 ? "," : string.Empty).Append(text);
                }
                csv.Append("\r\n");
            }
            File.WriteAllText(path, csv.ToString(), new UTF8Encoding(false));
        }

        /// <summary>
        /// The cell at a 1-based row and column; a new cell takes its row's or column's style.
        /// Without create, null where no cell exists.
        /// </summary>
        internal ICell Cell(int row, int column, bool create)
        {
            IRow line = Sheet.GetRow(row - 1);
            if (line == null)
            {
                if (!create)
                {
                    return null;
                }
                line = Sheet.CreateRow(row - 1);
            }
            ICell cell = line.GetCell(column - 1);
            if (cell == null && create)
            {
                cell = line.CreateCell(column - 1);
                ICellStyle style = line.IsFormatted ? line.RowStyle : ColumnStyle(column - 1);
                if (style != null)
                {
                    cell.CellStyle = style;
                }
            }
            return cell;
        }

        /// <summary>
        /// The style of the 0-based column; none where the column has a width but no style, which
        /// NPOI's own GetColumnStyle fails on.
        /// </summary>
        internal ICellStyle ColumnStyle(int column)
        {
            XSSFSheet xlsx = Sheet as XSSFSheet;
            bool styled = xlsx == null || xlsx.GetColumnHelper().GetColumn(column, false)?.style != null;
            return styled ? Sheet.GetColumnStyle(column) : null;
        }

        /// <summary>
        /// Deletes rows first..last (1-based) and moves the rows below up, with their merged areas,
        /// page breaks, names and pictures.
        /// </summary>
        internal void DeleteRows(int first, int last)
        {
            double top = RowsHeight(1, first - 1), height = RowsHeight(first, last);
            for (int i = Sheet.NumMergedRegions - 1; i >= 0; i--)
            {
                if (Sheet.GetMergedRegion(i).FirstRow >= first - 1 && Sheet.GetMergedRegion(i).LastRow <= last - 1)
                {
                    Sheet.RemoveMergedRegion(i);
                }
            }
            for (int r = first - 1; r < last; r++)
            {
                IRow row = Sheet.GetRow(r);
                if (row != null)
                {
                    Sheet.RemoveRow(row);
                }
            }
            if (last <= Sheet.LastRowNum)
            {
                Sheet.ShiftRows(last, Sheet.LastRowNum, first - last - 1, true, false);
            }
            foreach (Picture picture in NewPictures)
            {
                if (picture.Top >= top + height)
                {
                    picture.Top -= height;
                }
            }
            Deletions.Add(new[] { first, last - first + 1 });
        }

        /// <summary>
        /// The height in points of rows first..last.
        /// </summary>
        internal double RowsHeight(int first, int last)
        {
            double points = 0;
            for (int r = first - 1; r < last; r++)
            {
                IRow row = Sheet.GetRow(r);
                points += row == null ? Sheet.DefaultRowHeightInPoints : row.ZeroHeight ? 0 : row.HeightInPoints;
            }
            return points;
        }

        /// <summary>
        /// The width in points of columns first..last (7 pixels a character plus 5, at 96 dpi).
        /// </summary>
        internal double ColumnsWidth(int first, int last)
        {
            double points = 0;
            for (int c = first - 1; c < last; c++)
            {
                points += Sheet.IsColumnHidden(c) ? 0 : (Sheet.GetColumnWidth(c) / 256.0 * 7 + 5) * 0.75;
            }
            return points;
        }

        /// <summary>
        /// Writes the inserted pictures into the sheet's drawing at their place and size in points.
        /// </summary>
        internal void PlacePictures()
        {
            if (NewPictures.Count == 0)
            {
                return;
            }
            IDrawing drawing = Sheet.DrawingPatriarch ?? Sheet.CreateDrawingPatriarch();
            foreach (Picture picture in NewPictures)
            {
                IClientAnchor anchor = Parent.Book.GetCreationHelper().CreateClientAnchor();
                int index, offset;
                Locate(picture.Left, true, out index, out offset);
                anchor.Col1 = index;
                anchor.Dx1 = offset;
                Locate(picture.Top, false, out index, out offset);
                anchor.Row1 = index;
                anchor.Dy1 = offset;
                Locate(picture.Left + picture.Width, true, out index, out offset);
                anchor.Col2 = index;
                anchor.Dx2 = offset;
                Locate(picture.Top + picture.Height, false, out index, out offset);
                anchor.Row2 = index;
                anchor.Dy2 = offset;
                drawing.CreatePicture(anchor, Parent.Book.AddPicture(picture.Data, picture.Type));
            }
            NewPictures.Clear();
        }

        /// <summary>
        /// {first row, first column, last row, last column} of an address, a name or a Range.
        /// </summary>
        private int[] Area(object cell)
        {
            Range range = cell as Range;
            if (range != null)
            {
                return range.Box();
            }
            string text = (string)cell;
            int[] area = Parse(text);
            for (int i = 0; area == null && i < Parent.Book.NumberOfNames; i++)
            {
                IName name = Parent.Book.GetNameAt(i);
                if (string.Equals(name.NameName, text, StringComparison.OrdinalIgnoreCase)
                    && (name.SheetIndex < 0 || name.SheetIndex == Parent.Book.GetSheetIndex(Sheet)))
                {
                    area = Parse(name.RefersToFormula.Substring(name.RefersToFormula.LastIndexOf('!') + 1));
                }
            }
            if (area == null)
            {
                throw new COMException("Exception from HRESULT: 0x800A03EC", unchecked((int)0x800A03EC));
            }
            return area;
        }

        /// <summary>
        /// Reads "B2", "A1:L1", "A:A" or "3:5"; null for anything else.
        /// </summary>
        private int[] Parse(string text)
        {
            string[] parts = text.Split(':');
            int[] area = { int.MaxValue, int.MaxValue, 0, 0 };
            foreach (string part in parts)
            {
                Match match = Address.Match(part);
                string letters = match.Groups[1].Value, digits = match.Groups[2].Value;
                if (!match.Success || part.Length == 0 || parts.Length > 2 || (parts.Length == 1 && (letters.Length == 0 || digits.Length == 0)))
                {
                    return null;
                }
                int column = 0;
                foreach (char letter in letters.ToUpperInvariant())
                {
                    column = column * 26 + letter - 'A' + 1;
                }
                int row = digits.Length == 0 ? 0 : int.Parse(digits);
                area[0] = Math.Min(area[0], row == 0 ? 1 : row);
                area[1] = Math.Min(area[1], column == 0 ? 1 : column);
                area[2] = Math.Max(area[2], row == 0 ? MaxRow : row);
                area[3] = Math.Max(area[3], column == 0 ? MaxColumn : column);
            }
            return area;
        }

        /// <summary>
        /// The column (or row) a distance in points from the sheet's left (or top) edge falls in,
        /// and the rest as a drawing offset (.xls: 1/1024 of the column, 1/256 of the row; .xlsx: EMU).
        /// </summary>
        private void Locate(double points, bool column, out int index, out int offset)
        {
            index = 0;
            double size = column ? ColumnsWidth(1, 1) : RowsHeight(1, 1);
            while (points >= size && index < (column ? MaxColumn : MaxRow) - 1)
            {
                points -= size;
                index++;
                size = column ? ColumnsWidth(index + 1, index + 1) : RowsHeight(index + 1, index + 1);
            }
            offset = Parent.Book is HSSFWorkbook ? (int)(points / size * (column ? 1023 : 255)) : (int)(points * 12700);
        }
    }

    /// <summary>
    /// The pictures of a worksheet.
    /// </summary>
    public class Pictures
    {
        private readonly Worksheet sheet;

        internal Pictures(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>
        /// Inserts an image file at the top left of the sheet at its natural size in points (from
        /// its pixel size and resolution). PNG and JPEG are kept, other formats stored as PNG.
        /// </summary>
        public Picture Insert(string Filename, object Converter)
        {
            byte[] data = File.ReadAllBytes(Workbooks.LocalPath(Filename));
            using (System.Drawing.Image image = System.Drawing.Image.FromStream(new MemoryStream(data)))
            {
                PictureType type = image.RawFormat.Equals(ImageFormat.Jpeg) ? PictureType.JPEG : PictureType.PNG;
                if (!image.RawFormat.Equals(ImageFormat.Jpeg) && !image.RawFormat.Equals(ImageFormat.Png))
                {
                    MemoryStream png = new MemoryStream();
                    image.Save(png, ImageFormat.Png);
                    data = png.ToArray();
                }
                Picture picture = new Picture(sheet, data, type);
                picture.Width = image.Width * 72.0 / image.HorizontalResolution;
                picture.Height = image.Height * 72.0 / image.VerticalResolution;
                sheet.NewPictures.Add(picture);
                return picture;
            }
        }
    }

    /// <summary>
    /// An inserted picture; place and size are in points.
    /// </summary>
    public class Picture
    {
        internal readonly byte[] Data;
        internal readonly PictureType Type;

        private readonly Worksheet sheet;

        internal Picture(Worksheet sheet, byte[] data, PictureType type)
        {
            this.sheet = sheet;
            Data = data;
            Type = type;
        }

        /// <summary>
        /// Width in points.
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// Height in points.
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// Distance in points from the sheet's left edge.
        /// </summary>
        public double Left { get; set; }

        /// <summary>
        /// Distance in points from the sheet's top edge.
        /// </summary>
        public double Top { get; set; }

        /// <summary>
        /// Removes the picture from the sheet.
        /// </summary>
        public void Delete()
        {
            sheet.NewPictures.Remove(this);
        }
    }

    /// <summary>
    /// The manual page breaks above rows.
    /// </summary>
    public class HPageBreaks
    {
        private readonly Worksheet sheet;

        internal HPageBreaks(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>
        /// Adds a page break above the first row of Before.
        /// </summary>
        public void Add(object Before)
        {
            int row = ((Range)Before).Box()[0];
            if (row > 1)
            {
                sheet.Sheet.SetRowBreak(row - 2);
            }
        }
    }

    /// <summary>
    /// The manual page breaks left of columns.
    /// </summary>
    public class VPageBreaks
    {
        private readonly Worksheet sheet;

        internal VPageBreaks(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>
        /// Adds a page break left of the first column of Before.
        /// </summary>
        public void Add(object Before)
        {
            int column = ((Range)Before).Box()[1];
            if (column > 1)
            {
                sheet.Sheet.SetColumnBreak(column - 2);
            }
        }
    }
}
