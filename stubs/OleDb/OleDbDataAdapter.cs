// Stand-in for System.Data.OleDb.OleDbDataAdapter and OleDbCommandBuilder: DataSet fill and update
// over the stand-in's commands; the builder writes "?" parameters, as Jet's does.
using System.Data.Common;

namespace System.Data.OleDb
{
    /// <summary>
    /// Fills and updates DataSets through OleDbCommands.
    /// </summary>
    public sealed class OleDbDataAdapter : DbDataAdapter
    {
        internal event EventHandler<RowUpdatingEventArgs> RowUpdating;

        /// <summary>
        /// Tells the command builder that a row is about to be written.
        /// </summary>
        protected override void OnRowUpdating(RowUpdatingEventArgs value)
        {
            RowUpdating?.Invoke(this, value);
        }
    }

    /// <summary>
    /// Builds INSERT, UPDATE and DELETE commands from the adapter's SELECT command.
    /// </summary>
    public sealed class OleDbCommandBuilder : DbCommandBuilder
    {
        /// <summary>
        /// The parameters take their types from the values the rows carry. The builder reuses its
        /// parameters by position when it builds the command again for the columns a row changed,
        /// so the type an earlier build gave one (Int32 for an is-null test) is cleared here, where
        /// Jet's builder sets the column's own type.
        /// </summary>
        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
        {
            parameter.ResetDbType();
        }

        /// <summary>
        /// The name of the parameter with the given number.
        /// </summary>
        protected override string GetParameterName(int parameterOrdinal)
        {
            return "@p" + parameterOrdinal;
        }

        /// <summary>
        /// The name of the parameter for the given column.
        /// </summary>
        protected override string GetParameterName(string parameterName)
        {
            return "@" + parameterName;
        }

        /// <summary>
        /// Jet parameters are positional: "?".
        /// </summary>
        protected override string GetParameterPlaceholder(int parameterOrdinal)
        {
            return "?";
        }

        /// <summary>
        /// Follows the adapter's row updates while the adapter is this builder's.
        /// </summary>
        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            OleDbDataAdapter oleDbAdapter = (OleDbDataAdapter)adapter;
            if (adapter == DataAdapter)
            {
                oleDbAdapter.RowUpdating -= OnRowUpdating;
            }
            else
            {
                oleDbAdapter.RowUpdating += OnRowUpdating;
            }
        }

        private void OnRowUpdating(object sender, RowUpdatingEventArgs e)
        {
            RowUpdatingHandler(e);
        }
    }
}
