namespace Elrevia.Delphi
{
	/// <summary>
	/// An open text file, as ITextDeviceFactory opens and closes it; nothing in the program opens one.
	/// </summary>
	public class Text
	{
	}
}
