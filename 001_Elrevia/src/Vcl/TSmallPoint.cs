namespace Elrevia.Vcl
{
  /// <summary>
  /// The two 16-bit coordinates a mouse message packs into one parameter, X in the low word.
  /// </summary>
  public struct TSmallPoint
  {
    public short X;
    public short Y;

    public static TSmallPoint Create(short AX, short AY)
    {
      TSmallPoint result;
      result.X = AX;
      result.Y = AY;
      return result;
    }

    public static TSmallPoint Create(uint XY)
    {
      return Create(unchecked((short)XY), unchecked((short)(XY >> 16)));
    }

    public bool IsInvalid()
    {
      return X == -1 && Y == -1;
    }
  }
}
