// Stands in for Microsoft SQL Server Compact's System.Data.SqlServerCe, which is not served.
// Only the members GardeLin's Database calls; each hands on to Mono.Data.Sqlite, so the
// database file named by "Data Source" is an SQLite file.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// A connection to the file the connection string's Data Source names; |DataDirectory|
    /// stands for the AppDomain's DataDirectory, or its base folder when that is not set.
    /// </summary>
    public sealed class SqlCeConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;
        private readonly string _dataSource;

        public SqlCeConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            string dir = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
            _dataSource = builder["Data Source"].ToString().Replace("|DataDirectory|", dir.TrimEnd('/', '\\') + "/");
            Inner = new SqliteConnection("Data Source=" + _dataSource);
        }

        /// <summary>The database file's path.</summary>
        public string DataSource { get { return _dataSource; } }

        /// <summary>A missing file is created empty, as SQLite does.</summary>
        public void Open() { Inner.Open(); }
        public void Close() { Inner.Close(); }
        public void Dispose() { Inner.Dispose(); }
    }

    public sealed class SqlCeParameter
    {
        public SqlCeParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    public sealed class SqlCeParameterCollection : Collections.Generic.List<SqlCeParameter>
    {
        public SqlCeParameter Add(string parameterName, object value)
        {
            SqlCeParameter p = new SqlCeParameter(parameterName, value);
            Add(p);
            return p;
        }
    }

    public sealed class SqlCeCommand
    {
        private readonly SqlCeParameterCollection _parameters = new SqlCeParameterCollection();

        public SqlCeConnection Connection { get; set; }
        public string CommandText { get; set; }
        public SqlCeParameterCollection Parameters { get { return _parameters; } }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = ToSqlite())
                return cmd.ExecuteNonQuery();
        }

        internal SqliteCommand ToSqlite()
        {
            SqliteCommand cmd = new SqliteCommand(CommandText, Connection.Inner);
            foreach (SqlCeParameter p in _parameters)
                cmd.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value ?? DBNull.Value));
            return cmd;
        }
    }

    public sealed class SqlCeDataAdapter
    {
        private readonly SqlCeCommand _selectCommand;

        public SqlCeDataAdapter(SqlCeCommand selectCommand)
        {
            _selectCommand = selectCommand;
        }

        /// <summary>Fills the rows of the select into the data set's first table.</summary>
        public int Fill(DataSet dataSet)
        {
            using (SqliteCommand cmd = _selectCommand.ToSqlite())
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(cmd))
                return adapter.Fill(dataSet);
        }
    }
}
