namespace IXVEVO.ExternalDisplayControl.Model.Camera
{
    /// <summary>
    /// The range of a camera property (minimum, maximum and step) and its current value.
    /// </summary>
    public class CameraPropertyValues
    {
        public int Minimum { get; set; }
        public int Maximum { get; set; }
        public int SteppingDelta { get; set; }
        public int CurrentValue { get; set; }
    }
}
