/*
 * Reads and writes machine profiles in one SQL Server Compact database and appends tag events to a
 * second, logging database, picking between the two connection strings from Settings. Profile
 * reads go through DoQuery, which opens a connection, fills a DataSet and closes it again, so
 * callers work on disconnected rows in Tables[0]. Writes build their own commands. Every method
 * opens and closes its own connection, so no connection is shared between calls. Failures in the
 * profile methods and in DoQuery are written to the database trace as errors and then rethrown to
 * the caller.
 */
#region

using System;
using System.Data;
using System.Data.SqlServerCe;
using GardeLin.Properties;
using ZalraRex;
using System.Diagnostics;

#endregion

namespace GardeLin
{
	/// <summary>
	/// This class will handle all retrieval and storage of data to the databases
	/// </summary>
	public class Database
	{
        /// <summary>
        /// Builds one Profile per row of PROFILETABLE, in the order the query returns them; an
        /// empty table gives an empty list rather than null.
        /// </summary>
        public static ItemList<Profile> GetProfileList()
        {
            ItemList<Profile> returnValue = new ItemList<Profile>();

            DataSet RowResults = DoQuery("SELECT ID, Name, ApplyPosition, GatePosition FROM PROFILETABLE");

            foreach (DataRow row in RowResults.Tables[0].Rows)
                returnValue.Add(new Profile(Convert.ToInt32(row["ID"]), 
                        row["Name"].ToString(), 
                        Convert.ToDouble(row["ApplyPosition"]),
                        Convert.ToDouble(row["GatePosition"])));
            return returnValue;
        }

        public static bool ProfileExists(string ProfileName)
        {
            // A null name is sent as an empty string so the parameter always carries a value; any
            // matching row makes the result true.
            DataSet DS = DoQuery("SELECT ID, Name, ApplyPosition, GatePosition FROM PROFILETABLE WHERE Name = @Name",
                                 new SqlCeParameter("@Name", ProfileName ?? string.Empty));
            return (DS.Tables[0].Rows.Count > 0);
        }

        public static bool ProfileExists(int ID)
        {
            // SaveProfile uses this ID check to choose between UPDATE and INSERT.
            DataSet DS = DoQuery("SELECT ID, Name, ApplyPosition, GatePosition FROM PROFILETABLE WHERE ID = " + ID);
            return (DS.Tables[0].Rows.Count > 0);
        }

        public static Profile GetProfile(string ProfileName)
        {
            DataSet DS = DoQuery("SELECT ID, Name, ApplyPosition, GatePosition FROM PROFILETABLE WHERE Name = @Name",
                                 new SqlCeParameter("@Name", ProfileName ?? string.Empty));
            // Only the first matching row becomes a Profile; with no match the loop body never
            // runs and null is returned.
            foreach (DataRow row in DS.Tables[0].Rows)
                return new Profile(Convert.ToInt32(row["ID"]),
                                   row["Name"].ToString(),
                                   Convert.ToDouble(row["ApplyPosition"]),
                                   Convert.ToDouble(row["GatePosition"]));
            return null;
        }

        public static void DeleteProfile(Profile Prof)
        {
            SqlCeConnection cn = new SqlCeConnection(Settings.Default.DatabaseProfilesConnectionString);
            try
            {
                cn.Open();
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = cn;
                // Rows are matched by name, not ID, so every row sharing Prof.Name is removed.
                cmd.CommandText = "DELETE FROM PROFILETABLE WHERE Name = @Name";
                cmd.Parameters.Add("@Name", Prof.Name ?? string.Empty);
                cmd.ExecuteNonQuery();
            }
            catch (Exception Caught)
            {
                // The error is traced and then rethrown, so callers still see the failure; finally
                // closes the connection either way.
                new TraceEntry("DeleteProfile Error: " + Caught.Message, TraceLevel.Error, Settings.Default.DatabaseTracingName);
                throw Caught;
            }
            finally
            {
                cn.Close();
            }
        }

        public static void SaveProfile(Profile Prof)
        {
            SqlCeConnection cn = new SqlCeConnection(Settings.Default.DatabaseProfilesConnectionString);
            try
            {
                // The existence check runs on its own connection through DoQuery before this
                // connection is opened.
                bool ProfileExist = ProfileExists(Prof.ID);
                cn.Open();
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = cn;

                // An existing ID is updated in place; otherwise the row is inserted without an ID
                // column, so Prof.ID is not written and the stored ID comes from the table.
                if (ProfileExist)
                {
                    cmd.CommandText = "UPDATE PROFILETABLE SET Name = @Name, ApplyPosition = @ApplyPosition, GatePosition = @GatePosition WHERE ID = @ID";
                    cmd.Parameters.Add("@ID", Prof.ID);
                }
                else
                    cmd.CommandText = "INSERT INTO PROFILETABLE (Name, ApplyPosition, GatePosition) VALUES (@Name, @ApplyPosition, @GatePosition)";

                cmd.Parameters.Add("@Name", Prof.Name);
                cmd.Parameters.Add("@ApplyPosition", Prof.ApplicatorApplyPosition);
                cmd.Parameters.Add("@GatePosition", Prof.GatePosition);

                cmd.ExecuteNonQuery();
            }
            catch (Exception Caught)
            {
                new TraceEntry("SaveProfile Error: " + Caught.Message, TraceLevel.Error, Settings.Default.DatabaseTracingName);
                throw Caught;
            }
            finally
            {
                cn.Close();
            }
        }

        public static void LogTagEvent(string TagData, string ResultCode, string Mach1ErrorCode, int WriteAttempts, int ProcessTimeWriteMS, int ProcessTimeReadMS, DateTime TimeStamp)
        {
            // Tag events go to the logging database, not the profiles one.
            SqlCeConnection cn = new SqlCeConnection(Settings.Default.DatabaseLoggingConnectionString);
            cn.Open();
            // There is no catch here, so errors reach the caller without a trace entry; the
            // connection is still closed.
            try
            {
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = cn;
                cmd.CommandText = "INSERT INTO LOGGINGTABLE (TagData, ResultCode, Mach1ErrorCode, WriteAttempts, ProcessTimeMS, Time_Stamp) VALUES (@TagData, @ResultCode, @Mach1ErrorCode, @WriteAttempts, @ProcessTimeMS, @Time_Stamp)";

                cmd.Parameters.Add("@TagData", TagData);
                cmd.Parameters.Add("@ResultCode", ResultCode);
                cmd.Parameters.Add("@Mach1ErrorCode", Mach1ErrorCode);
                cmd.Parameters.Add("@WriteAttempts", WriteAttempts);
                // Write and read times are summed into one column: 120 ms writing plus 30 ms
                // reading is stored as 150.
                cmd.Parameters.Add("@ProcessTimeMS", ProcessTimeWriteMS + ProcessTimeReadMS);
                cmd.Parameters.Add("@Time_Stamp", TimeStamp);

                cmd.ExecuteNonQuery();
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// Shorthand that always targets the profiles database.
        /// </summary>
        private static DataSet DoQuery(string query, params SqlCeParameter[] Parameters)
        {
            return DoQuery(query, true, Parameters);
        }

        private static DataSet DoQuery(string query, bool ProfileTable, params SqlCeParameter[] Parameters)
        {
            // Defaults to the logging database; passing true switches to the profiles one.
            string ConnectionString = Settings.Default.DatabaseLoggingConnectionString;
            if (ProfileTable)
                ConnectionString = Settings.Default.DatabaseProfilesConnectionString;
            SqlCeConnection cn = new SqlCeConnection(ConnectionString);
            SqlCeCommand cmd;
            DataSet DS = new DataSet();

            try
            {
                cn.Open();
                cmd = new SqlCeCommand();
                cmd.CommandText = query;
                cmd.Connection = cn;
                // A call with no parameters passes an empty array; the null check covers an
                // explicit null.
                if (Parameters != null)
                    foreach (SqlCeParameter Parameter in Parameters)
                        cmd.Parameters.Add(Parameter);

                SqlCeDataAdapter DataAdap = new SqlCeDataAdapter(cmd);
                // Fill adds the result as Tables[0], which every caller reads; the DataSet stays
                // usable after the connection is closed.
                DataAdap.Fill(DS);
            }
            catch (Exception Caught)
            {
                new TraceEntry("DoQuery Error: " + Caught.Message, TraceLevel.Error, Settings.Default.DatabaseTracingName);
                throw Caught;
            }
            finally
            {
                cn.Close();
            }
            return DS;
        }
	}
}
