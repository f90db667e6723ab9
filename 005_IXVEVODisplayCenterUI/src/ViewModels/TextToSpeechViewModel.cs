/*
 * Keeps one monitor's text-to-speech setting in a single bindable value, SelectedTTSVolume, which
 * holds either TTSVolumeControlEnable or a volume level. The constructor reads the monitor's TTS
 * status and, when that is not Enable, its volume level. The setter sends a choice back through
 * the display handler and stores it only when the monitor returns Success. After StartOSDSync, a
 * change reported by the monitor triggers the same read as at construction and refreshes the
 * binding without writing anything back.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.SDKBridge.Models;
using IXVEVO.DisplayCenter.UI.Helpers;
using IXVEVO.Displays.Log;
using System;
using System.Threading.Tasks;

namespace IXVEVO.DisplayCenter.UI.ViewModels
{
    public class TextToSpeechViewModel : ViewModelBase
    {
        private readonly ILogger logger;
        private readonly IDisplayHandler displayHandler;
        private readonly MonitorDetail monitorDetail;
        private OSDNotificationHelper notificationHelper;
        /// <summary>
        /// Holds TTSVolumeControlEnable while the status reads Enable, otherwise the level last
        /// read or set; the display handler fills it directly through out in CheckVisibility and
        /// TextToSpeechChanged.
        /// </summary>
        private SubVcpFunction selectedTTSVolume;

        public TextToSpeechViewModel(ILogger loggerInstance, IDisplayHandler handler, MonitorDetail monitor, OSDNotificationHelper oSDNotification)
        {
            this.logger = loggerInstance;
            this.displayHandler = handler;
            this.monitorDetail = monitor;
            this.notificationHelper = oSDNotification;
            //initialize the TTS volume
            CheckVisibility();
            logger.WriteLog(System.Diagnostics.Tracing.EventLevel.Informational, "TTS ViewModel");
        }

        /// <summary>
        /// SelectedTTSVolume gets the current TTS volume or sets the TTS volume
        /// </summary>
        public SubVcpFunction SelectedTTSVolume
        {
            get
            {
                return selectedTTSVolume;
            }
            set
            {
                // Re-selecting the current value and (SubVcpFunction)(-1) are both ignored, so
                // neither reaches the monitor.
                if (value != selectedTTSVolume && value != (SubVcpFunction)(-1))
                {
                    if (value != SubVcpFunction.TTSVolumeControlEnable)
                    {
                        // Leaving the Enable state takes two writes: status Disable first, then
                        // the level. If the status write does not return Success, the level is
                        // not written and the field keeps its previous value.
                        if (selectedTTSVolume == SubVcpFunction.TTSVolumeControlEnable)
                        {
                            if (displayHandler.SetTTSSTatus(monitorDetail.SerialNum, SubVcpFunction.TTSVolumeControlDisable) != VCPErrorCode.Success)
                            {
                                return;
                            }
                        }
                        // The level is stored and announced only when the monitor returns Success.
                        var result = displayHandler.SetTTSVolumeLevelStatus(monitorDetail.SerialNum, value);
                        if (result == VCPErrorCode.Success)
                        {
                            selectedTTSVolume = value;
                            OnPropertyRaised(nameof(SelectedTTSVolume));
                        }

                    }
                    else
                    {
                        // Choosing Enable sends only the status write; on Success the stored level
                        // is replaced by Enable until a later read or selection.
                        var result = displayHandler.SetTTSSTatus(monitorDetail.SerialNum, value);
                        if (result == VCPErrorCode.Success)
                        {
                            selectedTTSVolume = value;
                            OnPropertyRaised(nameof(SelectedTTSVolume));
                        }
                    }
                }

            }
        }

        /// <summary>
        /// CheckVisibility controls the visibility of tts volume control card and TTS volume 
        /// </summary>
        private void CheckVisibility()
        {
            SubVcpFunction volume = default;
            // If the status read does not return Success, the field keeps its previous value and
            // no notification is raised.
            var result = displayHandler.GetTTSStatus(monitorDetail.SerialNum, out volume);
            if (result == VCPErrorCode.Success)
            {
                if (volume != SubVcpFunction.TTSVolumeControlEnable)
                {
                    // A status other than Enable means a level is shown, so the level is read
                    // straight into the field.
                    displayHandler.GetTTSVolumeLevelStatus(monitorDetail.SerialNum, out selectedTTSVolume);
                    OnPropertyRaised(nameof(SelectedTTSVolume));
                }
                else
                {
                    selectedTTSVolume = volume;
                    OnPropertyRaised(nameof(SelectedTTSVolume));
                }
            }

        }


        /// <summary>
        /// SetValue does a set vcp as well updates in registry
        /// </summary>
        /// <param name="vCPFunction">vCPFunction</param>
        /// <param name="value"> data value</param>
        /// <returns>Status of set vcp</returns>
        private bool SetValue(VcpFunction vCPFunction, int value)
        {

            if (displayHandler.SetVCPFeatureValue(monitorDetail.SerialNum, vCPFunction, value))
            {
                return true;
            }
            return false;
        }

        public override async Task StartOSDSync()
        {
            // Both TTS functions route to one handler, which re-reads status and level whichever
            // of the two changed.
            await notificationHelper.RegisterOSDNotification(VcpFunction.CrPTTSVolumeStatus, TextToSpeechChanged);
            await notificationHelper.RegisterOSDNotification(VcpFunction.CrPTTTSVolumeControl, TextToSpeechChanged);
        }

        /// <summary>
        /// Repeats CheckVisibility's read so that a change made on the monitor updates
        /// SelectedTTSVolume without going through its setter, which would send the value back to
        /// the monitor.
        /// </summary>
        private void TextToSpeechChanged(VcpFunction function)
        {
            SubVcpFunction volume = default;
            var result = displayHandler.GetTTSStatus(monitorDetail.SerialNum, out volume);
            if (result == VCPErrorCode.Success)
            {
                if (volume != SubVcpFunction.TTSVolumeControlEnable)
                {
                    displayHandler.GetTTSVolumeLevelStatus(monitorDetail.SerialNum, out selectedTTSVolume);
                    OnPropertyRaised(nameof(SelectedTTSVolume));
                }
                else
                {
                    selectedTTSVolume = volume;
                    OnPropertyRaised(nameof(SelectedTTSVolume));
                }
            }

        }
    }

}
