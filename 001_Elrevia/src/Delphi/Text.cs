namespace Elrevia.Delphi
{
	/// <summary>
	/// An open text file, as ITextDeviceFactory opens and closes it. Nothing in the program opens
	/// one, so it carries nothing yet.
	/// </summary>
	public class Text
	{
	}
}
