/*
 * Extension method that turns any enum value into display text: the text of the
 * DescriptionAttribute on the matching member when one exists, otherwise the member's name.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace IXVEVO.DisplayCenter.Enums
{
    public static class  GetDescriptor
    {
        public static String GetDescription( this Enum genericEnum)
        {
            Type genericEnumType = genericEnum.GetType();
            // Combined flag values and numbers with no named member find no member here, so they
            // fall through to their ToString text.
            MemberInfo[] memberInfo = genericEnumType.GetMember(genericEnum.ToString());
            if ((memberInfo != null && memberInfo.Length > 0))
            {
                var _Attribs = memberInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                if ((_Attribs != null && _Attribs.Count() > 0))
                {
                    return ((System.ComponentModel.DescriptionAttribute)_Attribs.ElementAt(0)).Description;
                }
            }
            return genericEnum.ToString();
        }
    }
}
