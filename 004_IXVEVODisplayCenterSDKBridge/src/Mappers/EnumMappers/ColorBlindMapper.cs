/*
 * Converts values between the SDK colour-filter enums and the app's colour-blind filter enums by
 * matching member names, and falls back to a None member when a name has no counterpart.
 */
using System;

namespace IXVEVO.DisplayCenter.SDKBridge.Mappers.EnumMappers
{
    /// <summary>
    /// This class maps the color filter enums of IXVEVO.ExternalDisplayControl.Enumerations to the color blind filter enums of IXVEVO.DisplayCenter.Common.Enums and back.
    /// Mapping will be done this way:
    /// 1. Mapping by the enum name.
    /// 2. Mapping by the respective default value for invalid item.
    /// </summary>
    ///
    internal class ColorBlindMapper
    {
        /// <summary>
        /// Map a given enum to destination enum.
        /// </summary>
        /// <typeparam name="TSource"> Given enum type.</typeparam>
        /// <typeparam name="TTarget"> Destination enum type.</typeparam>
        /// <param name="source"> Parameter of type TSource.</param>
        /// <returns> TTarget if enum name match else default value. </returns>
        public static TTarget MapEnumByName<TSource, TTarget>(TSource source)
            where TSource : struct, Enum
            where TTarget : struct, Enum
        {
            // Parsing ignores case, so members whose names differ only in case still match.
            // Enum.TryParse also accepts numeric text, so an undefined source value, whose
            // ToString is a number such as "7", maps to target value 7 rather than to the
            // fallback.
            if (Enum.TryParse(source.ToString(), true, out TTarget result))
            {
                return result;
            }

            return mapdefaultEnum<TSource, TTarget>(source);
        }

        private static TTarget mapdefaultEnum<TSource, TTarget>(TSource source)
            where TSource : struct, Enum
            where TTarget : struct, Enum
        {
            // Starts at TTarget's zero value, which is what comes back for any other enum pair or
            // when TTarget has no member named None, because a failed TryParse leaves result at
            // its default.
            TTarget result = new TTarget();

            // The type test picks which None name to parse into TTarget; for example, a
            // ColorFilterType member with no namesake in ColorBlindFilterType comes back as
            // ColorBlindFilterType.None.
            if (source is IXVEVO.ExternalDisplayControl.Enumerations.ColorFilterPlatformStatus)
            {
                Enum.TryParse(IXVEVO.DisplayCenter.Common.Enums.ColorBlindFilterPlatformStatus.None.ToString(), true, out result);
            }
            else if (source is IXVEVO.DisplayCenter.Common.Enums.ColorBlindFilterPlatformStatus)
            {
                Enum.TryParse(IXVEVO.ExternalDisplayControl.Enumerations.ColorFilterPlatformStatus.None.ToString(), true, out result);
            }
            else if (source is IXVEVO.ExternalDisplayControl.Enumerations.ColorFilterType)
            {
                Enum.TryParse(IXVEVO.DisplayCenter.Common.Enums.ColorBlindFilterType.None.ToString(), true, out result);
            }
            else if (source is IXVEVO.DisplayCenter.Common.Enums.ColorBlindFilterType)
            {
                Enum.TryParse(IXVEVO.ExternalDisplayControl.Enumerations.ColorFilterType.None.ToString(), true, out result);
            }

            return result;
        }
    }
}
