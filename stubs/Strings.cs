// Stand-in for the control's string table, which is not part of this repository.
// It gives back the number it is asked for as text; it holds no strings.
namespace TelleTor
{
	using System.Globalization;

	internal static class Strings
	{
		public static string w(int number)
		{
			return number.ToString(CultureInfo.InvariantCulture);
		}
	}
}
