/*
 * Stand-in for the Realtek camera calls of the maker's common library (IXVEVO.Displays.Common),
 * which is not in this repository: the face auto-exposure of a camera with a Realtek controller,
 * which the camera card tries when the camera handler and the SunPlus path do not offer it. The
 * vendor's extension unit is not known here, so it answers as a camera without the feature.
 */
namespace IXVEVO.Displays.Common
{
    public static class RealtekCameraApi
    {
        public static bool GetFaceAE(ref bool status)
        {
            return false;
        }

        public static bool SetFaceAE(bool status)
        {
            return false;
        }
    }
}
