/*
 * Carries a dialog request and its reply inside an event: a title, text, buttons and an icon, plus
 * an optional bulk decision table, text box or check box. Each constructor fills one combination
 * of these. Anything a constructor does not set keeps its field default: empty strings, false
 * flags, an empty DataTable, OKCancel buttons and a Warning icon. Answer is settable, so whoever
 * handles the event can put the user's choice there; it starts as an empty string.
 */
using System;
using System.Data;

namespace ObmeRex
{
    /// <summary>
    /// Zorgt voor de mogelijkheden van de DecisionEventHandler
    /// </summary>
    public class DecisionEventArgs : EventArgs
    {
        private bool _bulk;
        private bool _input;
        private bool _checkBox;
        private bool _checkBoxValue;
        /// <summary>
        /// Defaults to an empty table, so Bulkdecisions is non-null unless a constructor or the
        /// setter is given null.
        /// </summary>
        private DataTable _bulkdecisions = new DataTable();
        private string _title = string.Empty;
        private string _checkBoxText = string.Empty;
        private string _textboxtext = string.Empty;
        private string _text = string.Empty;

        // Default antwoord is string.Empty (gebruik ik voor OkCancel)
        private object _answer = string.Empty;
        /// <summary>
        /// Constructors without a button argument (bulk, input and check box) leave the buttons at
        /// OKCancel and the icon at Warning.
        /// </summary>
        private CYButtons cybutton = CYButtons.OKCancel;
        private CYIcons cyicon = CYIcons.Warning;

        /// <summary>
        /// The icon is not set by this constructor and stays Warning.
        /// </summary>
        public DecisionEventArgs(string title, string text, CYButtons button) //title=titel venster text=tekst in venster button=gedrag venster (OK, OKCancel) 
        {
            Title = title;
            Text = text;
            Buttons = button;
        }

        public DecisionEventArgs(string title, string text, CYButtons button, CYIcons icon)
            //Title=titel venster text=tekst in venster button=gedrag venster (OK,OKCancel) icon=icoontje in venster
        {
            Title = title;
            Text = text;
            Buttons = button;
            Icons = icon;
        }

        /// <summary>
        /// Text stays empty, and Input and CheckBox stay false, so only the bulk table describes
        /// the content.
        /// </summary>
        public DecisionEventArgs(string title, bool bulk, DataTable bulkdecisiontext)
        {
            Title = title;
            Bulk = bulk;
            Bulkdecisions = bulkdecisiontext;
        }

        /// <summary>
        /// Asks for free text: Input turns the text box on, and textboxtext is its starting
        /// content.
        /// </summary>
        public DecisionEventArgs(string title, string text, bool input, string textboxtext)
        {
            Title = title;
            Text = text;
            Input = input;
            TextBoxText = textboxtext;
        }

        /// <summary>
        /// Note the argument order: the check box value comes before the flag that shows the check
        /// box, and both are bool, so swapping them still compiles.
        /// </summary>
        public DecisionEventArgs(string title, string text, bool checkBoxValue, bool checkBox, string checkBoxTekst)
        {
            Title = title;
            Text = text;
            CheckBox = checkBox;
            CheckBoxValue = checkBoxValue;
            CheckBoxText = checkBoxTekst;
        }

        /// <summary>
        /// Same as the text box constructor, but with explicit buttons instead of the OKCancel
        /// default.
        /// </summary>
        public DecisionEventArgs(string title, string text, bool input, string textboxtext, CYButtons button)
        {
            Title = title;
            Text = text;
            Input = input;
            TextBoxText = textboxtext;
            Buttons = button;
        }

        public bool Bulk
        {
            get { return _bulk; }
            set { _bulk = value; }
        }

        public bool Input
        {
            get { return _input; }
            set { _input = value; }
        }

        public bool CheckBox
        {
            get { return _checkBox; }
            set { _checkBox = value; }
        }

        public bool CheckBoxValue
        {
            get { return _checkBoxValue; }
            set { _checkBoxValue = value; }
        }

        public DataTable Bulkdecisions
        {
            get { return _bulkdecisions; }
            set { _bulkdecisions = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string CheckBoxText
        {
            get { return _checkBoxText; }
            set { _checkBoxText = value; }
        }

        public string TextBoxText
        {
            get { return _textboxtext; }
            set { _textboxtext = value; }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Typed as object, so a handler can return a string, a button value or a table; a caller
        /// must cast it to whatever the handler stored.
        /// </summary>
        public object Answer
        {
            get { return _answer; }
            set { _answer = value; }
        }

        public CYButtons Buttons
        {
            get { return cybutton; }
            set { cybutton = value; }
        }

        public CYIcons Icons
        {
            get { return cyicon; }
            set { cyicon = value; }
        }

        /// <summary>
        /// The values are fixed explicitly, so reordering the members keeps their numbers; any code
        /// that stores or compares these numbers depends on them.
        /// </summary>
        public enum CYButtons
        {
            AbortRetryIgnore = 0,
            OK = 1,
            OKCancel = 2,
            OKOKtoallCancel = 3,
            RetryCancel = 4,
            YesNo = 5,
            YesNoCancel = 6,
            YesNoYestoAllCancel = 7,
            YesNoYestoAllNoToAllCancel = 8,
            YesShowLater = 9,
            EditUnMergeCancel = 10
        }

        /// <summary>
        /// The numbers are explicit here as well; Warning is the default icon chosen in the field
        /// initializer above.
        /// </summary>
        public enum CYIcons
        {
            Error = 0,
            Find = 1,
            Information = 2,
            Question = 3,
            Warning = 4
        }
    }
}
