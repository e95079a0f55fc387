/*
 * Parses JSON text into a json tree: objects, arrays, strings with escapes, numbers in the
 * invariant culture, true, false and null. Malformed text throws.
 */
using System;
using System.Globalization;
using System.Text;

/// <summary>
/// A recursive-descent parser over one string. Each private method reads its piece from pos onward
/// and leaves pos just past it; any error throws with the current pos.
/// </summary>
public class JSONParse
{
	private string text;
	private int pos;

	public static json parse(string s)
	{
		var parser = new JSONParse();
		parser.text = s;
		parser.pos = 0;
		// After the value, trailing whitespace is skipped, and any text left over is an error. For
		// example, "1 2" throws at position 2.
		json result = parser.value();
		parser.blancos();
		if (parser.pos < s.Length)
			parser.error("unexpected text");
		return result;
	}

	private void error(string msg)
	{
		throw new Exception("JSONParse error -- " + msg + " at " + pos);
	}

	private void blancos()
	{
		while (pos < text.Length && char.IsWhiteSpace(text[pos]))
			pos++;
	}

	private void espera(char c)
	{
		blancos();
		if (pos >= text.Length || text[pos] != c)
			error("expected '" + c + "'");
		pos++;
	}

	private bool palabra(string w)
	{
		// Compares only at pos and does not check what follows. "truex" therefore reads true, and
		// the leftover "x" then fails in the caller.
		if (string.CompareOrdinal(text, pos, w, 0, w.Length) != 0)
			return false;
		pos += w.Length;
		return true;
	}

	private json value()
	{
		blancos();
		if (pos >= text.Length)
			error("unexpected end");
		char c = text[pos];
		if (c == '{') return objeto();
		if (c == '[') return lista();
		// cadena expects pos on the opening quote and skips it itself.
		if (c == '"') return json._string(cadena());
		if (palabra("true")) return json._true();
		if (palabra("false")) return json._false();
		if (palabra("null")) return json._null();
		return numero();
	}

	private json objeto()
	{
		var result = json._object();
		espera('{');
		blancos();
		if (pos < text.Length && text[pos] == '}') { pos++; return result; }
		while (true)
		{
			blancos();
			if (pos >= text.Length || text[pos] != '"')
				error("expected a key");
			string key = cadena();
			espera(':');
			// The key must be a quoted string; the value may be any value, including a nested
			// object.
			result._set(key, value());
			blancos();
			if (pos < text.Length && text[pos] == ',') { pos++; continue; }
			espera('}');
			return result;
		}
	}

	private json lista()
	{
		var result = json._array();
		espera('[');
		blancos();
		if (pos < text.Length && text[pos] == ']') { pos++; return result; }
		while (true)
		{
			result._push(value());
			blancos();
			if (pos < text.Length && text[pos] == ',') { pos++; continue; }
			espera(']');
			return result;
		}
	}

	private string cadena()
	{
		var result = new StringBuilder();
		pos++;
		while (true)
		{
			if (pos >= text.Length)
				error("unterminated string");
			char c = text[pos++];
			if (c == '"')
				return result.ToString();
			if (c != '\\')
			{
				result.Append(c);
				continue;
			}
			if (pos >= text.Length)
				error("unterminated string");
			char e = text[pos++];
			switch (e)
			{
			case '"': result.Append('"'); break;
			case '\\': result.Append('\\'); break;
			case '/': result.Append('/'); break;
			case 'b': result.Append('\b'); break;
			case 'f': result.Append('\f'); break;
			case 'n': result.Append('\n'); break;
			case 'r': result.Append('\r'); break;
			case 't': result.Append('\t'); break;
			case 'u':
				int code = 0;
				if (pos + 4 > text.Length || !int.TryParse(text.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
					error("bad \\u escape");
				result.Append((char)code);
				pos += 4;
				break;
			default:
				error("bad escape \\" + e);
				break;
			}
		}
	}

	private json numero()
	{
		int inicio = pos;
		// Collects a run of number characters and leaves validity to double.TryParse. "1.5e3"
		// gives 1500; "-" or an empty run (such as a stray '}') raises the error.
		while (pos < text.Length && "+-0123456789.eE".IndexOf(text[pos]) >= 0)
			pos++;
		double d = 0;
		if (pos == inicio || !double.TryParse(text.Substring(inicio, pos - inicio), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
			error("unexpected character");
		return json._number(d);
	}
}
