// Stand-in for System.Data.OleDb.OleDbDataReader: reads SQLite rows with the .NET types Jet gives
// (Long Int32, Yes/No Boolean, Double, Currency Decimal, Date/Time DateTime, OLE Object byte[]).
using System.Collections;
using System.Data.Common;
using System.Globalization;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Reads the rows of an OleDbCommand.
    /// </summary>
    public sealed class OleDbDataReader : DbDataReader
    {
        private readonly DbDataReader reader;
        private readonly SqliteDataReader sqlite;
        private readonly SqliteCommand command;
        private readonly OleDbConnection connection;
        private readonly bool closeConnection;
        private Type[] types;

        internal OleDbDataReader(DbDataReader reader, SqliteCommand command, OleDbConnection connection, bool closeConnection)
        {
            this.reader = reader;
            sqlite = reader as SqliteDataReader;
            this.command = command;
            this.connection = connection;
            this.closeConnection = closeConnection;
            connection?.Readers.Add(this);
        }

        /// <summary>
        /// Nesting depth of the row: 0.
        /// </summary>
        public override int Depth
        {
            get { return reader.Depth; }
        }

        /// <summary>
        /// The number of columns.
        /// </summary>
        public override int FieldCount
        {
            get { return reader.FieldCount; }
        }

        /// <summary>
        /// Whether the statement returned rows.
        /// </summary>
        public override bool HasRows
        {
            get { return reader.HasRows; }
        }

        /// <summary>
        /// Whether the reader is closed.
        /// </summary>
        public override bool IsClosed
        {
            get { return reader.IsClosed; }
        }

        /// <summary>
        /// The number of rows the statement changed.
        /// </summary>
        public override int RecordsAffected
        {
            get { return reader.RecordsAffected; }
        }

        /// <summary>
        /// The value of the column with the given number.
        /// </summary>
        public override object this[int ordinal]
        {
            get { return GetValue(ordinal); }
        }

        /// <summary>
        /// The value of the column with the given name.
        /// </summary>
        public override object this[string name]
        {
            get { return GetValue(GetOrdinal(name)); }
        }

        /// <summary>
        /// Closes the reader and frees its statement.
        /// </summary>
        public override void Close()
        {
            if (reader.IsClosed)
            {
                return;
            }
            reader.Close();
            command?.Dispose();
            connection?.Readers.Remove(this);
            if (closeConnection)
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Moves to the next row.
        /// </summary>
        public override bool Read()
        {
            return reader.Read();
        }

        /// <summary>
        /// Moves to the next result.
        /// </summary>
        public override bool NextResult()
        {
            types = null;
            return reader.NextResult();
        }

        /// <summary>
        /// The name of the column.
        /// </summary>
        public override string GetName(int ordinal)
        {
            return reader.GetName(ordinal);
        }

        /// <summary>
        /// The number of the column with the given name, in any case.
        /// </summary>
        public override int GetOrdinal(string name)
        {
            for (int i = 0; i < FieldCount; i++)
            {
                if (string.Equals(GetName(i), name, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            throw new IndexOutOfRangeException(name);
        }

        /// <summary>
        /// The declared type name of the column.
        /// </summary>
        public override string GetDataTypeName(int ordinal)
        {
            return reader.GetDataTypeName(ordinal);
        }

        /// <summary>
        /// The .NET type Jet gives the column: from the declared type of a table column, else from
        /// the value in the first row.
        /// </summary>
        public override Type GetFieldType(int ordinal)
        {
            if (sqlite == null)
            {
                return reader.GetFieldType(ordinal);
            }
            types = types ?? new Type[FieldCount];
            if (types[ordinal] == null)
            {
                Type type = JetType(GetDataTypeName(ordinal));
                if (type == null)
                {
                    object value = Raw(ordinal);
                    type = value is long ? typeof(int) : value is DBNull ? typeof(object) : value.GetType();
                }
                types[ordinal] = type;
            }
            return types[ordinal];
        }

        /// <summary>
        /// The value of the column, in the column's .NET type, or DBNull.
        /// </summary>
        public override object GetValue(int ordinal)
        {
            return sqlite == null ? reader.GetValue(ordinal) : ToFieldType(Raw(ordinal), GetFieldType(ordinal));
        }

        /// <summary>
        /// Copies the row's values into the array.
        /// </summary>
        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++)
            {
                values[i] = GetValue(i);
            }
            return count;
        }

        /// <summary>
        /// Whether the column is null.
        /// </summary>
        public override bool IsDBNull(int ordinal)
        {
            return GetValue(ordinal) is DBNull;
        }

        /// <summary>
        /// The column as a Boolean.
        /// </summary>
        public override bool GetBoolean(int ordinal)
        {
            return Get<bool>(ordinal);
        }

        /// <summary>
        /// The column as a Byte.
        /// </summary>
        public override byte GetByte(int ordinal)
        {
            return Get<byte>(ordinal);
        }

        /// <summary>
        /// The column as a Char.
        /// </summary>
        public override char GetChar(int ordinal)
        {
            return Get<char>(ordinal);
        }

        /// <summary>
        /// The column as a DateTime.
        /// </summary>
        public override DateTime GetDateTime(int ordinal)
        {
            return Get<DateTime>(ordinal);
        }

        /// <summary>
        /// The column as a Decimal.
        /// </summary>
        public override decimal GetDecimal(int ordinal)
        {
            return Get<decimal>(ordinal);
        }

        /// <summary>
        /// The column as a Double.
        /// </summary>
        public override double GetDouble(int ordinal)
        {
            return Get<double>(ordinal);
        }

        /// <summary>
        /// The column as a Single.
        /// </summary>
        public override float GetFloat(int ordinal)
        {
            return Get<float>(ordinal);
        }

        /// <summary>
        /// The column as a Guid.
        /// </summary>
        public override Guid GetGuid(int ordinal)
        {
            return Get<Guid>(ordinal);
        }

        /// <summary>
        /// The column as an Int16.
        /// </summary>
        public override short GetInt16(int ordinal)
        {
            return Get<short>(ordinal);
        }

        /// <summary>
        /// The column as an Int32.
        /// </summary>
        public override int GetInt32(int ordinal)
        {
            return Get<int>(ordinal);
        }

        /// <summary>
        /// The column as an Int64.
        /// </summary>
        public override long GetInt64(int ordinal)
        {
            return Get<long>(ordinal);
        }

        /// <summary>
        /// The column as a String.
        /// </summary>
        public override string GetString(int ordinal)
        {
            return Get<string>(ordinal);
        }

        /// <summary>
        /// Copies bytes of the column into the buffer; without a buffer, returns the length.
        /// </summary>
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            return Copy(Get<byte[]>(ordinal), dataOffset, buffer, bufferOffset, length);
        }

        /// <summary>
        /// Copies characters of the column into the buffer; without a buffer, returns the length.
        /// </summary>
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            return Copy(GetString(ordinal).ToCharArray(), dataOffset, buffer, bufferOffset, length);
        }

        /// <summary>
        /// Enumerates the rows.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            return new DbEnumerator(this);
        }

        /// <summary>
        /// Describes the columns (with key information, for the command builder), with the .NET
        /// types Jet gives them.
        /// </summary>
        public override DataTable GetSchemaTable()
        {
            DataTable table = reader.GetSchemaTable();
            if (sqlite != null && table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    row[SchemaTableColumn.DataType] = GetFieldType((int)row[SchemaTableColumn.ColumnOrdinal]);
                }
            }
            return table;
        }

        /// <summary>
        /// Closes the reader.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The .NET type Jet gives a column of the declared SQLite type, or null if the name says nothing.
        /// </summary>
        internal static Type JetType(string declared)
        {
            string d = (declared ?? string.Empty).ToUpperInvariant();
            return d.Length == 0 ? null
                 : d.Contains("BIT") ? typeof(bool)
                 : d.Contains("TEXT") ? typeof(string)
                 : d.Contains("OLE") ? typeof(byte[])
                 : d.Contains("DATE") ? typeof(DateTime)
                 : d.Contains("INT") ? typeof(int)
                 : d.Contains("CURRENCY") || d.Contains("DEC") ? typeof(decimal)
                 : d.Contains("DOUB") ? typeof(double)
                 : null;
        }

        /// <summary>
        /// The value as SQLite stored it: Int64, Double, String, byte[], or DBNull.
        /// </summary>
        private object Raw(int ordinal)
        {
            if (reader.IsDBNull(ordinal))
            {
                return DBNull.Value;
            }
            try
            {
                return reader.GetValue(ordinal);
            }
            catch (FormatException)
            {
                // A date column holding text Mono.Data.Sqlite cannot read (Jet takes 'yyyy/MM/dd'),
                // or a number of days.
            }
            try
            {
                return reader.GetString(ordinal);
            }
            catch (InvalidCastException)
            {
                return reader.GetDouble(ordinal);
            }
        }

        private static object ToFieldType(object value, Type type)
        {
            CultureInfo invariant = CultureInfo.InvariantCulture;
            if (value is DBNull || type == value.GetType())
            {
                return value;
            }
            if (type == typeof(object))
            {
                return value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue ? (object)(int)(long)value : value;
            }
            string text = value as string;
            try
            {
                if (type == typeof(DateTime))
                {
                    return text != null ? DateTime.Parse(text, invariant) : value is DateTime ? value : DateTime.FromOADate(Convert.ToDouble(value, invariant));
                }
                if (type == typeof(byte[]))
                {
                    return text != null ? Encoding.UTF8.GetBytes(text) : value;
                }
                if (type == typeof(string))
                {
                    return value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", invariant) : Convert.ToString(value, invariant);
                }
                if (text != null)
                {
                    bool flag;
                    if (type == typeof(bool) && bool.TryParse(text, out flag))
                    {
                        return flag;
                    }
                    value = type == typeof(decimal) ? (object)decimal.Parse(text, NumberStyles.Float, invariant) : double.Parse(text, NumberStyles.Float, invariant);
                }
                return type == typeof(bool) ? Convert.ToDouble(value, invariant) != 0 : Convert.ChangeType(value, type, invariant);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                // A value Jet could not have stored in a column of this type reads as Null.
                return DBNull.Value;
            }
        }

        private T Get<T>(int ordinal)
        {
            object value = GetValue(ordinal);
            return value is T ? (T)value : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        private static long Copy<T>(T[] data, long dataOffset, T[] buffer, int bufferOffset, int length)
        {
            if (buffer == null)
            {
                return data.Length;
            }
            int count = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
            Array.Copy(data, dataOffset, buffer, bufferOffset, count);
            return count;
        }
    }
}
