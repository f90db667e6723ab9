/*
 * Message whose single public field holds an array of user calibration preset strings.
 */
namespace IXVEVO.DisplayCenter.UI.Model
{
    public class UserCalibMsgModel
    {
        public string[] userCalibPrests;
    }
}
