// Stand-in for System.Data.OleDb.OleDbFactory (the Jet/OleDb provider factory), registered in the
// configuration file for the invariant name System.Data.OleDb; Mono's own OleDb classes throw
// NotImplementedException.
using System.Configuration;
using System.Data.Common;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace System.Data.OleDb
{
    /// <summary>
    /// Creates the stand-in's connections, commands, parameters, adapters and command builders.
    /// </summary>
    public sealed class OleDbFactory : DbProviderFactory
    {
        /// <summary>
        /// The one instance that DbProviderFactories hands out.
        /// </summary>
        public static readonly OleDbFactory Instance = new OleDbFactory();

        private OleDbFactory()
        {
        }

        /// <summary>
        /// Runs when the assembly loads. DbProviderFactories lists its built-in providers first and
        /// drops a configured entry with the same invariant name, so the System.Data.OleDb entry of
        /// the configuration file is put in place of the built-in one. Mono does not hold back other
        /// threads meanwhile, so the first use of the assembly must not race a GetFactory call.
        /// </summary>
        [ModuleInitializer]
        internal static void UseConfiguredEntry()
        {
            DataTable configured = (ConfigurationManager.GetSection("system.data") as DataSet)?.Tables["DbProviderFactories"];
            DataRow[] entry = configured?.Select("InvariantName = 'System.Data.OleDb'");
            if (entry == null || entry.Length == 0)
            {
                return;
            }
            DbProviderFactories.GetFactoryClasses();
            DataTable providers = typeof(DbProviderFactories).GetField("_providerTable", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null) as DataTable;
            DataRow provider = providers?.Rows.Find("System.Data.OleDb");
            if (provider != null)
            {
                providers.Rows.Remove(provider);
                providers.Rows.Add(entry[0].ItemArray);
            }
        }

        /// <summary>
        /// Creates a connection.
        /// </summary>
        public override DbConnection CreateConnection()
        {
            return new OleDbConnection();
        }

        /// <summary>
        /// Creates a command.
        /// </summary>
        public override DbCommand CreateCommand()
        {
            return new OleDbCommand();
        }

        /// <summary>
        /// Creates a parameter.
        /// </summary>
        public override DbParameter CreateParameter()
        {
            return new OleDbParameter();
        }

        /// <summary>
        /// Creates a data adapter.
        /// </summary>
        public override DbDataAdapter CreateDataAdapter()
        {
            return new OleDbDataAdapter();
        }

        /// <summary>
        /// Creates a command builder.
        /// </summary>
        public override DbCommandBuilder CreateCommandBuilder()
        {
            return new OleDbCommandBuilder();
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Marks a method the runtime calls when the assembly loads (the attribute is new in .NET 5;
    /// the C# compiler accepts it from any assembly).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
