namespace Elrevia.Delphi
{
	/// <summary>
	/// Another name for TClass, kept because the sources name it; it adds nothing and holds nothing
	/// of its own. The names form one line of descent so that any class reference can stand where
	/// any of them is asked for.
	/// </summary>
	public class h : a
	{
	}
}
