/*
 * Downloads a device catalog and the simulation XML files it lists from the location in Path, then
 * builds a SimulatedDevice from the entries that pass validation. StartDownloadSimulatedDeviceFile
 * hands the work to a BackgroundWorker, which checks the catalog can be reached, deserializes it,
 * downloads every listed simulation file at once, keys the results by UI name and keeps those
 * whose IsValid returns true. When a download fails or is cancelled, the helpers write the shared
 * downloadStatus field directly, and the worker reads that field before it builds a result. The
 * completion handler then assigns the DownloadStatus property, and that assignment is what
 * publishes the final status to CalibrationStatusNotifier. Each progress callback checks the
 * connection again and cancels both the web request and the worker if the connection is lost.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using IXVEVO.ExternalControl.Log;
using IXVEVO.ExternalDisplayControl.ColorCalibration.Common;
using IXVEVO.ExternalDisplayControl.ColorCalibration.SimDeviceConfig;
using System.ComponentModel;

namespace IXVEVO.ExternalDisplayControl.ColorCalibration.Helper
{
    /// <summary>
    /// Class that downloads and creates SimulatedDevice instance.
    /// </summary>
    public class SimDeviceDownloadHandler : IDisposable
    {
        /// <summary>
        /// Taken from the CalibrationLogger singleton and shared by every instance method,
        /// including those that run on the worker thread.
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// Created anew for each run and set to null on completion, so OnDownloadProgressChanged's
        /// null check skips callbacks that arrive after a run has ended.
        /// </summary>
        private BackgroundWorker backgroundWorker;
        /// <summary>
        /// Backing field. The download helpers write it directly to record failures without sending
        /// a notification; only the property setter notifies.
        /// </summary>
        private DownloadStatus downloadStatus;

        /// <summary>
        /// Each client should have a unique path that has copy of devices.cat and respective sim.xml files
        /// </summary>
        public SimDeviceDownloadHandler() 
        {
            logger = CalibrationLogger.Instance.Logger;
            // Starts at None. If a cancelled run still holds None, the completion handler turns it
            // into UpdateError.
            downloadStatus = DownloadStatus.None;
        }

        /// <summary>
        /// Gets and sets the path of device.cat file
        /// </summary>
        public string Path
        {
            // Used as a plain prefix: "devices.cat" and each catalog file name are appended with
            // no separator, so the value must already end with the separator the location needs.
            get; set;
        }

        /// <summary>
        /// Provides information of the <see cref="StartDownloadSimulatedDeviceFile"/> status.
        /// </summary>
        public DownloadStatus DownloadStatus
        {
            get
            {
                return downloadStatus;
            }
            private set
            {
                downloadStatus = value;
                // Every assignment through this setter forwards the new value to
                // CalibrationStatusNotifier, and that includes Started as well as the final
                // result.
                FireDownloadStatucChange();
            }
        }

        /// <summary>
        /// Gets the instance of <see cref="SimulatedDevice"/> which has all the informations of the
        /// devices which can be simulated.
        /// </summary>
        public SimulatedDevice SimulatedDevice
        {
            get;
            private set;
        }

        /// <summary>
        /// Downloads the simulateddevice file from the client and gets convereted to SimulatedDevice instance.
        /// </summary>
        public void StartDownloadSimulatedDeviceFile()
        {
            // Started is published and the previous SimulatedDevice is cleared before the worker
            // begins, so readers never see an old result while a run is under way.
            DownloadStatus = DownloadStatus.Started;
            SimulatedDevice = null;
            backgroundWorker = new BackgroundWorker();
            // Needed so that OnDownloadProgressChanged can call CancelAsync on the worker when the
            // connection drops.
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.DoWork += DownloadSimulatedDeviceFilesAsync;
            backgroundWorker.RunWorkerCompleted += DownloadSimulatedDeviceCompleted;
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread and blocks on each async download through
        /// Task.Run(...).Result. The catalog is fetched first because its entries decide which
        /// simulation files to fetch. e.Result carries the status to
        /// DownloadSimulatedDeviceCompleted.
        /// </summary>
        private void DownloadSimulatedDeviceFilesAsync(object sender, DoWorkEventArgs e)
        {
            // If the catalog cannot be opened, the result is NetworkError and nothing is
            // downloaded.
            if (CheckForInternetConnection())
            {
                try
                {
                    var catDevicesConfig = Task.Run(async () =>
                    {
                        return await DownloadCatDeviceConfigAsync().ConfigureAwait(false);
                    }).Result;

                    var simDevices = Task.Run(async () =>
                    {
                        return await DownloadSimulatedDevicesAsync(catDevicesConfig).ConfigureAwait(false);
                    }).Result;

                    // The helpers swallow their exceptions and record failure in downloadStatus,
                    // so this check is how a failed file reaches the result. Example: one
                    // simulation file fails with a WebException, DownloaddataAsync sets
                    // UpdateError, and this test takes the else branch.
                    if (DownloadStatus != DownloadStatus.NetworkError && DownloadStatus != DownloadStatus.UpdateError)
                    {
                        // Initialize sim device
                        SimulatedDevice = GetSimulatedDevicesConfig(simDevices);
                        // GetSimulatedDevicesConfig returns null when no entry passed IsValid, and
                        // that case is reported as UpdateError.
                        e.Result = SimulatedDevice != null ? DownloadStatus.Successful : DownloadStatus.UpdateError;
                    }
                    else
                    {
                        e.Result = DownloadStatus.UpdateError;
                    }
                }
                catch (WebException webEx)
                {
                    e.Result = DownloadStatus.UpdateError;
                    logger.LogException(webEx);
                }
                catch (OperationCanceledException opeEx)
                {
                    // A cancellation is reported as NetworkError, the same mapping that
                    // DownloaddataAsync uses.
                    e.Result = DownloadStatus.NetworkError;
                    logger.LogException(opeEx);
                }
                catch (Exception ex)
                {
                    logger.LogException(ex);
                }
            }
            else
            {
                e.Result = DownloadStatus.NetworkError;
            }
        }

        /// <summary>
        /// Runs after DoWork has finished. On cancellation e.Result is not read, and the status
        /// keeps whatever the downloads recorded, except that None becomes UpdateError.
        /// </summary>
        private void DownloadSimulatedDeviceCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                DownloadStatus = (DownloadStatus == DownloadStatus.None) ? DownloadStatus.UpdateError : DownloadStatus;
            }
            else
            {
                // Casts the status returned by DoWork and assigns it through the property setter,
                // which sends the notification.
                DownloadStatus = (DownloadStatus)e.Result;
            }
            // Cleared so that a late progress callback cannot try to cancel a worker that has
            // already finished.
            this.backgroundWorker = null;
        }

        /// <summary>
        /// Works in two passes: it first copies the entries whose Simulation.IsValid() is true,
        /// then creates one Device per kept entry, named after its dictionary key. Returns null for
        /// null or empty input or when no entry is valid. Exceptions are logged and whatever has
        /// been built so far is returned.
        /// </summary>
        private static SimulatedDevice GetSimulatedDevicesConfig(Dictionary<string, Simulation> simDevices)
        {
            SimulatedDevice simulatedDevice = null;
            var validSimDevices = new Dictionary<string, Simulation>();
            try
            {
                // The null-conditional makes a null dictionary compare as false, so it is treated
                // like an empty one.
                if (simDevices?.Count > 0)
                {
                    foreach (var simDevice in simDevices)
                    {
                        // Validate devices.cat and the simxml filenames
                        if (simDevice.Value.IsValid())
                        {
                            validSimDevices.Add(simDevice.Key, simDevice.Value);
                        }
                    }
                }

                if (validSimDevices?.Count > 0)
                {
                    // If the device.cat entries and sim.xml files are valid
                    simulatedDevice = new SimulatedDevice();

                    foreach (var DeviceSimulation in validSimDevices)
                    {
                        // The key is the UI name that DownloadSimulatedDevicesAsync used to build
                        // the dictionary.
                        var device = new Device
                        {
                            Name = DeviceSimulation.Key,
                            SetLinearSection = DeviceSimulation.Value.SetLinearSection,
                            SimulationInfo = DeviceSimulation.Value.SimulationInfo
                        };

                        simulatedDevice.Devices.Add(device);
                    }
                }

                return simulatedDevice;
            }
            catch (Exception ex)
            {
                CalibrationLogger.Instance.Logger.LogException(ex);
                return simulatedDevice;
            }
        }

        /// <summary>
        /// Treats the catalog as reachable only if a read stream on Path + "devices.cat" can be
        /// opened; any exception is logged and gives false. It runs before the whole job, before
        /// each download and on every progress event, and each call opens its own stream.
        /// </summary>
        private bool CheckForInternetConnection()
        {
            try
            {
                using (var wc = new WebClient())
                    using (var stream = wc.OpenRead(this.Path + "devices.cat"))
                        return true;
            }
            catch (ArgumentNullException ex)
            {
                logger.LogException(ex);
                return false;
            }
            catch (WebException ex)
            {
                logger.LogException(ex);
                return false;
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
                return false;
            }
        }


        /// <summary>
        /// Returns the downloaded bytes, or null when the reachability check fails or the download
        /// throws. Failures go into the downloadStatus field without a notification, so callers
        /// only have to treat null as "skip".
        /// </summary>
        private async Task<byte[]> DownloaddataAsync(string url)
        {
            byte[] data = null;
            if (CheckForInternetConnection())
            {
                using (var webClient = new System.Net.WebClient())
                {
                    // The progress handler can cancel the download; the completion handler turns a
                    // cancellation or an error into a status.
                    webClient.DownloadProgressChanged += OnDownloadProgressChanged;
                    webClient.DownloadDataCompleted += OnDownloadDataCompleted;
                    try
                    {
                        data = await webClient.DownloadDataTaskAsync(url).ConfigureAwait(false);
                    }
                    catch (WebException ex)
                    {
                        downloadStatus = DownloadStatus.UpdateError;
                        logger.LogException(ex);
                    }
                    catch (OperationCanceledException opeEx)
                    {
                        downloadStatus = DownloadStatus.NetworkError;
                        logger.LogException(opeEx);
                    }
                    catch (Exception ex)
                    {
                        downloadStatus = DownloadStatus.UpdateError;
                        logger.LogException(ex);
                    }
                }
            }

            return data;
        }

        private void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Each progress event checks the connection again. On failure it cancels this download
            // and the worker, and the worker's completion then arrives with Cancelled set.
            if(!CheckForInternetConnection())
            {
                (sender as WebClient)?.CancelAsync();
                logger.WriteLog(EventLevel.Informational, "Network connection lost, canceled download.");
                if (backgroundWorker?.IsBusy == true)
                {
                    backgroundWorker?.CancelAsync();
                    logger.WriteLog(EventLevel.Informational, "Network connection lost, canceled background worker.");
                }
            }
        }

        /// <summary>
        /// Cancelled becomes NetworkError and an error becomes UpdateError; a successful download
        /// leaves the status as it was.
        /// </summary>
        private void OnDownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                downloadStatus = DownloadStatus.NetworkError;
            }
            else if (e.Error != null)
            {
                downloadStatus = DownloadStatus.UpdateError;
            }
        }

        /// <summary>
        /// Deserializes the downloaded catalog as CatDevicesConfig. It returns null when the
        /// download failed or the XML did not deserialize, and in that case
        /// DownloadSimulatedDevicesAsync returns an empty dictionary.
        /// </summary>
        private async Task<CatDevicesConfig> DownloadCatDeviceConfigAsync()
        {
            logger.WriteLog(EventLevel.Informational, "Downloading Devices.cat file from FTP.");
            CatDevicesConfig catDevice = null;

            MemoryStream ms = null;
            XmlReader xmlReader = null;
            try
            {
                string catDeviceFile = this.Path + "devices.cat";
                var data = await DownloaddataAsync(catDeviceFile).ConfigureAwait(false);

                if(data != null)
                {
                    ms = new MemoryStream(data);
                    using (var reader = new StreamReader(ms))
                    {
                        var xmlSerializer = new XmlSerializer(typeof(CatDevicesConfig));
                        var readerSettings = new XmlReaderSettings();
                        // With no resolver set, the reader does not fetch external entities or
                        // DTDs that the downloaded XML refers to.
                        readerSettings.XmlResolver = null;
                        xmlReader = XmlReader.Create(reader, readerSettings);
                        catDevice = (CatDevicesConfig)xmlSerializer.Deserialize(xmlReader);
                    }
                }

                if (catDevice != null)
                {
                    logger.WriteLog(EventLevel.Informational, "Downloaded Devices.cat file from FTP.");
                }
                else
                {
                    logger.WriteLog(EventLevel.Informational, "Failed to download Devices.cat file from FTP.");
                }
            }
            catch (InvalidOperationException ex)
            {
                logger.LogException(ex);
            }
            catch (ArgumentNullException ex)
            {
                logger.LogException(ex);
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
            finally
            {
                // Runs in finally so the streams are also released when deserialization throws;
                // disposing a MemoryStream a second time after the StreamReader has closed it is
                // allowed.
                ms?.Dispose();
                xmlReader?.Dispose();
            };

            return catDevice;
        }

        /// <summary>
        /// Follows the same download-then-deserialize steps for a single simulation file and
        /// returns null on any failure.
        /// </summary>
        private async Task<Simulation> DownloadSimulationAsync(string url)
        {
            Simulation sim = null;

            MemoryStream ms = null;
            XmlReader xmlReader = null;
            try
            {
                var data = await DownloaddataAsync(url).ConfigureAwait(false);

                if (data != null)
                {
                    logger.WriteLog(EventLevel.Informational, $"Downloaded SimulationDevice information of {url}.");

                    ms = new MemoryStream(data);
                    using (var reader = new StreamReader(ms))
                    {
                        var xmlSerializer = new XmlSerializer(typeof(Simulation));
                        var readerSettings = new XmlReaderSettings();
                        readerSettings.XmlResolver = null;
                        xmlReader = XmlReader.Create(reader, readerSettings);
                        sim = (Simulation)xmlSerializer.Deserialize(xmlReader);
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                logger.LogException(ex);
            }
            catch (ArgumentNullException ex)
            {
                logger.LogException(ex);
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
            finally
            {
                ms?.Dispose();
                xmlReader?.Dispose();
            };

            return sim;
        }

        /// <summary>
        /// Starts one download for each catalog entry without awaiting it, then awaits them all, so
        /// the files download concurrently while the results keep catalog order. Null results and
        /// results without a UI name are logged and skipped, and for duplicate names the first in
        /// catalog order wins. Example: if two files are both named "X", only the earlier one is
        /// kept.
        /// </summary>
        private async Task<Dictionary<string, Simulation>> DownloadSimulatedDevicesAsync(CatDevicesConfig catDevicesConfig)
        {

            var simdevices = new Dictionary<string, Simulation>();

            try
            {
                if (catDevicesConfig!= null)
                {

                    var downloadSimTask = new List<Task<Simulation>>();
                    catDevicesConfig?.Devices?.ForEach((device) =>
                    {
                        // Concatenating a null entry or a null File gives just Path as the URL.
                        string url = this.Path + device?.File;
                        downloadSimTask.Add(DownloadSimulationAsync(url));
                    });
                    
                    // WhenAll does not throw for failed files, because DownloadSimulationAsync
                    // catches its own exceptions; those files come back as null.
                    var simulation = await Task.WhenAll(downloadSimTask).ConfigureAwait(false);

                    foreach (var sim in simulation)
                    {
                        if (!string.IsNullOrEmpty(sim?.SimulationInfo?.Name?.UI))
                        {
                            if (!simdevices.ContainsKey(sim?.SimulationInfo?.Name.UI))
                            {
                                simdevices.Add(sim?.SimulationInfo?.Name?.UI, sim);
                            }
                            else
                            {
                                logger.WriteLog(EventLevel.Error, $"A device with {sim?.SimulationInfo?.Name?.UI} is already downloaded.");
                            }
                        }
                        else
                        {
                            logger.WriteLog(EventLevel.Error, $"Invalid name for Simulated device");
                        }
                    }
                }
            }
            catch (ArgumentException ex)
            {
                logger.LogException(ex);
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }

            return simdevices;
        }

        /// <summary>
        /// Called only from the DownloadStatus setter, so it always sends the value that was just
        /// stored.
        /// </summary>
        private void FireDownloadStatucChange()
        {
            CalibrationStatusNotifier.Instance.UpdateSimDeviceDownloadStatus(DownloadStatus);
        }

        /// <summary>
        /// The only resource held is the worker of a run that is still in progress.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            backgroundWorker?.Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
