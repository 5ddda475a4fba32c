// Stand-in for Microsoft Excel's COM interop assembly (Microsoft.Office.Interop.Excel), for running
// the program where Excel cannot be automated. It holds only the types and members the program
// calls, as plain classes, and reads and writes real workbook files (.xls, .xlt, .xlsx) through
// NPOI. Excel itself is not rebuilt: there is no formula engine, no printing and no window.
// Where Excel's behaviour has to be chosen for files:
// - Paths are taken as Excel on Windows takes them: '\' separates folders, a trailing dot of a
//   folder name is dropped, and a relative path is resolved against Excel's default folder, the
//   user's Documents (Environment.SpecialFolder.Personal).
// - A new blank workbook is an .xlsx workbook; a workbook made from a template or opened from a
//   file keeps that file's format. SaveAs without a known extension appends the workbook's own
//   (.xls or .xlsx).
// - UsedRange starts at A1 and reaches the last used row and column.
// - When UserControl is set, Excel would hand its unsaved workbooks to the user; here each of them
//   is saved to Documents as Book<n>.xlsx (or .xls), n being the first number not yet taken.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// An Excel instance: its open workbooks and the settings the program sets.
    /// </summary>
    public class Application
    {
        /// <summary>
        /// Starts an instance with no workbook open.
        /// </summary>
        public Application()
        {
            Workbooks = new Workbooks();
        }

        /// <summary>
        /// The open workbooks.
        /// </summary>
        public Workbooks Workbooks { get; }

        /// <summary>
        /// Whether Excel's window is shown; there is no window here.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Whether Excel asks before overwriting or discarding; this stand-in never asks.
        /// </summary>
        public bool DisplayAlerts { get; set; } = true;

        /// <summary>
        /// Setting it to true hands the workbooks to the user, so the unsaved ones are saved to
        /// Documents (see the top of this file).
        /// </summary>
        public bool UserControl
        {
            set
            {
                if (value)
                {
                    Workbooks.HandOver();
                }
            }
        }

        /// <summary>
        /// The active sheet of the workbook added or opened last.
        /// </summary>
        public object ActiveSheet
        {
            get
            {
                return Workbooks.Active.ActiveSheet;
            }
        }

        /// <summary>
        /// Ends the instance; workbooks not saved are discarded.
        /// </summary>
        public void Quit()
        {
            Workbooks.Close(null);
        }
    }

    /// <summary>
    /// The creatable class of Excel's Application.
    /// </summary>
    public class ApplicationClass : Application
    {
    }

    /// <summary>
    /// The workbooks open in one Excel instance.
    /// </summary>
    public class Workbooks
    {
        private readonly List<Workbook> books = new List<Workbook>();

        /// <summary>
        /// The workbook added or opened last of those still open.
        /// </summary>
        internal Workbook Active
        {
            get
            {
                return books[books.Count - 1];
            }
        }

        /// <summary>
        /// A new workbook: a copy of the template file if Template names one that exists, otherwise
        /// a blank workbook with one sheet.
        /// </summary>
        public Workbook Add([Optional] object Template)
        {
            string path = Template as string;
            if (path != null && File.Exists(path = LocalPath(path)))
            {
                return Adopt(new Workbook(this, Read(path), null));
            }
            IWorkbook book = new XSSFWorkbook();
            book.CreateSheet("Sheet1");
            return Adopt(new Workbook(this, book, null));
        }

        /// <summary>
        /// Opens a workbook file (.xls, .xlt or .xlsx); the other arguments have no effect here.
        /// </summary>
        public Workbook Open(string Filename, [Optional] object UpdateLinks, [Optional] object ReadOnly,
            [Optional] object Format, [Optional] object Password, [Optional] object WriteResPassword,
            [Optional] object IgnoreReadOnlyRecommended, [Optional] object Origin, [Optional] object Delimiter,
            [Optional] object Editable, [Optional] object Notify, [Optional] object Converter,
            [Optional] object AddToMru, [Optional] object Local, [Optional] object CorruptLoad)
        {
            string path = LocalPath(Filename);
            return Adopt(new Workbook(this, Read(path), path));
        }

        /// <summary>
        /// Saves each workbook that has no file yet to Documents as Book&lt;n&gt; with its own extension.
        /// </summary>
        internal void HandOver()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            foreach (Workbook book in books)
            {
                if (book.FullName == null)
                {
                    string path;
                    int n = 1;
                    while (File.Exists(path = Path.Combine(folder, "Book" + n + book.Extension)))
                    {
                        n++;
                    }
                    book.Save(path);
                }
            }
        }

        /// <summary>
        /// Takes a path as Excel on Windows takes it (see the top of this file).
        /// </summary>
        internal static string LocalPath(string path)
        {
            path = Regex.Replace(path.Replace('\\', '/'), @"(?<=[^/.])\.+(?=/)", "");
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), path);
        }

        private static IWorkbook Read(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return WorkbookFactory.Create(stream);
            }
        }

        /// <summary>
        /// Forgets one workbook, or all of them when book is null, without saving.
        /// </summary>
        internal void Close(Workbook book)
        {
            if (book == null)
            {
                books.Clear();
            }
            else
            {
                books.Remove(book);
            }
        }

        private Workbook Adopt(Workbook book)
        {
            books.Add(book);
            return book;
        }
    }
}
