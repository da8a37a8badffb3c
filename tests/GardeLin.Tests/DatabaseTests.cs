/*
 * Tests the profile table and the tag log on real database files built from the schema in a new
 * temporary folder for each test. The constructor points both connection strings at that folder,
 * and Dispose deletes it. Test parallelization is turned off for the whole assembly, which keeps
 * tests that change the shared Settings.Default values from overlapping.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using GardeLin;
using GardeLin.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GardeLin.Tests
{
    /// <summary>Profiles and the tag log, in database files made from the schema in a temporary folder.</summary>
    public class DatabaseTests : IDisposable
    {
        /// <summary>
        /// A GUID in the folder name keeps each test's files apart from those of any other run.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "gardelin-db-" + Guid.NewGuid().ToString("N"));

        public DatabaseTests()
        {
            Directory.CreateDirectory(_dir);
            Settings.Default.DatabaseProfilesConnectionString = "Data Source=" + _dir + "/Profiles.sdf";
            Settings.Default.DatabaseLoggingConnectionString = "Data Source=" + _dir + "/Logging.sdf";
            // Creates the tables in both files before any test queries them.
            DatabaseSchema.CreateIfMissing();
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void ProfileIsInsertedListedFoundUpdatedByIdAndDeleted()
        {
            Assert.Empty(Database.GetProfileList().ToArray());
            // A new profile gets its ID from the database. Saving again with that ID updates the
            // same row instead of adding one, even after the name has changed.
            Database.SaveProfile(new Profile("Door A", 12.5, 3.25));

            Profile saved = Assert.Single(Database.GetProfileList().ToArray());
            Assert.True(saved.ID > 0);
            Assert.True(Database.ProfileExists("Door A"));
            Assert.Equal(12.5, Database.GetProfile("Door A").ApplicatorApplyPosition);

            saved.Name = "Door B";
            saved.GatePosition = 7.0;
            Database.SaveProfile(saved);
            Profile updated = Assert.Single(Database.GetProfileList().ToArray());
            Assert.Equal(saved.ID, updated.ID);
            Assert.Equal("Door B", updated.Name);
            Assert.Equal(7.0, updated.GatePosition);
            Assert.False(Database.ProfileExists("Door A"));

            // A Profile built from the name alone is enough to delete the row.
            Database.DeleteProfile(new Profile("Door B"));
            Assert.Empty(Database.GetProfileList().ToArray());
            Assert.Null(Database.GetProfile("Door B"));
        }

        [Fact]
        public void TagEventIsLoggedWithWriteAndReadTimesAdded()
        {
            DateTime at = new DateTime(2026, 3, 4, 5, 6, 7);
            Database.LogTagEvent("TAG-1", "Verified", "", 2, 120, 35, at);

            DataRow row = Assert.Single(Machine.TagLog("TagData, ResultCode, WriteAttempts, ProcessTimeMS, Time_Stamp").Rows.Cast<DataRow>());
            Assert.Equal("TAG-1", row["TagData"]);
            Assert.Equal("Verified", row["ResultCode"]);
            Assert.Equal(2L, Convert.ToInt64(row["WriteAttempts"]));
            // ProcessTimeMS is stored as the write time plus the read time, 120 + 35 = 155, not as
            // either value on its own.
            Assert.Equal(155L, Convert.ToInt64(row["ProcessTimeMS"]));
            Assert.Equal(at, Convert.ToDateTime(row["Time_Stamp"]));
        }

        [Fact]
        public void QueryOnADatabaseWithoutTheTablesThrows()
        {
            // Points profiles at a file the schema step never created, so the table is missing and
            // the error message names it.
            Settings.Default.DatabaseProfilesConnectionString = "Data Source=" + _dir + "/Empty.sdf";
            Exception e = Assert.ThrowsAny<Exception>(() => Database.GetProfileList());
            Assert.Contains("PROFILETABLE", e.Message);
        }
    }
}
