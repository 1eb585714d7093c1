using System.Text.RegularExpressions;

public static class StringExt
{
	/// <summary>
	/// "DPadLeft" gives "D Pad Left".
	/// </summary>
	public static string SplitCamelCase(this string text)
	{
		return Regex.Replace(text, "(?<=.)([A-Z])", " $1");
	}
}
