/*
 * Maps an enum value to the text of its DescriptionAttribute by reflection on the field named by
 * ToString, or to that name when none is set.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace ChoreoMasterMobile.Helper
{
	public static class Enumerations
	{
		/// <summary>
		/// Gets the description attribute of an enum
		/// </summary>
		public static string ToDescription<T>(this T value) where T : struct, IComparable, IConvertible, IFormattable
		{
			return (value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false).SingleOrDefault() as DescriptionAttribute)?.Description ?? value.ToString();
		}
	}
}
