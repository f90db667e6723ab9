/*
 * The fallback of MapEnumByName: the pairs whose names differ on the two sides, looked up in
 * MasterFunctionMapList and SubFunctionMapList in either direction.
 */
using System.Collections.Generic;
using IXVEVO.DisplayCenter.Common.Enums;
using VCPMasterFunction = IXVEVO.ExternalDisplayControl.Enumerations.VCPMasterFunction;
using VCPSubFunction = IXVEVO.ExternalDisplayControl.Enumerations.VCPSubFunction;

namespace IXVEVO.DisplayCenter.SDKBridge.Mappers.EnumMappers
{
	public static partial class VCPFunctionMapper
	{
		/// <summary>
		/// TTarget's zero value when the pair is in neither list.
		/// </summary>
		private static TTarget mapOtherVCPEnum<TSource, TTarget>(TSource source)
			where TSource : struct, System.Enum
			where TTarget : struct, System.Enum
		{
			object target = null;
			if (source is VcpFunction function && MasterFunctionMapList.TryGetValue(function, out VCPMasterFunction masterFunction))
			{
				target = masterFunction;
			}
			else if (source is VCPMasterFunction libraryFunction)
			{
				target = FindKey(MasterFunctionMapList, libraryFunction);
			}
			else if (source is SubVcpFunction subFunction && SubFunctionMapList.TryGetValue(subFunction, out VCPSubFunction librarySubFunction))
			{
				target = librarySubFunction;
			}
			else if (source is VCPSubFunction librarySub)
			{
				target = FindKey(SubFunctionMapList, librarySub);
			}
			return target is TTarget mapped ? mapped : default(TTarget);
		}

		private static object FindKey<TKey, TValue>(Dictionary<TKey, TValue> mapList, TValue value)
		{
			foreach (KeyValuePair<TKey, TValue> pair in mapList)
			{
				if (EqualityComparer<TValue>.Default.Equals(pair.Value, value))
				{
					return pair.Key;
				}
			}
			return null;
		}
	}
}
