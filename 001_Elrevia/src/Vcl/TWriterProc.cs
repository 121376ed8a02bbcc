namespace Elrevia.Vcl
{
	/// <summary>
	/// Writes one defined property's value; the counterpart of TReaderProc.
	/// </summary>
	public delegate void TWriterProc(TWriter Writer);
}
