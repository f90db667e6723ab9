/*
 * Wraps the single file path given to the constructor and reads or writes the whole file as text.
 * Exceptions are logged and swallowed. ReadText returns an empty string when the path fails
 * Helpers.Utilities.ValidateFilePath, when the file does not exist, or when the read throws, so
 * callers cannot tell an empty file from a failure. WriteText does nothing when the path fails
 * validation.
 */
using IXVEVO.DisplayCenter.UI.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using IXVEVO.Displays.Log;
using System;
using System.IO;

namespace IXVEVO.DisplayCenter.UI.Helpers.Calibration.Report
{
    public class FileHandler : IFileHandler
    {
        private readonly ILogger _logger;
        private string FileName { get; set; }
        public FileHandler(string fileName)
        {
            // The logger may be null here, and the ?. in the catch blocks stops a missing logger
            // from throwing a second exception.
            _logger = App.ServiceProvider.GetService<ILogger>();
            FileName = fileName;
        }

        public string ReadText()
        {
            string fileContent = string.Empty;
            try
            {
                if (Helpers.Utilities.ValidateFilePath(FileName) && File.Exists(FileName))
                {
                    fileContent = File.ReadAllText(FileName);
                }
            }
            catch (Exception ex)
            {
                _logger?.LogException(nameof(FileHandler), ex);
            }
            return fileContent;
        }
        public void WriteText(string content)
        {
            try
            {
                if (!Helpers.Utilities.ValidateFilePath(FileName))
                {
                    return;
                }
                // File.WriteAllText creates the file or overwrites the whole of any existing
                // content.
                File.WriteAllText(FileName, content);
            }
            catch (Exception ex)
            {
                _logger?.LogException(nameof(FileHandler), ex);
            }
        }
    }
}
