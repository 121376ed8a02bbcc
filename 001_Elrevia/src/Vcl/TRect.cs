namespace Elrevia.Vcl
{
  /// <summary>
  /// Laid out as the Win32 RECT. Right and Bottom are exclusive, so the width is Right - Left and
  /// a point on the right or bottom edge lies outside.
  /// </summary>
  public struct TRect
  {
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;

    public static TRect Create(int ALeft, int ATop, int ARight, int ABottom)
    {
      TRect result;
      result.Left = ALeft;
      result.Top = ATop;
      result.Right = ARight;
      result.Bottom = ABottom;
      return result;
    }

    public static TRect Bounds(int ALeft, int ATop, int AWidth, int AHeight)
    {
      return Create(ALeft, ATop, ALeft + AWidth, ATop + AHeight);
    }

    public int GetWidth()
    {
      return Right - Left;
    }

    public int GetHeight()
    {
      return Bottom - Top;
    }

    public bool IsEmpty()
    {
      return Right <= Left || Bottom <= Top;
    }

    public bool Contains(TPoint P)
    {
      return P.X >= Left && P.X < Right && P.Y >= Top && P.Y < Bottom;
    }

    /// <summary>
    /// Rectangles that do not overlap give the all-zero rectangle and false.
    /// </summary>
    public bool GetIntersect(TRect R, out TRect Intersect)
    {
      Intersect = Create(System.Math.Max(Left, R.Left), System.Math.Max(Top, R.Top), System.Math.Min(Right, R.Right), System.Math.Min(Bottom, R.Bottom));
      if (Intersect.IsEmpty())
        Intersect = new TRect();
      return !Intersect.IsEmpty();
    }

    public TRect GetOffset(int DX, int DY)
    {
      return Create(Left + DX, Top + DY, Right + DX, Bottom + DY);
    }

    public TPoint GetCenterPoint()
    {
      return TPoint.Create((Left + Right) / 2, (Top + Bottom) / 2);
    }

    public TPoint TopLeft
    {
      get { return TPoint.Create(Left, Top); }
      set { Left = value.X; Top = value.Y; }
    }

    public TPoint BottomRight
    {
      set { Right = value.X; Bottom = value.Y; }
    }
  }
}
