/*
 * Parses a name into enum type T ignoring case; Enum.Parse throws for an unknown name or when T is
 * not an enum.
 */
using System;

namespace Domain.Mapper
{
	public static class EnumParser<T>
	{
		public static T EnumParseIgnoreCase(string value) {
			return (T) Enum.Parse(typeof (T), value, true);
		}
	}
}
