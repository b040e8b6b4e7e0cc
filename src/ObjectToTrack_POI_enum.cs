/// <summary>
/// The kind of a debug line: fixed text, the value of a property, or the result of a method.
/// </summary>
public enum ObjectToTrack_POI_enum
{
	textOnly,
	property,
	method
}
