/*
 * Three settable float values, plus get-only X and Y that each implementation supplies.
 */
namespace IXVEVO.DisplayCenter.Common.Interfaces
{
    public interface IXYZPatternData
    {
        float XValue { get; set; }
        float YValue { get; set; }
        float ZValue { get; set; }
        float X { get; }
        float Y { get; }
    }
}
