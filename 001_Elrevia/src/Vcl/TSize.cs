namespace Elrevia.Vcl
{
  /// <summary>
  /// Laid out as the Win32 SIZE, which text-extent calls fill.
  /// </summary>
  public struct TSize
  {
    public int cx;
    public int cy;
  }
}
