using System;

namespace TorreNorExtensions {
	public static class StringExtensions {
		/// <summary>
		/// The enum member named by the text. Throws on a name the enum does not have.
		/// </summary>
		public static T EnumParse<T>(this string value) where T : struct, Enum {
			return Enum.Parse<T>(value);
		}
	}
}
