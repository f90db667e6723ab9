/*
 * Writes through NLogFileLogger into fresh temp folders and reads the log file back to check its
 * header, its entry format and which levels get through.
 */
using IXVEVO.Displays.Log;
using System;
using System.Diagnostics.Tracing;
using System.IO;
using Xunit;

namespace IXVEVO.DisplayCenter.Tests
{
    public class FileLoggerTests
    {
        /// <summary>
        /// A Guid per call gives each logger its own file, so entries from other tests cannot
        /// match.
        /// </summary>
        private static string NewFolder() =>
            Path.Combine(Path.GetTempPath(), "ixvevo-log-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void TheLogFileStartsWithTheHeaderAndHoldsTheEntries()
        {
            string folder = NewFolder();
            // The arguments are the folder, the file name, the level, the debug flag and the
            // header text that starts the file.
            var logger = new NLogFileLogger(folder, "HPDCLog.log", EventLevel.LogAlways, false, "-- header --\r\n");

            logger.WriteLog("MainWindow", EventLevel.Error, "monitor not found");
            logger.LogException(new InvalidOperationException("lost"));

            string text = File.ReadAllText(Path.Combine(folder, "HPDCLog.log"));
            Assert.StartsWith("-- header --\r\n", text);
            // An entry is written as the upper-case level, then " | ", then the source in brackets
            // and the message.
            Assert.Contains("ERROR | [MainWindow] monitor not found", text);
            Assert.Contains("System.InvalidOperationException: lost", text);
        }

        [Fact]
        public void DebugModeWritesTheEntriesUpToItsLevelAndOtherwiseOnlyWarningsAndWorse()
        {
            string plainFolder = NewFolder(), debugFolder = NewFolder();
            // Debug is off, so even with the Verbose level only Warning and worse get written.
            var plain = new NLogFileLogger(plainFolder, "a.log", EventLevel.Verbose, false, "");
            // Debug is on at Informational: "informed" is written and the more detailed Verbose
            // entry is not.
            var debug = new NLogFileLogger(debugFolder, "a.log", EventLevel.Informational, true, "");

            foreach (var logger in new[] { plain, debug })
            {
                logger.WriteLog(EventLevel.Warning, "warned");
                logger.WriteLog(EventLevel.Informational, "informed");
                logger.WriteLog(EventLevel.Verbose, "detailed");
            }

            string plainText = File.ReadAllText(Path.Combine(plainFolder, "a.log"));
            string debugText = File.ReadAllText(Path.Combine(debugFolder, "a.log"));
            Assert.Contains("warned", plainText);
            Assert.DoesNotContain("informed", plainText);
            Assert.Contains("informed", debugText);
            Assert.DoesNotContain("detailed", debugText);
        }
    }
}
