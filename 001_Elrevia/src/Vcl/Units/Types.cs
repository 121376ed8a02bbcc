/*
 * Static rectangle and point helpers, most of which forward to methods on TRect, TPoint and
 * TSmallPoint. SplitRect and CenteredRect compute their results here from edge coordinates. The
 * static constructor sets EmptyRect and forces the Delphi System unit's class constructor to run
 * before the empty UnitInitialization hook.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl;

namespace Elrevia.Vcl.Units
{
  public sealed class Types
  {
    private static class TypeDeclarations
    {
      private static int[] TIntegerDynArray;
      private static TPoint TPoint;
      private static TSmallPoint TSmallPoint;
      private static TSize TSize;
      private static TRect TRect;
      private static TSplitRectType TSplitRectType;
    };

    // Definitions
    public static TRect EmptyRect;


    // Routines
    public static bool EqualRect([In] TRect R1, [In] TRect R2)
    {
      return R1.Equals(R2);
    }
    public static int RectWidth([In] TRect R1)
    {
      return R1.GetWidth();
    }
    public static int RectHeight([In] TRect R1)
    {
      return R1.GetHeight();
    }
    public static TRect Rect(int ALeft, int ATop, int ARight, int ABottom)
    {
      return TRect.Create(ALeft, ATop, ARight, ABottom);
    }
    public static bool PtInRect([In] TRect ARect, [In] TPoint P)
    {
      return ARect.Contains(P);
    }
    public static bool IntersectRect(out TRect ARect, [In] TRect R1, [In] TRect R2)
    {
      return R1.GetIntersect(R2, out ARect);
    }
    public static bool IsRectEmpty([In] TRect ARect)
    {
      return ARect.IsEmpty();
    }
    public static bool OffsetRect(ref TRect ARect, int DX, int DY)
    {
      bool result;
      // The rectangle is replaced with a shifted copy, and the method returns true whatever the
      // offsets.
      ARect = ARect.GetOffset(DX, DY);
      result = true;
      return result;
    }
    public static TRect Bounds(int ALeft, int ATop, int AWidth, int AHeight)
    {
      return TRect.Bounds(ALeft, ATop, AWidth, AHeight);
    }
    public static TPoint CenterPoint([In] TRect ARect)
    {
      return ARect.GetCenterPoint();
    }
    /// <summary>
    /// Keeps the chosen edge and moves the opposite edge to Size units from it. For example,
    /// Rect(0,0,100,50) with srLeft and Size 30 gives (0,0,30,50). A kind outside the four cases
    /// returns Rect unchanged.
    /// </summary>
    public static TRect SplitRect(TRect Rect, TSplitRectType SplitType, int Size)
    {
      TRect result;
      TRect R;
      TSplitRectType Kind;
      result = Rect;
      R = Rect;
      Kind = SplitType;
      switch (Kind)
      {
        case TSplitRectType.srLeft: result.Right = Rect.Left + Size; break;
        case TSplitRectType.srRight: result.Left = Rect.Right - Size; break;
        case TSplitRectType.srTop: result.Bottom = Rect.Top + Size; break;
        case TSplitRectType.srBottom: result.Top = Rect.Bottom - Size; break;
      }
      return result;
    }
    public static TRect SplitRect(TRect Rect, TSplitRectType SplitType, double Percent)
    {
      TRect result;
      TRect R;
      TSplitRectType Kind;
      result = Rect;
      R = Rect;
      Kind = SplitType;
      switch (Kind)
      {
        // Percent is a fraction of the width or height, not 0 to 100. With width 100 and Percent
        // 0.25, Round gives 25, so Right = Left + 25.
        case TSplitRectType.srLeft: result.Right = (int)(Rect.Left + Elrevia.Delphi.Units.System.Round(Percent * RectWidth(R))); break;
        case TSplitRectType.srRight: result.Left = (int)(Rect.Right - Elrevia.Delphi.Units.System.Round(Percent * RectWidth(R))); break;
        case TSplitRectType.srTop: result.Bottom = (int)(Rect.Top + Elrevia.Delphi.Units.System.Round(Percent * RectHeight(R))); break;
        case TSplitRectType.srBottom: result.Top = (int)(Rect.Bottom - Elrevia.Delphi.Units.System.Round(Percent * RectHeight(R))); break;
      }
      return result;
    }
    /// <summary>
    /// Only the width and height of CenteredRect are used; its position is ignored.
    /// </summary>
    public static TRect CenteredRect(TRect SourceRect, TRect CenteredRect)
    {
      TRect result;
      int W;
      int H;
      int CX;
      int CY;
      W = RectWidth(CenteredRect);
      H = RectHeight(CenteredRect);
      CX = (SourceRect.Right + SourceRect.Left) / 2;
      CY = (SourceRect.Top + SourceRect.Bottom) / 2;
      // With an odd size, the extra unit goes to the right or bottom. For W=5 and CX=10, Left is
      // 10-2=8 and Right is 10+3=13, so the width stays 5.
      result = Rect(CX - W / 2, CY - H / 2, CX + (W + 1) / 2, CY + (H + 1) / 2);
      return result;
    }
    public static TPoint Point(int AX, int AY)
    {
      return TPoint.Create(AX, AY);
    }
    public static TSmallPoint SmallPoint(short AX, short AY)
    {
      return TSmallPoint.Create(AX, AY);
    }
    public static TSmallPoint SmallPoint(System.UInt32 XY)
    {
      return TSmallPoint.Create(XY);
    }
    public static bool InvalidPoint([In] TPoint At)
    {
      return At.IsInvalid();
    }
    public static bool InvalidPoint([In] TSmallPoint At)
    {
      return At.IsInvalid();
    }
    public static void UnitInitialization()
    {
    }
    static Types()
    {
      // This type's class constructor is already executing, so the runtime does not run it a
      // second time.
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
      EmptyRect = new TRect();
      // This ensures the System unit that provides Round is initialized before UnitInitialization
      // runs.
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.Units.System).TypeHandle);
      UnitInitialization();
    }
  }
}
