/// <summary>
/// An internal class with no fields, methods or constructors.
/// </summary>
internal class EmptyMarker
{
}
