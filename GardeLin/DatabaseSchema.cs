#region

using System.Data.SqlServerCe;
using System.IO;
using GardeLin.Properties;

#endregion

namespace GardeLin
{
    /// <summary>
    /// Creates the database files that the connection-string settings name, from the schema
    /// that ships with GardeLin (Schema.sql, embedded), when they are missing.
    /// </summary>
    public static class DatabaseSchema
    {
        /// <summary>
        /// Call once at start, before Database is used. Files that exist are left as they are.
        /// </summary>
        public static void CreateIfMissing()
        {
            string Schema;
            using (StreamReader Reader = new StreamReader(typeof(DatabaseSchema).Assembly.GetManifestResourceStream("GardeLin.Schema.sql")))
                Schema = Reader.ReadToEnd();

            foreach (string ConnectionString in new string[] { Settings.Default.DatabaseProfilesConnectionString, Settings.Default.DatabaseLoggingConnectionString })
            {
                SqlCeConnection cn = new SqlCeConnection(ConnectionString);
                if (File.Exists(cn.DataSource))
                    continue;
                cn.Open();
                foreach (string Statement in Schema.Split(';'))
                {
                    if (Statement.Trim().Length == 0)
                        continue;
                    SqlCeCommand cmd = new SqlCeCommand();
                    cmd.Connection = cn;
                    cmd.CommandText = Statement;
                    cmd.ExecuteNonQuery();
                }
                cn.Close();
            }
        }
    }
}
