/*
 * Drives a monitor settings page. On initialisation it asks the monitor, addressed by its serial
 * number, which VCP codes it supports and shows only the matching reset buttons. Export reads the
 * current value of each supported code from a fixed list and writes them as rows to export.csv in
 * a folder the user picks. Import checks the header of a chosen CSV and then replays its rows onto
 * the monitor on a BackgroundWorker, writing the SelectColorPreset row and rows with the numeric
 * IDs 1231, 256 and 255 first. OSD notifications are stopped during the import writes, and several
 * resets request a live OSD update through the same helper, while others broadcast messages
 * through WeakReferenceMessenger.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.DisplayCenter.UI.Model;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.DisplayCenter.UI.Views;
using IXVEVO.DisplayCenter.UI.Views.EnhanceLight;
using IXVEVO.Displays.Log;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Tracing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Forms = System.Windows.Forms;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    public class SaveSettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// Shared with the OSD notification system: import stops its notifications during the write
        /// sequence, and every live-update request goes through it.
        /// </summary>
        OSDNotificationHelper notificationHelper;
        /// <summary>
        /// Supplies the serial number that every display handler call uses to address the monitor,
        /// plus the legacy flag and overlay lighting read by the resets.
        /// </summary>
        private readonly MonitorDetail _monitorDetail;
        private readonly ILogger logger;
        private readonly IDisplayHandler displayHandler;
        /// <summary>
        /// Replaced with a fresh instance before each message is shown; PerformExport creates it at
        /// the start of its try block so its catch block can use it.
        /// </summary>
        private CustomMessage customMessage;
        /// <summary>
        /// Hands the chosen path from PerformImport to the background worker, which reads the file
        /// again through this field.
        /// </summary>
        private string importFilePath;
        private List<string> importFeatures;
        #region "Command"
        /// <summary>
        /// Each command is created in the constructor with no can-execute check, so it can always
        /// run.
        /// </summary>
        public RelayCommand ImportClick { get; set; }
        public RelayCommand ExportClick { get; set; }
        public RelayCommand ResetClick { get; set; }
        public RelayCommand ResetLuminanceClick { get; set; }
        public RelayCommand ResetColorClick { get; set; }
        public RelayCommand ResetCameraClick { get; set; }
        public RelayCommand ResetAudioClick { get; set; }
        #endregion

        #region "Properties"
        /// <summary>
        /// The default value of Visibility is Visible, so this and the other reset visibilities
        /// start visible until CheckVisibilityAsync assigns them.
        /// </summary>
        private Visibility allResetVisibility;

        public Visibility AllResetVisibility
        {
            get { return allResetVisibility; }
            // Raises the change notification on every set, even when the value is unchanged; the
            // other properties here follow the same pattern.
            set { allResetVisibility = value; OnPropertyRaised(nameof(AllResetVisibility)); }
        }
        private Visibility colorResetVisibility;

        public Visibility ColorResetVisibility
        {
            get { return colorResetVisibility; }
            set { colorResetVisibility = value; OnPropertyRaised(nameof(ColorResetVisibility)); }
        }
        private Visibility luminanceResetVisibility;

        public Visibility LuminanceResetVisibility
        {
            get
            {
                return luminanceResetVisibility;
            }
            set { luminanceResetVisibility = value; OnPropertyRaised(nameof(LuminanceResetVisibility)); }
        }
        private Visibility cameraResetVisibility;

        public Visibility CameraResetVisibility
        {
            get
            {
                return cameraResetVisibility;
            }
            set { cameraResetVisibility = value; OnPropertyRaised(nameof(CameraResetVisibility)); }
        }
        /// <summary>
        /// Drives the audio reset button and is assigned only by CheckVisibilityAsync.
        /// </summary>
        private Visibility audioRestVisibility;

        public Visibility AudioRestVisibility
        {
            get
            {
                return audioRestVisibility;
            }
            set
            {
                audioRestVisibility = value;
                OnPropertyRaised(nameof(AudioRestVisibility));
            }
        }

        /// <summary>
        /// Starts true; export and import clear it while they run and set it back on leaving, after
        /// success, cancel or failure.
        /// </summary>
        private bool isActionEnabled = true;
        public bool IsActionEnabled
        {
            get { return isActionEnabled; }
            set
            {
                isActionEnabled = value;
                OnPropertyRaised(nameof(IsActionEnabled));
            }
        }
        #endregion

        /// <summary>
        /// Only stores dependencies and wires the commands; no monitor is queried until
        /// InitializeViewModelAsync runs.
        /// </summary>
        public SaveSettingsViewModel(ILogger loggerInstance, MonitorDetail monitor, IDisplayHandler handler, OSDNotificationHelper oSDNotification)
        {
            this.logger = loggerInstance;
            logger.WriteLog(EventLevel.Informational, nameof(SaveSettingsViewModel));
            _monitorDetail = monitor;
            displayHandler = handler;
            notificationHelper = oSDNotification;
            ImportClick = new RelayCommand(PerformImport);
            ExportClick = new RelayCommand(PerformExport);
            ResetAudioClick = new RelayCommand(PerformAudioReset);
            ResetCameraClick = new RelayCommand(PerformCameraReset);
            ResetClick = new RelayCommand(PerformFactoryReset);
            ResetColorClick = new RelayCommand(PerformColorReset);
            ResetLuminanceClick = new RelayCommand(PerformLuminanceReset);
        }
        #region "Private Methods"
        /// <summary>
        /// Completes only after every visibility query has finished, so a caller awaiting it sees
        /// the final button states.
        /// </summary>
        public override async Task InitializeViewModelAsync()
        {
            await CheckVisibilityAsync();
        }
        /// <summary>
        /// Sets each reset button's visibility from its own support query. With a null serial
        /// number nothing is queried and every button keeps its default Visible. An exception is
        /// logged and stops the remaining checks, so buttons not yet reached also stay Visible.
        /// </summary>
        private async Task CheckVisibilityAsync()
        {
            try
            {
                if (_monitorDetail.SerialNum != null)
                {
                    // Sub-feature list of the USB input select code; containing SubUsbInputType
                    // counts as audio capability alongside support for AudioMuteOrScreenBlank.
                    var supportedUsbFeatures = displayHandler.GetSubFeatureValues(_monitorDetail.SerialNum, VcpFunction.UsbInputSelect);

                    // Audio capability alone isn't enough: the VCP information request must also
                    // list AudioVolumeReset. Example: a monitor supporting AudioMuteOrScreenBlank
                    // whose list lacks AudioVolumeReset gets a Collapsed audio button.
                    if (await displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.AudioMuteOrScreenBlank) || supportedUsbFeatures.Contains(SubVcpFunction.SubUsbInputType))
                    {
                        var val = displayHandler.GetSubFeatureValues(_monitorDetail.SerialNum, VcpFunction.VCPInformationRequest);
                        if (val.Contains(SubVcpFunction.AudioVolumeReset))
                        {
                            AudioRestVisibility = Visibility.Visible;
                            logger.WriteLog(EventLevel.Informational, "Audio reset present in the monitor ");
                        }
                        else
                        {
                            AudioRestVisibility = Visibility.Collapsed;
                            logger.WriteLog(EventLevel.Informational, "Audio reset not present in the monitor ");
                        }
                    }
                    else
                    {
                        AudioRestVisibility = Visibility.Collapsed;
                        logger.WriteLog(EventLevel.Informational, "Audio support VCP code not present in the monitor.");
                    }
                    bool cameraSupport = await displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.CameraControl);
                    // Either camera code is enough; because of the short-circuit the second query
                    // runs only when the first reports no support.
                    cameraSupport = cameraSupport || await displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.BuiltInCameraStatus);

                    if (cameraSupport)
                    {
                        CameraResetVisibility = Visibility.Visible;
                        logger.WriteLog(EventLevel.Informational, "Camera support present in the monitor ");
                    }
                    else
                    {
                        CameraResetVisibility = Visibility.Collapsed;
                        logger.WriteLog(EventLevel.Informational, "Camera support VCP code not present in the monitor.");
                    }
                    // Full, colour and brightness/contrast buttons each follow the support result
                    // of a single restore code.
                    bool restoreFacRes = await displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.RestoreFactoryResetValues);
                    if (restoreFacRes)
                    {
                        AllResetVisibility = Visibility.Visible;
                    }
                    else
                    {
                        AllResetVisibility = Visibility.Collapsed;
                    }
                    bool restoreFacResColor = await displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.RestoreColorFactoryrGBDefaults);
                    if (restoreFacResColor)
                    {
                        ColorResetVisibility = Visibility.Visible;
                    }
                    else
                    {
                        ColorResetVisibility = Visibility.Collapsed;
                    }
                    bool restorefacResLum = await displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.RestoreBrightnessContrastDefaults);
                    if (restorefacResLum)
                    {
                        LuminanceResetVisibility = Visibility.Visible;
                    }
                    else
                    {
                        LuminanceResetVisibility = Visibility.Collapsed;
                    }
                }
            }
            catch (Exception e)
            {
                logger.LogException(e);
            }
        }


        /// <summary>
        /// Runs on the UI thread up to the point where the worker starts. Any exception from the
        /// dialog or from reading the file, such as an empty file failing at the header check, is
        /// shown to the user and logged.
        /// </summary>
        private void PerformImport()
        {
            try
            {
                string path = string.Empty;
                IsActionEnabled = false;
                importFeatures = new List<string>() { "Luminance",
                                                      "Contrast",
                                                      "Sharpness",
                                                      "DynamicContrast",
                                                      "GrayScaleExpansion",
                                                      "SelectColorPreset",
                                                      "AudioMuteOrScreenBlank",
                                                      "AudioSpeakerVolume",
                                                      "ViewingModes",
                                                      "NonLegacyViewingModes",
                                                      "ColorGamut",
                                                      "Gamma",
                                                      "InputSelect",
                                                      "InputAutoSwitch",
                                                      "HotPlugDetection",
                                                      "VideoLevelsCurrentSettingStatus",
                                                      "DisplayPortModeStatus"};
                Forms.OpenFileDialog dialog = new Forms.OpenFileDialog();
                // ShowDialog returns a DialogResult; comparing its name with "OK" makes cancel or
                // close do nothing.
                if (dialog.ShowDialog().ToString() == "OK")
                {
                    logger.WriteLog(EventLevel.Informational, " Import operation ");
                    path = dialog.FileName;
                    if (CheckValidFile(path))
                    {
                        // Returns as soon as the worker starts; the writes and any failure message
                        // happen later in the worker's handlers.
                        DoImportBgWork(path);
                        return;
                    }
                    else
                    {
                        customMessage = new CustomMessage();
                        customMessage.ShowMessage(Resources.Resources.ImportInvalid);
                        logger.WriteLog(EventLevel.Warning, " Import operation failed!!! invalid file ");
                    }
                }
            }
            catch (Exception ex)
            {
                customMessage = new CustomMessage();
                customMessage.ShowMessage(ex.Message);
                logger.LogException(ex);
            }
            // Reached on cancel, an invalid file and failure; a started import re-enables in its
            // completed handler.
            IsActionEnabled = true;
        }

        /// <summary>
        /// As an async void command handler it isn't awaited by RelayCommand, so its exceptions are
        /// handled here. Values are read from the monitor before the folder dialog opens, so
        /// cancelling the dialog discards them without writing a file.
        /// </summary>
        private async void PerformExport()
        {
            try
            {
                IsActionEnabled = false;
                logger.WriteLog(EventLevel.Informational, " Export operation ");
                customMessage = new CustomMessage();
                string folderPath = string.Empty;
                string featureResWriteLines = string.Empty;
                string delimiter = ",";
                StringBuilder fileContent = new StringBuilder();
                List<ExportModel> features = new List<ExportModel>();
                // Candidate codes; each one is kept only if the monitor reports support for it.
                List<VcpFunction> supportedFeatures = new List<VcpFunction>()
                {
                    VcpFunction.Luminance,
                    VcpFunction.Contrast,
                    VcpFunction.Sharpness,
                    VcpFunction.ViewingModes,
                    VcpFunction.NonLegacyViewingModes,
                    VcpFunction.ColorGamut,
                    VcpFunction.SelectColorPreset,
                    VcpFunction.AudioSpeakerVolume,
                    VcpFunction.DynamicContrast,
                    VcpFunction.InputSelect,
                    VcpFunction.InputAutoSwitch,
                    VcpFunction.VideoLevelsCurrentSettingStatus,
                    VcpFunction.HotPlugDetection,
                    VcpFunction.DisplayPortModeStatus,
                    VcpFunction.Gamma,
                    VcpFunction.Version

                };
                var supportedUsbFeatures = displayHandler.GetSubFeatureValues(_monitorDetail.SerialNum, VcpFunction.UsbInputSelect);
                if (await displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.AudioMuteOrScreenBlank) || supportedUsbFeatures.Contains(SubVcpFunction.SubUsbInputType))
                {
                    supportedFeatures.Remove(VcpFunction.GrayScaleExpansion);
                }

                // Support is queried one awaited call at a time, so rows follow this list's order.
                foreach (VcpFunction feature in supportedFeatures)
                {
                    if (await displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, feature))
                    {
                        // Continuous codes are read as a plain integer, the rest as a
                        // SubVcpFunction cast to int, so both kinds share Featurevalue.
                        if (IsContinuousFeature(feature))
                        {
                            displayHandler.GetVCPFeatureValue(_monitorDetail.SerialNum, feature, out int resultfeatureValue);
                            features.Add(new ExportModel
                            {
                                Enum = ((int)feature),
                                VCPFeature = feature,
                                IsContinuous = true,
                                Featurevalue = resultfeatureValue,
                            });
                        }
                        else
                        {
                            displayHandler.GetVCPFeatureValue(_monitorDetail.SerialNum, feature, out SubVcpFunction resultfeatureValue);
                            features.Add(new ExportModel
                            {
                                Enum = ((int)feature),
                                VCPFeature = feature,
                                IsContinuous = false,
                                Featurevalue = (int)resultfeatureValue
                            });
                        }
                    }
                }

                Forms.FolderBrowserDialog dialog = new Forms.FolderBrowserDialog();
                Forms.DialogResult result = dialog.ShowDialog();
                if (result.ToString() == "OK")
                {
                    folderPath = dialog.SelectedPath;
                    // The file name is fixed, so a second export to the same folder overwrites the
                    // first.
                    featureResWriteLines = folderPath + @"\export.csv";
                    // These four header names are what CheckValidFile accepts on import.
                    fileContent.AppendLine("Feature_enum,Feature_Name,Feature_value,Feature_Type");
                    await displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.Luminance);
                    // Each row holds the numeric code, the enum name, the value and True or False
                    // for continuity. Example: a Contrast reading of 50 becomes the numeric code
                    // of Contrast followed by Contrast,50,True.
                    features.ForEach((ex) => fileContent.AppendLine(string.Join(delimiter, ex.Enum, ex.VCPFeature, ex.Featurevalue.ToString(), ex.IsContinuous)));
                    File.WriteAllText(featureResWriteLines, fileContent.ToString());
                    customMessage.ShowMessage(Resources.Resources.ExportSuccess);
                }
            }
            catch (Exception ex)
            {
                customMessage.ShowMessage(ex.Message);
                logger.LogException(ex);
            }
            IsActionEnabled = true;
        }
        /// <summary>
        /// Sends the audio, camera and soft-light reset messages first, then issues the factory
        /// reset itself; only a successful reset triggers a live OSD update. Exceptions are logged
        /// without any message to the user.
        /// </summary>
        private async void PerformFactoryReset()
        {
            try
            {
                logger.WriteLog(EventLevel.Informational, "Factory Reset button click");
                var supportedUsbFeatures = displayHandler.GetSubFeatureValues(_monitorDetail.SerialNum, VcpFunction.UsbInputSelect);

                // Same audio test as CheckVisibilityAsync, so this message goes out only when the
                // audio reset button would be visible.
                if (await displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.AudioMuteOrScreenBlank) || supportedUsbFeatures.Contains(SubVcpFunction.SubUsbInputType))
                {
                    var val = displayHandler.GetSubFeatureValues(_monitorDetail.SerialNum, VcpFunction.VCPInformationRequest);
                    if (val.Contains(SubVcpFunction.AudioVolumeReset))
                    {
                        logger.WriteLog(EventLevel.Informational, "Audio Reset message sent");
                        WeakReferenceMessenger.Default.Send(new AudioMessageModel
                        {
                            AudioReset = true
                        });
                    }
                }
                // Only logs; no colour value is written in this branch.
                if (_monitorDetail?.IsLegacy == true)
                {
                    logger.WriteLog(EventLevel.Informational, "Legacy monitor , setting color value to default");
                }

                bool cameraSupport = await displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.CameraControl);
                cameraSupport = cameraSupport || await displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, VcpFunction.BuiltInCameraStatus);

                if (cameraSupport)
                {
                    logger.WriteLog(EventLevel.Informational, "Camera Reset message sent");
                    // Set before the message is sent; WeakReferenceMessenger delivers
                    // synchronously, so the message's handlers run with the flag already true.
                    ApplicationSetter.IsCameraResetClicked = true;
                    WeakReferenceMessenger.Default.Send(new CameraMessageModel
                    {
                        IsCameraTabChanged = false
                    });
                }
                // The pattern match also rejects a null OverlayLighting; the message goes out only
                // while the overlay is visible.
                if (_monitorDetail.OverlayLighting is OverlayLighting overlayLighting && overlayLighting.Visibility == Visibility.Visible)
                {
                    logger.WriteLog(EventLevel.Informational, "Soft light Reset message sent");
                    WeakReferenceMessenger.Default.Send(new EnhanceLightMessageModel
                    {
                        EnhanceLightVisibility = Visibility.Visible
                    });
                }
                // A false result means the monitor write failed, which is only logged at warning
                // level.
                if (displayHandler.ExecuteFactoryReset(_monitorDetail.SerialNum))
                {
                    logger.WriteLog(EventLevel.Warning, "Factory Reset set VCP Success");
                    TriggerLiveUpdate();
                }
                else
                {
                    logger.WriteLog(EventLevel.Warning, "Factory Reset set VCP Failed!!");
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Only a failure is logged; success requests no live update.
        /// </summary>
        private void PerformColorReset()
        {
            try
            {
                logger.WriteLog(EventLevel.Informational, "Color Reset button click");

                if (!displayHandler.ExecuteColorReset(_monitorDetail.SerialNum))
                {
                    logger.WriteLog(EventLevel.Warning, "Color Reset set VCP Failed!!");
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }
        /// <summary>
        /// A successful reset triggers a live OSD update; a failure is logged.
        /// </summary>
        private void PerformLuminanceReset()
        {
            try
            {
                logger.WriteLog(EventLevel.Informational, "Luminance Reset  button click");
                if (displayHandler.ExecuteBrightnessContrastReset(_monitorDetail.SerialNum))
                {
                    TriggerLiveUpdate();
                }
                else
                {
                    logger.WriteLog(EventLevel.Warning, "Luminance Reset set VCP Failed!!");
                }
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }
        /// <summary>
        /// Writes nothing to the monitor itself: it sets the static camera-reset flag, sends the
        /// camera message, and sends the soft-light message when the overlay is visible, as the
        /// factory reset does.
        /// </summary>
        private void PerformCameraReset()
        {
            try
            {
                logger.WriteLog(EventLevel.Informational, "Camera Reset button click");
                ApplicationSetter.IsCameraResetClicked = true;
                WeakReferenceMessenger.Default.Send(new CameraMessageModel
                {
                    IsCameraTabChanged = false
                });

                if (_monitorDetail.OverlayLighting is OverlayLighting overlayLighting && overlayLighting.Visibility == Visibility.Visible)
                {
                    WeakReferenceMessenger.Default.Send(new EnhanceLightMessageModel
                    {
                        EnhanceLightVisibility = Visibility.Visible
                    });
                }

            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }
        /// <summary>
        /// Also writes nothing to the monitor; it broadcasts the audio reset message and then
        /// requests a live OSD update.
        /// </summary>
        private void PerformAudioReset()
        {
            try
            {
                logger.WriteLog(EventLevel.Informational, " Audio Reset button click");
                WeakReferenceMessenger.Default.Send(new AudioMessageModel
                {
                    AudioReset = true
                });
                TriggerLiveUpdate();
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
            }
        }

        /// <summary>
        /// Checks only the first line: each comma-separated cell must match one of the four
        /// expected names exactly. Order and count aren't checked, so "Feature_Name,Feature_enum"
        /// passes while "Feature_enum,Feature_Value" fails on the capital V. An empty file yields
        /// no lines, so reading the first one throws, and PerformImport catches that.
        /// </summary>
        private static bool CheckValidFile(string path)
        {
            string[] expectedHeader = { "Feature_enum", "Feature_Name", "Feature_value", "Feature_Type" };
            var file = File.ReadAllLines(path);
            string[] firstLine = file[0].Split(',');
            foreach (var item in firstLine)
            {
                if (!expectedHeader.Contains(item))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A new worker per import; when started from the UI thread, its completed handler is
        /// raised back on that thread.
        /// </summary>
        private void DoImportBgWork(string path)
        {
            importFilePath = path;
            BackgroundWorker importbgWorker = new BackgroundWorker();
            importbgWorker.DoWork += new DoWorkEventHandler(BackgroundWorkerDoWork);
            importbgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorkerRunWorkerCompleted);
            importbgWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on a worker thread, so its blocking waits and sleeps don't freeze the UI. e.Result
        /// tells the completed handler the outcome: true after every row is processed, false when
        /// anything throws.
        /// </summary>
        private void BackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Row 0 is the header that CheckValidFile already checked.
                const int dataStartIndex = 1;
                const int delayMs = 500;
                const int longDelayMs = 1000;

                logger.WriteLog(EventLevel.Informational, "Import background work: stopping live update ");
                // Notifications stay stopped for the whole write sequence; the finally block
                // restarts them after both success and failure.
                notificationHelper.StopOSDNotification(false);

                // Read all features from the file
                List<ExportModel> importDatas = File.ReadAllLines(importFilePath).Skip(dataStartIndex).Select(f => ExportModel.FromCsv(f)).ToList();

                // Handle special features first (IDs: 113, 1231, 256, 255)
                // Do not remove this
                var specialFeatures = importDatas
                    .Where(f =>
                        f.VCPFeature == VcpFunction.SelectColorPreset ||
                        (int)f.VCPFeature == 1231 ||
                        (int)f.VCPFeature == 256 ||
                        (int)f.VCPFeature == 255
                    ).ToList();

                // These rows are always written as SubVcpFunction values, whatever
                // IsContinuousFeature says, and are skipped when the monitor doesn't support their
                // code.
                foreach (var feature in specialFeatures)
                {
                    // Blocks the worker thread until the support query completes.
                    bool isSupported = displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, feature.VCPFeature).ConfigureAwait(false).GetAwaiter().GetResult();
                    if (isSupported)
                    {
                        displayHandler.SetVCPFeatureValue(_monitorDetail.SerialNum, feature.VCPFeature, (SubVcpFunction)feature.Featurevalue);
                        // Each write is followed by a 500 ms pause before the next command.
                        Thread.Sleep(delayMs);
                    }
                }



                // Resolve remaining features (those not in special list)
                List<ExportModel> resolvedFeatures = importDatas.Except(specialFeatures).ToList();
                // Remaining rows are written in file order; for a file produced by export, that is
                // the export list's order.
                foreach (var feature in resolvedFeatures)
                {
                    if (displayHandler.IsFeatureSupportedAsync(_monitorDetail.SerialNum, feature.VCPFeature).GetAwaiter().GetResult())
                    {
                        // The row whose numeric code is 1153 gets an extra one-second pause before
                        // its write, on top of the 500 ms pause after the previous write.
                        if (1153 == feature.Enum)
                        {
                            Thread.Sleep(longDelayMs);
                        }

                        // The file's type column isn't consulted: continuity is decided again from
                        // VCPFeature, so a row is written as int or SubVcpFunction purely by its
                        // code.
                        if (IsContinuousFeature(feature.VCPFeature))
                        {
                            displayHandler.SetVCPFeatureValue(_monitorDetail.SerialNum, feature.VCPFeature, (int)feature.Featurevalue);
                            Thread.Sleep(delayMs);
                        }
                        else
                        {
                            displayHandler.SetVCPFeatureValue(_monitorDetail.SerialNum, feature.VCPFeature, (SubVcpFunction)feature.Featurevalue);
                            Thread.Sleep(delayMs);
                        }
                    }
                }

                // A final 500 ms pause before success is reported.
                Thread.Sleep(delayMs);
                e.Result = true;
            }
            catch (Exception ex)
            {
                logger.LogException(ex);
                e.Result = false;
            }
            finally
            {
                logger.WriteLog(EventLevel.Informational, "leaving Import background work: enabling live update ");
                // Restarts notifications and then requests one immediate OSD update.
                notificationHelper.StartOSDNotification();
                notificationHelper.OsdUpdateTrigger();
            }
        }


        /// <summary>
        /// Shows the invalid-import message when the worker reported false; success is only logged.
        /// The cast relies on DoWork setting e.Result, which both its try and catch paths do.
        /// </summary>
        private void BackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            logger.WriteLog(EventLevel.Informational, "Import background work completed:  ");
            IsActionEnabled = true;
            if (!(bool)e.Result)
            {
                customMessage = new CustomMessage();
                customMessage.ShowMessage(Resources.Resources.ImportInvalid);
                logger.WriteLog(EventLevel.Warning, "Import background work completed: import action failed  ");
            }
            else
            {
                logger.WriteLog(EventLevel.Informational, "Import features background work completed: ");
            }
        }
        /// <summary>
        /// Single route for the live OSD update requests made by the resets.
        /// </summary>
        private void TriggerLiveUpdate()
        {
            // Off the UI thread: the trigger waits for a running change event, whose callbacks
            // wait for the UI thread.
            Task.Run(notificationHelper.OsdUpdateTrigger);
        }
        /// <summary>
        /// Only Luminance, Contrast and AudioSpeakerVolume are continuous. Every other code, listed
        /// or not, yields false, so an unlisted code such as GrayScaleExpansion counts as
        /// non-continuous.
        /// </summary>
        private bool IsContinuousFeature(VcpFunction vcpFunction)
        {
            bool isContinuos = false;
            switch (vcpFunction)
            {
                case VcpFunction.Luminance:
                case VcpFunction.Contrast:
                case VcpFunction.AudioSpeakerVolume:
                    isContinuos = true;
                    break;
                case VcpFunction.SelectColorPreset:
                case VcpFunction.NonLegacyViewingModes:
                case VcpFunction.VideoLevelsCurrentSettingStatus:
                case VcpFunction.Sharpness:
                case VcpFunction.HotPlugDetection:
                case VcpFunction.ViewingModes:
                case VcpFunction.DynamicContrast:
                case VcpFunction.InputAutoSwitch:
                case VcpFunction.DisplayPortModeStatus:
                case VcpFunction.Gamma:
                case VcpFunction.Version:
                case VcpFunction.InputSelect:
                case VcpFunction.ColorGamut:
                    isContinuos = false;
                    break;
            }

            return isContinuos;
        }
        #endregion
    }
}
