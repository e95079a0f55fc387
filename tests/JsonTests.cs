/*
 * Exercises the json class. fromString parses text into a tree that is read through typed getters,
 * and _get gives an undefined-typed value for an absent key. stringify writes the tree back as
 * compact text. Malformed text must throw, and number output must not depend on the current
 * culture.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class JsonTests : Escena
{
	[Fact]
	public void ParsesNestedTextWithEscapesAndReadsTypedMembers()
	{
		// The JSON escapes here decode to a quote, an accented letter and a newline, as the next
		// assertion expects.
		var obj = json.fromString("{\"nombre\": \"Mi\\\"s\\u00ed\\n\", \"datos\": [1.5, -2e2, true, null, {\"k\": false}], \"vacio\": {}}");
		Assert.Equal("Mi\"s\u00ed\n", obj.getString("nombre"));
		json datos = obj.getArray("datos");
		Assert.Equal(5, datos.length());
		Assert.Equal(1.5, datos.getNumber(0));
		Assert.Equal(-200, datos.getNumber(1));
		Assert.True(datos.getBoolean(2));
		Assert.Equal(jsonType._null, datos._get(3).type);
		Assert.False(datos.getObject(4).getBoolean("k"));
		Assert.Equal(0, obj.getObject("vacio").length());
	}

	[Fact]
	public void GetByKeyGivesTheMemberOrUndefined()
	{
		var obj = json.fromString("{\"name\": \"Tom\"}");
		Assert.Equal("Tom", obj._get("name").string_value);
		Assert.Equal(jsonType._undefined, obj._get("age").type);
	}

	[Fact]
	public void StringifyRoundTripsEscapedText()
	{
		var obj = json._object();
		obj._set("t\"ab", "a\\b\t\u0001/");
		obj._set("n", 17);
		string texto = obj.stringify();
		// The quote, the backslash, the tab and U+0001 are escaped, the slash is left as it is,
		// and no spaces appear between tokens.
		Assert.Equal("{\"t\\\"ab\":\"a\\\\b\\t\\u0001/\",\"n\":17}", texto);
		Assert.Equal(texto, json.fromString(texto).stringify());
		CultureInfo antes = CultureInfo.CurrentCulture;
		// es-ES writes decimals with a comma, so this shows 1.5 still comes out with a point. The
		// finally restores the culture for later tests.
		CultureInfo.CurrentCulture = new CultureInfo("es-ES");
		try { Assert.Equal("[1.5,2]", json.fromString("[1.5,2]").stringify()); }
		finally { CultureInfo.CurrentCulture = antes; }
	}

	/// <summary>
	/// The cases are an unclosed object, a trailing comma, a missing colon, an unterminated string,
	/// text after the value and a cut-off literal.
	/// </summary>
	[Theory]
	[InlineData("{\"a\": 1")]
	[InlineData("[1, 2,]")]
	[InlineData("{\"a\" 1}")]
	[InlineData("\"sin fin")]
	[InlineData("[1] x")]
	[InlineData("nul")]
	public void MalformedTextThrows(string texto)
	{
		Assert.ThrowsAny<Exception>(() => json.fromString(texto));
	}

	[Fact]
	public void TestLogsTheSample()
	{
		json.test();
		Assert.Contains("obj.foo: bar", Engine.Logs);
		Assert.Contains("obj.baz[2]: 17", Engine.Logs);
		Assert.Contains("obj.baz[3].fish: soup", Engine.Logs);
		Assert.Contains("stringified: {\"foo\":\"bar\",\"baz\":[17,18,19,{\"fish\":\"soup\"}]}", Engine.Logs);
		Assert.Contains("[1,\"two\",{\"foo\":\"bar\"}]", Engine.Logs);
	}
}
