/*
 * Builds, queries and prints a JSON-like tree in which every node is a json object tagged by
 * jsonType. Objects keep parallel keys and values arrays, arrays use values alone, and scalars
 * live in number_value, string_value or boolean_value. Static factories create typed nodes, _push
 * and _set grow the arrays by copying them, and the getters look members up through indexOf and
 * getType. toString and stringify walk the tree recursively, and parsing is handed to JSONParse.
 */
using System;
using UnityEngine;


[System.Serializable]
public partial class json
{

	public jsonType type; //the value type of this node
	public string[] keys;  //the key-values of this node's members
	public json[] values;  //the list-values of this node's members	

	public double number_value;  //defaults to 0
	public string string_value = ""; //defaults to empty
	public bool boolean_value;   //defaults to false

	/// <summary>
	/// A bare node has no keys or values arrays, so length() reports 0 for it.
	/// </summary>
	public json()
	{
		type = jsonType._undefined;
	}

	/// <summary>
	/// Readable form meant for logs: strings are not quoted and object members are written as key:
	/// value. stringify is the variant that quotes and encodes.
	/// </summary>
	public virtual string toString()
	{
		string result = null;
		int i = 0;

		switch(type)
		{
		case jsonType._string:
		case jsonType._undefined:
		case jsonType._null:
		case jsonType._boolean:
			result = string_value;
			break;
		case jsonType._array:
			result = "[";
			// Every element after the first gets a leading comma, so values 1 and 2 print as
			// [1,2].
			for(i = 0; i < values.Length; i++)
				result = result + (i != 0 ? "," + values[i].toString() : values[i].toString());
			result = result + "]";
			break;
		case jsonType._object:
			result = "{";
			for(i = 0; i < values.Length; i++)
				result = result + (i != 0 ? "," + keys[i] + ": " + values[i].toString() : keys[i] + ": " + values[i].toString());
			result = result + "}";
			break;
		case jsonType._number:
			// Uses C#'s default double formatting, so 17 prints as 17; the decimal mark follows
			// the current culture.
			result = "" + number_value;
			break;
		}


		return result;
	}



	/// <summary>
	/// Counts members of arrays and objects alike, and returns 0 when values was never created.
	/// </summary>
	public virtual int length()
	{
		return (values == null ? 0 : values.Length);
	}

	/// <summary>
	/// Strings and keys pass through json_encode and get quotes, while null, boolean and undefined
	/// nodes reuse their string_value text.
	/// </summary>
	public virtual string stringify()
	{
		string result = "";
		int i = 0;

		switch(type)
		{
		case jsonType._string:
			result = "\"" + json_encode(string_value) + "\"";
			break;
		case jsonType._undefined:
		case jsonType._null:
		case jsonType._boolean:
			result = string_value;
			break;
		case jsonType._array:
			result = "[";
			for(i = 0; i < values.Length; i++)
				result = result + (i != 0 ? "," + values[i].stringify() : values[i].stringify());
			result = result + "]";
			break;
		case jsonType._object:
			result = "{";
			for(i = 0; i < values.Length; i++)
				result = result + (i > 0 ? "," : "") + "\"" + json_encode(keys[i]) + "\":" + values[i].stringify();

			result = result + "}";
			break;
		case jsonType._number:
			result = number_value.ToString(System.Globalization.CultureInfo.InvariantCulture);
			break;
		}

		return result;
	}

	//constructors for different types
	public static json _undefined()
	{
		// The type stays _undefined from the constructor; only the text and the false boolean are
		// set.
		var result = new json();
		result.string_value = "undefined";
		result.boolean_value = false;

		return result;
	}

	public static json _array()
	{
		var result = new json();
		result.type = jsonType._array;
		// Starts with an empty values array so that pushes and length work immediately.
		result.values = new json[0];
		return result;
	}

	/// <summary>
	/// Copies values into a growable array, appends the node and copies it back, so every push
	/// allocates a new array. It returns this so calls can be chained, as test does.
	/// </summary>
	public virtual json _push (json val)
	{
		var temp = new UnityScript.Lang.Array(values);
		temp.push(val);
		values = (json[])temp.ToBuiltin(typeof(json));
		return this;
	}

	public virtual json _push(double d)
	{
		return (_push(_number(d)));
	}

	public virtual json _push(string s)
	{
		return (_push(_string(s)));
	}

	public virtual json _push(bool b)
	{
		return (_push(_boolean(b)));
	}

	public static json _object()
	{
		var result = new json();
		result.type = jsonType._object;
		// Both arrays start empty and must keep equal lengths; _set keeps them in step.
		result.keys = new string[0];
		result.values = new json[0];
		return result;
	}

	/// <summary>
	/// Linear search over keys: non-objects and missing keys give -1, and with duplicate keys the
	/// first match wins.
	/// </summary>
	public virtual int indexOf(string key)
	{
        if (type == jsonType._object) {
            for (var i = 0; i < keys.Length; i++)
                if ((keys[i] == key)) return i;
        }

		return -1;
	}

	public virtual bool has(string key)
	{
		return (indexOf(key) >= 0);
	}

	/// <summary>
	/// Checks the bounds and the expected type, returning an undefined node on either failure.
	/// Typed getters therefore return defaults such as 0, false or "undefined" instead of throwing.
	/// The -1 from a missing key lands in the bounds branch, which also pauses the editor through
	/// Debug.Break.
	/// </summary>
	public virtual json getType (int index, jsonType type)
    {
        json result;
        if (index < 0 || index >= values.Length) {
            Debug.LogError("Out of bounds, index: "+index+", type: "+type);
            Debug.Break();
            result = _undefined();
        } else {
            var x = values[index];
            if (x.type != type) {
				Debug.LogError("Expected type" + type + ", found " + x.type);
                result = _undefined();
            }
            else result = x;
		}
		return result;
	}

	/// <summary>
	/// An existing key has its value replaced in place. A new key is appended to both arrays
	/// together so that their indexes keep matching, and a non-object node throws through error.
	/// </summary>
	public virtual json _set(string key, json value)
	{
		int index = indexOf(key);

		if(this.type == jsonType._object) {
			if(index < 0) {
				var temp1 = new UnityScript.Lang.Array(keys);
				var temp2 = new UnityScript.Lang.Array(values);

				temp1.push(key);
				temp2.push(value);

				keys = (string[])temp1.ToBuiltin(typeof(string));
				values = (json[])temp2.ToBuiltin(typeof(json));
			}
			else {
				values[index] = value;
			}
		}
		else
		{
			error(this, "_set called on non-object");
		}

		return this;
	}


	public virtual json _set(string key, double d)
	{
		return (_set(key, _number(d)));
	}



	public virtual json _set(string key, string s)
	{
		return (_set(key, _string(s)));
	}

	public virtual string getString(int index)
	{
		return getType(index, jsonType._string).string_value;
	}

	public virtual string getString(string key)
	{
		return getString(indexOf(key));
	}

	public virtual double getNumber(int index)
	{
		return getType(index, jsonType._number).number_value;
	}

	public virtual double getNumber(string key)
	{
		return getNumber(indexOf(key));
	}

	public virtual bool getBoolean(int index)
	{
		// A missing or non-boolean member comes back as the undefined node and reads as false.
		json x = getType(index, jsonType._boolean);
		bool result = false;

		switch(x.type)
		{
		case jsonType._string:
			result = !("" == x.string_value);
			break;
		case jsonType._undefined:
		case jsonType._null:
			result = false;
			break;
		case jsonType._boolean:
			result = x.boolean_value;
			break;
		case jsonType._array:
			result = true;
			break;
		case jsonType._object:
			result = true;
			break;
		case jsonType._number:
			result = !(x.number_value == 0);
			break;
		}

		return result;
	}

	//convenience, not javascript core
	public virtual Rect getRect(int index)
	{
		// The member must be an object with numeric x, y, width and height; any absent field reads
		// as 0 after an error log.
		json o = getObject(index);
		return new Rect((float)o.getNumber("x"), (float)o.getNumber("y"), (float)o.getNumber("width"), (float)o.getNumber("height"));
	}

	public virtual Rect getRect(string key)
	{
		return getRect(indexOf(key));
	}

	public virtual Vector2 getVector2(int index)
	{
		json o = getObject(index);
		return new Vector2((float)o.getNumber("x"), (float)o.getNumber("y"));
	}

	public virtual Vector2 getVector2(string key)
	{
		return getVector2(indexOf(key));
	}

	public virtual Vector3 getVector3(int index)
	{
		json o = getObject(index);
		return new Vector3((float)o.getNumber("x"), (float)o.getNumber("y"), (float)o.getNumber("z"));
	}

	public virtual Vector3 getVector3(string key)
	{
		return getVector3(indexOf(key));
	}

	public virtual bool getBoolean(string key)
	{
		return getBoolean(indexOf(key));
	}

	public virtual json getArray(int index)
	{
		return getType(index, jsonType._array);
	}

	public virtual json getArray(string key)
	{
		return getArray(indexOf(key));
	}

	public virtual json getObject(int index)
	{
		return getType(index, jsonType._object);
	}

	public virtual json getObject(string key)
	{
		return getObject(indexOf(key));
	}

	public virtual json _get(string key)
	{
		int index = indexOf(key);
		return ((index >= 0) ? values[index] : _undefined());
	}


	/// <summary>
	/// Returns the stored element for arrays; an index past the end or a non-array node throws
	/// through error.
	/// </summary>
	public virtual json _get(int index)
	{
		json result;
		if(type == jsonType._array) {
			if(index >= values.Length) {
				error(this, "index out of bounds: " + index);
			}
			else {
				return values[index];
			}
		}
		else {
			error(this, "not an array");
		}

		result = _undefined();

		return result;
	}

	public static json _null()
	{
		var result = new json();
	result.string_value = "null";
	result.boolean_value = false;
	result.type = jsonType._null;
	return result;
	}

	public static json _boolean(bool b)
	{
		var result = new json();
		// Fills the string and number forms as well, so printing shows true or false and
		// number_value holds 1 or 0.
		result.type = jsonType._boolean;
		result.boolean_value = b;
		result.string_value = (b ? "true" : "false");
		result.number_value = (b ? 1 : 0);
		return result;
	}

	//shortcuts
	public static json _true()
	{
		return _boolean(true);
	}

	public static json _false()
	{
		return _boolean(false);
	}

	public static json _string(string s)
	{
		var result = new json();
		result.type = jsonType._string;
		result.string_value = s;
		return result;
	}

	public static json _number(double d)
	{
		var result = new json();
		result.type = jsonType._number;
		result.number_value = d;
		return result;
	}


	public static json _NaN()
	{
		var result = new json();
		result.type = jsonType._number;
		result.number_value = double.NaN;
		return result;
	}

	public static json fromString(string s)
	{
		return JSONParse.parse(s);
	}

	/// <summary>
	/// Appends the node's readable form to the message and always throws.
	/// </summary>
	private static void error(json json_obj, string msg)
	{
		if (json_obj != null)
			msg += "\n"+json_obj.toString();
		throw new Exception("json error -- " + msg);		
	}

    /// <summary>
    /// Parses a sample text, logs both printed forms and a few typed lookups, then builds an object
    /// and a chained array by hand and prints them.
    /// </summary>
    public static void test()
    {
        var jsonString = "{ \"foo\": \"bar\", \"baz\" : [ 17, 18, 19, { \"fish\" : \"soup\" } ]}";
        
        Debug.Log("JSONParse Unit Tests");
        var obj = json.fromString(jsonString);
        Debug.Log("tostring: " + obj.toString());
        Debug.Log("stringified: " + obj.stringify());
        Debug.Log("obj.foo: " + obj.getString("foo"));
        Debug.Log("obj.baz[2]: " + obj.getArray("baz").getNumber(0));
        Debug.Log("obj.baz[3].fish: " + obj.getArray("baz").getObject(3).getString("fish"));

        var stuff = json._object();
        stuff._set("key", json._string("value"));
        Debug.Log(stuff.stringify());

        var stuff2 = json._array();
        stuff2._push(1)._push("two")._push(json._object()._set("foo","bar"));
        Debug.Log(stuff2.stringify());
    }

}
