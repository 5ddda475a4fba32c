// Stand-in for System.Data.OleDb.OleDbParameter and OleDbParameterCollection. Jet binds parameters
// by position; the values go to SQLite as Jet stores them (dates as text, Yes/No as 1/0).
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;

namespace System.Data.OleDb
{
    /// <summary>
    /// A parameter of an OleDbCommand.
    /// </summary>
    public sealed class OleDbParameter : DbParameter
    {
        private DbType? dbType;

        /// <summary>
        /// The type the value is converted to; without one the value keeps its own type.
        /// </summary>
        public override DbType DbType
        {
            get { return dbType ?? DbType.Object; }
            set { dbType = value; }
        }

        /// <summary>
        /// Input, output or both.
        /// </summary>
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;

        /// <summary>
        /// Whether the value may be null.
        /// </summary>
        public override bool IsNullable { get; set; }

        /// <summary>
        /// The name; Jet goes by position, not by name.
        /// </summary>
        public override string ParameterName { get; set; } = string.Empty;

        /// <summary>
        /// The size of the value.
        /// </summary>
        public override int Size { get; set; }

        /// <summary>
        /// The DataTable column the value is taken from in DataAdapter updates.
        /// </summary>
        public override string SourceColumn { get; set; } = string.Empty;

        /// <summary>
        /// Whether the parameter carries the column's is-null flag in DataAdapter updates.
        /// </summary>
        public override bool SourceColumnNullMapping { get; set; }

        /// <summary>
        /// Which version of the row the value is taken from in DataAdapter updates.
        /// </summary>
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;

        /// <summary>
        /// The value.
        /// </summary>
        public override object Value { get; set; }

        /// <summary>
        /// Forgets the type set, so the value keeps its own.
        /// </summary>
        public override void ResetDbType()
        {
            dbType = null;
        }

        /// <summary>
        /// The value as it goes to SQLite.
        /// </summary>
        internal object SqliteValue()
        {
            CultureInfo invariant = CultureInfo.InvariantCulture;
            object value = Value;
            if (value == null || value is DBNull)
            {
                return DBNull.Value;
            }
            try
            {
                switch (dbType)
                {
                    case DbType.String:
                        value = Convert.ToString(value, invariant);
                        break;
                    case DbType.Int32:
                        value = Convert.ToInt64(value, invariant);
                        break;
                    case DbType.Double:
                        value = Convert.ToDouble(value, invariant);
                        break;
                }
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                // Jet refuses what it cannot convert when it writes; SQLite takes the value as it is.
            }
            if (value is bool)
            {
                return (bool)value ? 1L : 0L;
            }
            if (value is DateTime)
            {
                DateTime date = (DateTime)value;
                return date.ToString(date.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", invariant);
            }
            if (value is decimal)
            {
                return (double)(decimal)value;
            }
            if (value is Enum || value is int)
            {
                return Convert.ToInt64(value, invariant);
            }
            return value;
        }
    }

    /// <summary>
    /// The parameters of an OleDbCommand, in the order they bind.
    /// </summary>
    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<OleDbParameter> items = new List<OleDbParameter>();

        /// <summary>
        /// The number of parameters.
        /// </summary>
        public override int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// The object to lock on.
        /// </summary>
        public override object SyncRoot
        {
            get { return items; }
        }

        /// <summary>
        /// Adds a parameter and returns its position.
        /// </summary>
        public override int Add(object value)
        {
            items.Add((OleDbParameter)value);
            return items.Count - 1;
        }

        /// <summary>
        /// Adds the parameters in order.
        /// </summary>
        public override void AddRange(Array values)
        {
            foreach (object value in values)
            {
                Add(value);
            }
        }

        /// <summary>
        /// Removes every parameter.
        /// </summary>
        public override void Clear()
        {
            items.Clear();
        }

        /// <summary>
        /// Whether the parameter is in the collection.
        /// </summary>
        public override bool Contains(object value)
        {
            return IndexOf(value) >= 0;
        }

        /// <summary>
        /// Whether a parameter of that name is in the collection.
        /// </summary>
        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        /// <summary>
        /// Copies the parameters into an array.
        /// </summary>
        public override void CopyTo(Array array, int index)
        {
            ((ICollection)items).CopyTo(array, index);
        }

        /// <summary>
        /// Enumerates the parameters in order.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        /// <summary>
        /// The position of the parameter, or -1.
        /// </summary>
        public override int IndexOf(object value)
        {
            return items.IndexOf(value as OleDbParameter);
        }

        /// <summary>
        /// The position of the parameter of that name, or -1.
        /// </summary>
        public override int IndexOf(string parameterName)
        {
            return items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Inserts a parameter at a position.
        /// </summary>
        public override void Insert(int index, object value)
        {
            items.Insert(index, (OleDbParameter)value);
        }

        /// <summary>
        /// Removes the parameter.
        /// </summary>
        public override void Remove(object value)
        {
            items.Remove((OleDbParameter)value);
        }

        /// <summary>
        /// Removes the parameter at a position.
        /// </summary>
        public override void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        /// <summary>
        /// Removes the parameter of that name.
        /// </summary>
        public override void RemoveAt(string parameterName)
        {
            items.RemoveAt(Position(parameterName));
        }

        /// <summary>
        /// The parameter at a position.
        /// </summary>
        protected override DbParameter GetParameter(int index)
        {
            return items[index];
        }

        /// <summary>
        /// The parameter of that name.
        /// </summary>
        protected override DbParameter GetParameter(string parameterName)
        {
            return items[Position(parameterName)];
        }

        /// <summary>
        /// Replaces the parameter at a position.
        /// </summary>
        protected override void SetParameter(int index, DbParameter value)
        {
            items[index] = (OleDbParameter)value;
        }

        /// <summary>
        /// Replaces the parameter of that name.
        /// </summary>
        protected override void SetParameter(string parameterName, DbParameter value)
        {
            items[Position(parameterName)] = (OleDbParameter)value;
        }

        private int Position(string parameterName)
        {
            int index = IndexOf(parameterName);
            if (index < 0)
            {
                throw new IndexOutOfRangeException("An OleDbParameter with ParameterName '" + parameterName + "' is not contained by this OleDbParameterCollection.");
            }
            return index;
        }
    }
}
