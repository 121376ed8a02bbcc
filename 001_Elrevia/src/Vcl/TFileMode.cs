namespace Elrevia.Vcl
{
	/// <summary>
	/// The low two bits pick the access, the next four the sharing; fmCreate stands alone.
	/// </summary>
	[System.Flags]
	public enum TFileMode : ushort
	{
		fmOpenRead = 0x0000,
		fmOpenWrite = 0x0001,
		fmOpenReadWrite = 0x0002,
		fmShareExclusive = 0x0010,
		fmShareDenyWrite = 0x0020,
		fmShareDenyRead = 0x0030,
		fmShareDenyNone = 0x0040,
		fmCreate = 0xFF00
	}
}
