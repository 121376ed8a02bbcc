namespace Elrevia.Vcl
{
  /// <summary>
  /// Laid out as the Win32 POINT, so it marshals straight into message buffers.
  /// </summary>
  public struct TPoint
  {
    public int X;
    public int Y;

    public static TPoint Create(int AX, int AY)
    {
      TPoint result;
      result.X = AX;
      result.Y = AY;
      return result;
    }

    /// <summary>
    /// (-1, -1) is the point a keyboard-invoked context menu carries in place of a mouse position.
    /// </summary>
    public bool IsInvalid()
    {
      return X == -1 && Y == -1;
    }
  }
}
