using System.Text.RegularExpressions;

public class RegExp
{
	/// <summary>
	/// True when the name holds only letters, digits and spaces.
	/// </summary>
	public static bool removeSpecialCharacters(string str)
	{
		return Regex.IsMatch(str, "^[a-zA-Z0-9 ]*$");
	}
}
