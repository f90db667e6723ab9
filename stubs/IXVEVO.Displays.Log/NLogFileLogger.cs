/*
 * Stand-in for the file logger of the maker's logging library (IXVEVO.Displays.Log.dll): writes
 * the header given at its creation, then one line per entry, into a log file, through NLog.
 * Without debug mode, only warnings, errors and critical entries are written; in debug mode, the
 * entries up to the level given (LogAlways: every entry).
 */
using NLog;
using NLog.Config;
using NLog.Targets;
using System;
using System.Diagnostics.Tracing;
using System.IO;

namespace IXVEVO.Displays.Log
{
    public class NLogFileLogger : ILogger
    {
        private readonly string _filePath;
        private readonly string _header;
        private readonly EventLevel _level;
        private readonly Logger _logger;

        public NLogFileLogger(string folder, string fileName, EventLevel level, bool isDebugMode, string header)
        {
            Directory.CreateDirectory(folder);
            _filePath = Path.Combine(folder, fileName);
            _header = header ?? string.Empty;
            _level = isDebugMode ? level : EventLevel.Warning;
            File.AppendAllText(_filePath, _header);

            var target = new FileTarget("file")
            {
                FileName = _filePath,
                Layout = "${longdate} | ${level:uppercase=true} | ${message}",
                KeepFileOpen = false
            };
            var configuration = new LoggingConfiguration();
            configuration.AddRuleForAllLevels(target);
            var factory = new LogFactory { Configuration = configuration };
            _logger = factory.GetLogger(fileName);
        }

        public void Clean()
        {
            File.WriteAllText(_filePath, _header);
        }

        public void LogException(string source, Exception ex)
        {
            Write(EventLevel.Error, $"[{source}] {ex}");
        }

        public void LogException(Exception ex)
        {
            Write(EventLevel.Error, ex?.ToString());
        }

        public void WriteLog(string source, EventLevel logType, string message)
        {
            WriteLog(logType, $"[{source}] {message}");
        }

        public void WriteLog(EventLevel logType, string message)
        {
            if (_level == EventLevel.LogAlways || logType <= _level)
                Write(logType, message);
        }

        private void Write(EventLevel logType, string message)
        {
            LogLevel level = logType switch
            {
                EventLevel.Critical => LogLevel.Fatal,
                EventLevel.Error => LogLevel.Error,
                EventLevel.Warning => LogLevel.Warn,
                EventLevel.Verbose => LogLevel.Debug,
                _ => LogLevel.Info
            };
            _logger.Log(new LogEventInfo(level, _logger.Name, message));
        }
    }
}
