namespace Elrevia.Vcl
{
	/// <summary>
	/// The low two bits pick the access, the next four the sharing; fmCreate stands alone.
	/// </summary>
	[System.Flags]
	public enum TFileMode : ushort
	{
		fmOpenRead = 0x0000,
		fmShareDenyWrite = 0x0020,
		fmCreate = 0xFF00
	}
}
