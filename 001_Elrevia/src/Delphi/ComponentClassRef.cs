namespace Elrevia.Delphi
{
	/// <summary>
	/// Another name for TClass, in its one line of descent (see TClass).
	/// </summary>
	public class ComponentClassRef : TClass
	{
	}
}
