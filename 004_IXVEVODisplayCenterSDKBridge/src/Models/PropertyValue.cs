/*
 * Describes the range and default of one adjustable camera setting, plus flags for either a
 * video-processing or a camera-control property. Available separates a real range from an empty
 * placeholder.
 */
using IXVEVO.DisplayCenter.Common.Enums;

namespace IXVEVO.DisplayCenter.SDKBridge.Models
{
    public class PropertyValue
    {
        public int Min { get; private set; }
        public int Max { get; private set; }
        public int SteppingDelta { get; private set; }
        public int Default { get; private set; }
        public CameraEnums.VideoProcAmpFlags VideoProcAmpFlags { get; private set; }
        public CameraEnums.CameraControlFlags CameraControlFlags { get; private set; }
        public bool Available { get; private set; }
        /// <summary>
        /// Placeholder for a setting the device lacks: Available is false, and every number and
        /// both flag values are zero.
        /// </summary>
        public PropertyValue()
        {
            this.Available = false;
        }

        /// <summary>
        /// Nothing here checks that min does not exceed max or that the default lies between them.
        /// </summary>
        public PropertyValue(int min, int max, int steppingDelta, int defa)
        {
            this.Min = min;
            this.Max = max;
            this.SteppingDelta = steppingDelta;
            this.Default = defa;
            this.Available = true;
        }

        /// <summary>
        /// Only the video flags are set here and CameraControlFlags keeps its zero value; the next
        /// constructor does the reverse.
        /// </summary>
        public PropertyValue(int min, int max, int steppingDelta, int defa, CameraEnums.VideoProcAmpFlags videoProcAmpFlags)
        {
            this.Min = min;
            this.Max = max;
            this.SteppingDelta = steppingDelta;
            this.Default = defa;
            this.VideoProcAmpFlags = videoProcAmpFlags;
            this.Available = true;
        }

        public PropertyValue(int min, int max, int steppingDelta, int defa, CameraEnums.CameraControlFlags cameraControlFlags)
        {
            this.Min = min;
            this.Max = max;
            this.SteppingDelta = steppingDelta;
            this.Default = defa;
            this.CameraControlFlags = cameraControlFlags;
            this.Available = true;
        }
    }
}
