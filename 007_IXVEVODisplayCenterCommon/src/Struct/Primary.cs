/*
 * A mutable pair of public double fields x and y; default is (0, 0).
 */
namespace IXVEVO.DisplayCenter.Common.Struct
{
    public struct Primary
    {
        public double x;
        public double y;
    }
}
