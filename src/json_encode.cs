/*
 * json's string escaping, used by stringify for strings and keys.
 */
using System.Text;

public partial class json
{
	/// <summary>
	/// Escapes quotes, backslashes and control characters so the text can stand between quotes.
	/// </summary>
	public static string json_encode(string s)
	{
		var result = new StringBuilder();
		foreach (char c in s)
		{
			switch (c)
			{
			case '"': result.Append("\\\""); break;
			case '\\': result.Append("\\\\"); break;
			case '\b': result.Append("\\b"); break;
			case '\f': result.Append("\\f"); break;
			case '\n': result.Append("\\n"); break;
			case '\r': result.Append("\\r"); break;
			case '\t': result.Append("\\t"); break;
			default:
				if (c < ' ')
					result.Append("\\u" + ((int)c).ToString("x4"));
				else
					result.Append(c);
				break;
			}
		}
		return result.ToString();
	}
}
