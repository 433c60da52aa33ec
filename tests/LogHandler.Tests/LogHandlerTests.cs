/*
 * Tests CLogHandler's logging paths end to end. Entries reach files through a writer that runs
 * apart from the caller, so tests poll with WaitForText and read with sharing that lets the writer
 * keep appending. Several failure cases are expected to land in the default Logs\EventLog.txt
 * beside the test assembly: a bad or unwritable log name, an unopened database connection, a
 * failing event source. Two of those tests also check for a reason banner. Each such test tags its
 * entry with a fresh GUID marker, so entries from other tests or runs in that shared file cannot
 * match.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace LogHandler.Tests
{
    /// <summary>One class, so the tests run one at a time: StopLogging's flag is shared.</summary>
    public class LogHandlerTests
    {
        /// <summary>
        /// The fallback file that several tests search, kept under the test run's base folder and
        /// growing across runs.
        /// </summary>
        private static readonly string DefaultLog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", "EventLog.txt");

        private static string WaitForText(string path, string marker, int ms = 5000)
        {
            // Polls every 100 ms up to ms in total (50 checks for the default 5000) and returns as
            // soon as the text contains marker. On timeout it returns whatever the file holds, or
            // "" if the file never appeared, so the caller's assertion reports the miss.
            for (int i = 0; i < ms / 100; i++, Thread.Sleep(100))
            {
                if (File.Exists(path))
                {
                    string text = ReadShared(path);
                    if (text.Contains(marker)) return text;
                }
            }
            return File.Exists(path) ? ReadShared(path) : "";
        }

        /// <summary>Reads the log as the writer shares it: File.ReadAllText would refuse the writer's append meanwhile.</summary>
        private static string ReadShared(string path)
        {
            using (var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd();
        }

        private static string NewTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "lh-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ConsoleProgramWritesTheSampleAndEndsAfterEnter()
        {
            // Runs the logging assembly itself as a console program through mono, with standard
            // input redirected so the test can press Enter.
            string exe = typeof(CLogHandler).Assembly.Location;
            var info = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardInput = true };
            string log = Path.Combine(Path.GetDirectoryName(exe), "Logs", "EventLog.txt");
            // Counts occurrences of the sample text "Err Des1c" in the log beside the executable.
            // Splitting gives one more piece than there are occurrences, and a missing file counts
            // as 0.
            Func<int> samples = () => File.Exists(log) ? File.ReadAllText(log).Split(new[] { "Err Des1c" }, StringSplitOptions.None).Length - 1 : 0;
            // That log persists across runs, so the result is compared with the count taken before
            // the start.
            int before = samples();
            using (Process process = Process.Start(info))
            {
                // Enter at once: the entry queued just before StopLogging is still written.
                process.StandardInput.WriteLine();
                Assert.True(process.WaitForExit(10000), "the program did not end after Enter");
            }
            // Exactly one new sample entry, even though Enter arrived at once.
            Assert.Equal(before + 1, samples());
        }

        [Fact]
        public void FileModeAppendsToLogNameAndStopLoggingEndsTheWriter()
        {
            string file = Path.Combine(NewTempDir(), "app.log");
            // UserName is given with spaces around it, and the log shows it trimmed as "user1".
            var handler = new CLogHandler { enLogMode = CLogHandler.LogMode.WriteToFile, LogName = file, UserName = " user1 " };
            // WriteLog returns 0 once the entry is accepted; the nested exceptions yield both an
            // Inner Exception and a System Exception line.
            Assert.Equal(0, handler.WriteLog("Src", "Module", "High", "42", "first entry", new Exception("outer", new Exception("inner"))));
            string text = WaitForText(file, "first entry");
            Assert.Contains("User/Machine Name    : user1 / ", text);
            Assert.Contains("Inner Exception      : inner", text);
            Assert.Contains("System Exception     : outer", text);

            CLogHandler.StopLogging();
            // The first pause lets the writer see the stop before the next write; the second gives
            // a late entry time to appear if it were still written.
            Thread.Sleep(400);
            handler.WriteLog("Src", "Module", "High", "43", "after stop", null);
            Thread.Sleep(500);
            Assert.DoesNotContain("after stop", File.ReadAllText(file));
        }

        [Fact]
        public void UnwritableFolderFallsBackToTheDefaultFile()
        {
            string dir = NewTempDir();
            // A read-only folder makes creating app.log fail, so the entry must go to the default
            // file and nothing is created in the folder.
            File.SetAttributes(dir, FileAttributes.ReadOnly);
            string marker = "ro-" + Guid.NewGuid().ToString("N");
            new CLogHandler { LogName = Path.Combine(dir, "app.log") }.WriteLog("Src", "Module", "Low", "1", marker, null);
            Assert.Contains(marker, WaitForText(DefaultLog, marker));
            Assert.False(File.Exists(Path.Combine(dir, "app.log")));
        }

        [Fact]
        public void ALogNameThatIsAFolderFallsBackToTheDefaultFile()
        {
            string dir = NewTempDir();
            string marker = "dir-" + Guid.NewGuid().ToString("N");
            // LogName names an existing directory, which cannot be opened as a file.
            new CLogHandler { LogName = dir }.WriteLog("Src", "Module", "Low", "1", marker, null);
            Assert.Contains(marker, WaitForText(DefaultLog, marker));
        }

        [Fact]
        public void AFolderThatCannotBeMadeFallsBackToTheDefaultFile()
        {
            // A plain file named "taken" sits where the log's parent folder would have to be, so
            // the Logs folder cannot be created under it.
            string file = Path.Combine(NewTempDir(), "taken");
            File.WriteAllText(file, "");
            string marker = "mk-" + Guid.NewGuid().ToString("N");
            new CLogHandler { LogName = Path.Combine(file, "Logs", "app.log") }.WriteLog("Src", "Module", "Low", "1", marker, null);
            Assert.Contains(marker, WaitForText(DefaultLog, marker));
        }

        [Fact]
        public void AWriteThatFailsLeavesTheWriterRunning()
        {
            string file = Path.Combine(NewTempDir(), "app.log");
            var handler = new CLogHandler { LogName = file };
            // FileShare.None holds the file exclusively, so the first write fails while the stream
            // is open. The second, after disposal, must still be written, showing the writer
            // survived the failure.
            using (new FileStream(file, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
            {
                handler.WriteLog("Src", "Module", "Low", "1", "while locked", null);
                Thread.Sleep(500);
            }
            handler.WriteLog("Src", "Module", "Low", "2", "after unlock", null);
            Assert.Contains("after unlock", WaitForText(file, "after unlock"));
        }

        [Fact]
        public void DatabaseModeWithAnUnopenedConnectionWritesTheFileWithTheReason()
        {
            string marker = "db-" + Guid.NewGuid().ToString("N");
            // A SqlConnection that was never opened is passed as LogName, so writing to the
            // database fails and the entry goes to the default file.
            var handler = new CLogHandler { enLogMode = CLogHandler.LogMode.WriteToDB, DbProvider = CLogHandler.DatabaseProvider.Sql, LogName = new System.Data.SqlClient.SqlConnection() };
            handler.WriteLog("Src", "Module", "High", "7", marker, null);
            string text = WaitForText(DefaultLog, marker);
            int at = text.IndexOf(marker);
            Assert.True(at > 0, "entry not in the default file");
            // The banner must lie after the last "Error Description" found by searching back from
            // 30 characters before the marker, so it belongs to this entry rather than an earlier
            // one.
            int banner = text.LastIndexOf("Reason To Write Log in file instead of Database", at);
            Assert.True(banner > text.LastIndexOf("Error Description", at - 30), "no reason banner before the entry");
        }

        [Fact]
        public void EventLogModeWritesTheEntryAndDeleteEventLogRemovesTheLog()
        {
            // A random log name keeps runs apart; the entry is read back through EventLog and the
            // log removed at the end.
            string log = "LhTest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var handler = new CLogHandler { enLogMode = CLogHandler.LogMode.WriteToEventLog, LogName = log, EventSource = log + "Src", UserName = "user2" };
            Assert.Equal(0, handler.WriteLog("Src", "Module", "High", "9", "event entry", null));
            var entries = new EventLog(log).Entries;
            // The log is new, so this entry is its only one.
            Assert.Single(entries);
            Assert.Contains("Error Description : event entry", entries[0].Message);
            Assert.Equal(EventLogEntryType.Error, entries[0].EntryType);

            // The name is passed padded with spaces; DeleteEventLog trims it, returns 0, and the
            // log no longer exists.
            Assert.Equal(0, handler.DeleteEventLog(" " + log + " "));
            Assert.False(EventLog.Exists(log));
        }

        [Fact]
        public void EventLogFailureWritesTheFileWithTheReason()
        {
            string marker = "ev-" + Guid.NewGuid().ToString("N");
            // An empty EventSource makes the event-log write fail, so the entry goes to the
            // default file after a reason banner naming EventLog.
            new CLogHandler { enLogMode = CLogHandler.LogMode.WriteToEventLog, LogName = "LhTestFail", EventSource = "" }.WriteLog("Src", "Module", "High", "8", marker, null);
            string text = WaitForText(DefaultLog, marker);
            Assert.True(text.LastIndexOf("Reason To Write Log in file instead of EventLog", text.IndexOf(marker)) > 0);
        }

        [Theory]
        [InlineData("Application")]
        [InlineData(" security ")]
        [InlineData("SYSTEM")]
        public void DeleteEventLogRefusesTheSystemLogs(string name)
        {
            // The three names differ in case and surrounding spaces, and each must be refused.
            // Assert.Throws requires exactly System.Exception, whose message starts as shown.
            Exception error = Assert.Throws<Exception>(() => new CLogHandler().DeleteEventLog(name));
            Assert.StartsWith("Access denied to delete systems", error.Message);
        }
    }
}
