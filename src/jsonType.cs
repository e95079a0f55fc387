/*
 * The kinds of value a json node holds.
 */
public enum jsonType
{
	_undefined,
	_null,
	_boolean,
	_number,
	_string,
	_array,
	_object
}
