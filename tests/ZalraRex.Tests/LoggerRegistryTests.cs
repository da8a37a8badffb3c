/*
 * Checks Logger, which appends lines to named log files, and RegistryEditor, which writes and
 * reads values under a registry key. The logger tests use random eight-character names so runs do
 * not collide, and they remove what they create. The registry tests share one test key, which
 * Dispose deletes after each test because xUnit builds a new instance per test.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace ZalraRex.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void WriteAppendsToNamedLogInLogsFolderBesideAssembly()
        {
            // The name is written once without and once with the .log extension. Both lines land
            // in the same file under Logs, so the extension is added only when it is missing.
            string name = "zrx" + Guid.NewGuid().ToString("N").Substring(0, 8), file = Rig.LowerAppDir() + "/Logs/" + name + ".log";
            try
            {
                Logger.Write(name, "first", false);
                Logger.Write(name + ".log", "second");
                Assert.Equal(new[] { "first", "second" }, File.ReadAllLines(file));
            }
            finally { Rig.Clean(file); }
        }

        [Fact]
        public void PathIsJoinedAsGivenAndFileErrorsAreSwallowed()
        {
            string dir = Path.Combine(Path.GetTempPath(), "zrx" + Guid.NewGuid().ToString("N").Substring(0, 8)) + "/";
            try
            {
                // With a directory argument, the file path is the directory text followed by the
                // name, with no separator and no extension added: dir + "run-" and "a" give run-a.
                // The missing directory gets created, since the read succeeds.
                Logger.Write("a", dir + "run-", "x");
                Assert.Equal("x", File.ReadAllText(dir + "run-a").Trim());
                // A directory already named b stands where the log file would go, so the write
                // cannot succeed. Write must still return without throwing.
                Directory.CreateDirectory(dir + "b");
                Logger.Write("b", dir, "y");
            }
            finally { Directory.Delete(dir, true); }
        }
    }

    public class RegistryEditorTests : IDisposable
    {
        const string Path = @"SOFTWARE\ZalraRexTests";

        /// <summary>Deletes the test-only key (Mono keeps the registry in files under ~/.mono).</summary>
        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(Path, false);
            // SOFTWARE is also removed once it is left empty, so the tests leave no keys behind.
            using (var sw = Registry.LocalMachine.OpenSubKey("SOFTWARE"))
                if (sw.SubKeyCount == 0 && sw.ValueCount == 0) Registry.LocalMachine.DeleteSubKey("SOFTWARE");
        }

        [Fact]
        public void WrittenKeysReadBack()
        {
            int n = 0;
            string s = null;
            RegistryEditor.WriteKey(Path, "Count", 42);
            RegistryEditor.WriteKey(Path, "Line", "North");
            RegistryEditor.ReadKey(Path, "Count", ref n, 0);
            RegistryEditor.ReadKey(Path, "Line", ref s, "");
            Assert.Equal(42, n);
            Assert.Equal("North", s);
        }

        [Fact]
        public void ReadingMissingValueStoresDefaultAndNonNumberIsAnError()
        {
            int n = 0;
            // The first read of the missing value stores and returns the default 7. The second
            // read finds the stored value and ignores the default 9.
            RegistryEditor.ReadKey(Path, "Speed", ref n, 7);
            RegistryEditor.ReadKey(Path, "Speed", ref n, 9);
            Assert.Equal(7, n);
            // A string stored under a value read as int makes ReadKey throw a TraceException that
            // names the value.
            RegistryEditor.WriteKey(Path, "Speed", "fast");
            var e = Assert.Throws<TraceException>(() => RegistryEditor.ReadKey(Path, "Speed", ref n, 9));
            Assert.Contains("Error reading registry key: Speed", e.Message);
        }
    }
}
