namespace Elrevia.Delphi
{
	/// <summary>
	/// Marks an int that indexes an image list, where -1 means no image.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.All)]
	public class TImageIndexAttribute : System.Attribute
	{
	}
}
