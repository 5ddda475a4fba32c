/*
 * Carries the state of a progress display inside an event. It holds a title, two description
 * lines, two current/maximum counter pairs and a marquee flag. Everything is set through the one
 * constructor and can be changed later through the setters. The second counter pair and the
 * marquee flag default to 0, 0 and false.
 */
using System;

namespace ObmeRex
{
    /// <summary>
    /// Zorgt voor de mogelijkheden van de Progressbar
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        private string _processtitle = string.Empty;
        private string _descrip1 = string.Empty;
        private string _descrip2 = string.Empty;
        private int _status1;
        private int _statusmax1;
        private int _status2;
        private int _statusmax2;
        private bool _marque;

        /// <summary>
        /// For example, ("Import", "Reading", "", 3, 10) gives step 3 of 10 on the first counter,
        /// zeros on the second, and no marquee. There is no range check, so a status above its
        /// maximum is kept as given.
        /// </summary>
        public ProgressEventArgs(string processtitle, string descrip1, string descrip2, int status1, int statusmax1, int status2 = 0, int statusmax2 = 0, bool marque = false)
        {
            Processtitle = processtitle;
            Descrip1 = descrip1;
            Descrip2 = descrip2;
            Status1 = status1;
            Statusmax1 = statusmax1;
            Status2 = status2;
            Statusmax2 = statusmax2;
            Marque = marque;
        }

        public string Processtitle
        {
            get { return _processtitle; }
            set { _processtitle = value; }
        }

        public string Descrip1
        {
            get { return _descrip1; }
            set { _descrip1 = value; }
        }

        public string Descrip2
        {
            get { return _descrip2; }
            set { _descrip2 = value; }
        }
        public int Status1
        {
            get { return _status1; }
            set { _status1 = value; }
        }
        public int Statusmax1
        {
            get { return _statusmax1; }
            set { _statusmax1 = value; }
        }
        public int Status2
        {
            get { return _status2; }
            set { _status2 = value; }
        }
        public int Statusmax2
        {
            get { return _statusmax2; }
            set { _statusmax2 = value; }
        }
        public bool Marque
        {
            get { return _marque; }
            set { _marque = value; }
        }
    }
}
