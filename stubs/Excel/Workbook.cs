// Stand-in for Microsoft Excel's COM interop assembly (Microsoft.Office.Interop.Excel): Excel's
// Workbook, Sheets, Windows and Window objects over an NPOI workbook. See Application.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// One open workbook.
    /// </summary>
    public class Workbook
    {
        internal readonly IWorkbook Book;

        private readonly Workbooks owner;
        private readonly List<Worksheet> sheets = new List<Worksheet>();
        private readonly Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();
        private readonly DataFormatter formatter = new DataFormatter(CultureInfo.InvariantCulture);
        private readonly Window window = new Window();

        internal Workbook(Workbooks owner, IWorkbook book, string fullName)
        {
            this.owner = owner;
            Book = book;
            FullName = fullName;
            for (int i = 0; i < book.NumberOfSheets; i++)
            {
                sheets.Add(new Worksheet(this, book.GetSheetAt(i)));
            }
        }

        /// <summary>
        /// The file the workbook was opened from or last saved to; null for a new workbook.
        /// </summary>
        internal string FullName { get; private set; }

        /// <summary>
        /// The extension of the workbook's own file format.
        /// </summary>
        internal string Extension
        {
            get
            {
                return Book is HSSFWorkbook ? ".xls" : ".xlsx";
            }
        }

        /// <summary>
        /// The sheet that was active when the file was saved (the first one of a new workbook).
        /// </summary>
        public object ActiveSheet
        {
            get
            {
                return sheets[Book.ActiveSheetIndex];
            }
        }

        /// <summary>
        /// The worksheets.
        /// </summary>
        public Sheets Worksheets
        {
            get
            {
                return new Sheets(sheets);
            }
        }

        /// <summary>
        /// The sheets; all of them are worksheets here.
        /// </summary>
        public Sheets Sheets
        {
            get
            {
                return new Sheets(sheets);
            }
        }

        /// <summary>
        /// The workbook's one window.
        /// </summary>
        public Windows Windows
        {
            get
            {
                return new Windows(window);
            }
        }

        /// <summary>
        /// Saves the workbook in its own format under Filename (see Application.cs for the path and
        /// the extension); the other arguments have no effect here. Throws when the file cannot be
        /// written.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            string path = Workbooks.LocalPath((string)Filename);
            if (!Regex.IsMatch(path, @"\.(xls|xlt|xlsx|xltx|xlsm)$", RegexOptions.IgnoreCase))
            {
                path += Extension;
            }
            Save(path);
        }

        /// <summary>
        /// Closes the workbook without saving it (the program always passes false for SaveChanges).
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            owner.Close(this);
        }

        internal void Save(string path)
        {
            foreach (Worksheet sheet in sheets)
            {
                sheet.PlacePictures();
            }
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                Book.Write(stream);
            }
            FullName = path;
        }

        /// <summary>
        /// A cell style like the given one (a new cell's style when null) with one change made; each
        /// style and change is made once, since .xls files hold only about 4000 styles.
        /// </summary>
        internal ICellStyle Restyle(ICellStyle from, string change, Action<ICellStyle> apply)
        {
            if (from == null)
            {
                // The style a new cell has: XF 15 in .xls files, 0 in .xlsx.
                from = Book.GetCellStyleAt((short)(Book is HSSFWorkbook ? 15 : 0));
            }
            ICellStyle style;
            string key = from.Index + "|" + change;
            if (!styles.TryGetValue(key, out style))
            {
                style = Book.CreateCellStyle();
                if (Book is HSSFWorkbook)
                {
                    style.CloneStyleFrom(from);
                }
                else
                {
                    CopyStyle((XSSFCellStyle)from, (XSSFCellStyle)style);
                }
                apply(style);
                styles[key] = style;
            }
            return style;
        }

        /// <summary>
        /// Copies what this stand-in sets on a style: NPOI 2.4.1's XSSF CloneStyleFrom leaves the
        /// stored copy blank. The .xlsx workbooks formatted here are the blank ones Add makes, so
        /// their styles hold nothing else.
        /// </summary>
        private void CopyStyle(XSSFCellStyle from, XSSFCellStyle style)
        {
            style.SetFont(from.GetFont());
            style.DataFormat = from.DataFormat;
            style.Alignment = from.Alignment;
            style.VerticalAlignment = from.VerticalAlignment;
            style.BorderTop = from.BorderTop;
            style.BorderBottom = from.BorderBottom;
            style.BorderLeft = from.BorderLeft;
            style.BorderRight = from.BorderRight;
            style.FillPattern = from.FillPattern;
            if (from.FillForegroundXSSFColor != null)
            {
                style.SetFillForegroundColor(from.FillForegroundXSSFColor);
            }
        }

        /// <summary>
        /// The text a cell shows, numbers formatted by its number format with '.' as decimal point.
        /// </summary>
        internal string Text(ICell cell)
        {
            if (cell == null)
            {
                return string.Empty;
            }
            switch (cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType)
            {
                case CellType.Numeric:
                    return formatter.FormatRawCellContents(cell.NumericCellValue, cell.CellStyle.DataFormat, cell.CellStyle.GetDataFormatString());
                case CellType.String:
                    return cell.StringCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue ? "TRUE" : "FALSE";
                case CellType.Error:
                    return FormulaError.ForInt(cell.ErrorCellValue).String;
                default:
                    return string.Empty;
            }
        }
    }

    /// <summary>
    /// The sheets of a workbook, numbered from 1.
    /// </summary>
    public class Sheets
    {
        private readonly List<Worksheet> sheets;

        internal Sheets(List<Worksheet> sheets)
        {
            this.sheets = sheets;
        }

        /// <summary>
        /// The number of sheets.
        /// </summary>
        public int Count
        {
            get
            {
                return sheets.Count;
            }
        }

        /// <summary>
        /// The sheet with the given number.
        /// </summary>
        [IndexerName("_Default")]
        public object this[object Index]
        {
            get
            {
                return get_Item(Index);
            }
        }

        /// <summary>
        /// The sheet with the given number.
        /// </summary>
        public object get_Item(object Index)
        {
            return sheets[Convert.ToInt32(Index) - 1];
        }
    }

    /// <summary>
    /// The windows of a workbook; a workbook has one.
    /// </summary>
    public class Windows
    {
        private readonly Window window;

        internal Windows(Window window)
        {
            this.window = window;
        }

        /// <summary>
        /// The workbook's window.
        /// </summary>
        public Window this[object Index]
        {
            get
            {
                return window;
            }
        }
    }

    /// <summary>
    /// A workbook window.
    /// </summary>
    public class Window
    {
        /// <summary>
        /// The window's title.
        /// </summary>
        public object Caption { get; set; }
    }
}
