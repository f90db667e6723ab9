/*
 * Converts an enum value to another enum type by matching member names, ignoring case, and falls
 * back to a default when no name matches.
 */
using IXVEVO.DisplayCenter.Common.Enums;
using System;

namespace IXVEVO.DisplayCenter.SDKBridge.Mappers.EnumMappers
{
    internal class FirmwareFlashStatusMapper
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
            // Whatever the source type, this fallback returns TTarget's zero value. The
            // FirmwareFlashStatus branch parses the same name that already failed in
            // MapEnumByName, and a failed TryParse leaves result at its default.
            TTarget result = new TTarget();

            if (source is FirmwareFlashStatus)
            {
                Enum.TryParse(source.ToString(), true, out result);
                return result;
            }

            return result;
        }
    }
}
