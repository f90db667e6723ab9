/*
 * Keeps saved report settings in a JSON file under the local application data folder, reached
 * through one lazily created shared instance. GetReports reads the file into an in-memory
 * observable collection and caches it. SaveReport and DeleteReport change that collection by
 * calibration id and then write the whole collection back. Both work on the collection GetReports
 * loaded, so GetReports must be called first for their changes to reach the file.
 */
using IXVEVO.DisplayCenter.UI.Interfaces;
using System;
using System.IO;
using System.Collections.ObjectModel;
using IXVEVO.DisplayCenter.UI.Model.Calibration.Report;
using System.Linq;
using IXVEVO.Displays.Log;
using Microsoft.Extensions.DependencyInjection;

namespace IXVEVO.DisplayCenter.UI.Helpers.Calibration.Report;

/// <summary>
/// Manages report configurations storage and retrieval.
/// </summary>
public class RepositoryManager
{
    private const string FILENAME = "ReportSettings.json";
    private string ReportPath;
    private ObservableCollection<ReportConfiguration> ReportConfigurations;
    private readonly ILogger _logger;

    // Use Lazy for thread-safe singleton
    private static readonly Lazy<RepositoryManager> instance =
        new(() => new RepositoryManager());

    /// <summary>
    /// Gets the singleton instance of the RepositoryManager.
    /// </summary>
    public static RepositoryManager Instance => instance.Value;
    /// <summary>
    /// Stays null when no usable folder path was found; reads then return an empty collection and
    /// writes do nothing.
    /// </summary>
    private IFileHandler fileHandler { get; set; }

    /// <summary>
    /// Initializes a new instance of RepositoryManager.
    /// </summary>
    private RepositoryManager()
    {
        // The logger is fetched before the path is built because GetLocalDataPath logs through it.
        _logger = App.ServiceProvider.GetService<ILogger>();
        try
        {
            if (FILENAME.Equals(FILENAME))
            {
                // If GetLocalDataPath returns null, Path.Combine throws ArgumentNullException, the
                // catch logs it, and fileHandler stays null.
                ReportPath = Path.Combine(GetLocalDataPath(), FILENAME);
                fileHandler = new FileHandler(ReportPath);
            }
        }
        catch (Exception ex)
        {
            _logger.LogException(nameof(FileHandler), ex);
        }
    }

    /// <summary>
    /// Gets the local data path for the application.
    /// </summary>
    /// <returns>The local data path or null if not available.</returns>
    private string GetLocalDataPath()
    {
        string path = string.Empty;
        try
        {
            path = Windows.Storage.ApplicationData.Current.LocalFolder.Path;
        }
        catch (Exception ex)
        {
            _logger?.LogException(ex);
        }
        try
        {
            path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }
        catch (Exception ex)
        {
            _logger?.LogException(ex);
        }

        // A blank path, or one rejected by Utilities.ValidateFilePath, yields null rather than a
        // string.
        if (string.IsNullOrWhiteSpace(path) || !Helpers.Utilities.ValidateFilePath(path))
        {
            return null;
        }

        return path;
    }

    /// <summary>
    /// Gets the reports from storage.
    /// </summary>
    /// <returns>The collection of report configurations.</returns>
    public ObservableCollection<ReportConfiguration> GetReports()
    {
        try
        {
            if (fileHandler == null)
            {
                return new ObservableCollection<ReportConfiguration>();
            }
            var jsonString = fileHandler.ReadText();
            // The file is read on every call, but it is parsed only while the cache is missing or
            // empty; once entries exist, the cached collection is returned and the new text is not
            // used.
            if (ReportConfigurations is null || ReportConfigurations.Count == 0)
            {
                ReportConfigurations = JsonHelper.Deserialize<ObservableCollection<ReportConfiguration>>(jsonString);
                if (ReportConfigurations == null)
                {
                    // A null deserialization result becomes an empty collection, so AddReport has
                    // a list to add to.
                    ReportConfigurations = new ObservableCollection<ReportConfiguration>();
                }
            }

            foreach (ReportConfiguration item in ReportConfigurations)
            {
                // Selection is reset on every read, so callers start with no report selected.
                item.IsSelected = false;
            }
        }
        catch (Exception ex)
        {
            _logger.LogException("RepositoryManager: Get Reports: ", ex);
        }

        return ReportConfigurations;
    }

    /// <summary>
    /// Saves a report configuration.
    /// </summary>
    /// <param name="configuration">The configuration to save.</param>
    public void SaveReport(ReportConfiguration configuration)
    {
        AddReport(configuration);
        SaveRepo();
    }

    /// <summary>
    /// Deletes a report configuration.
    /// </summary>
    /// <param name="configuration">The configuration to delete.</param>
    public void DeleteReport(ReportConfiguration configuration)
    {
        RemoveReport(configuration);
        SaveRepo();
    }

    /// <summary>
    /// Adds a report configuration in memory.
    /// </summary>
    /// <param name="configuration">The configuration to add.</param>
    private void AddReport(ReportConfiguration configuration)
    {
        // Entries are keyed by CalibrationId, so saving an id that already exists replaces the old
        // entry instead of adding a duplicate.
        var reportConfig = ReportConfigurations?.FirstOrDefault(x => x.CalibrationId == configuration.CalibrationId);
        if (reportConfig != null)
        {
           // Setting through the indexer keeps the entry's position and raises a single Replace
           // notification for bound views.
           ReportConfigurations[ReportConfigurations.IndexOf(reportConfig)] = configuration;
        }
        else
        {
            ReportConfigurations?.Add(configuration);
        }
    }

    /// <summary>
    /// Removes a report configuration in memory.
    /// </summary>
    /// <param name="configuration">The configuration to remove.</param>
    private void RemoveReport(ReportConfiguration configuration)
    {
        // Matches by CalibrationId, so a different object with the same id removes the stored
        // entry; an unknown id changes nothing, but the file is still rewritten.
        var reportConfig = ReportConfigurations?.FirstOrDefault(x => x.CalibrationId == configuration.CalibrationId);
        if (reportConfig != null)
        {
            ReportConfigurations.Remove(reportConfig);
        }
    }

    /// <summary>
    /// Saves the report configurations in memory to the selected storage.
    /// </summary>
    private void SaveRepo()
    {
        // The whole collection is serialized each time, so the file mirrors the in-memory list
        // after a save or delete.
        var strJson = JsonHelper.Serialize(ReportConfigurations);
        fileHandler?.WriteText(strJson);
    }
}
