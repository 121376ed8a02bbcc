using System.Runtime.InteropServices;

namespace Elrevia.Win32
{
  /// <summary>
  /// The font records of the Win32 API. Under Mono CharSet.Auto is the single-byte form, so the
  /// face name takes 32 bytes as in LOGFONTA.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
  public struct tagLOGFONT
  {
    public int lfHeight, lfWidth, lfEscapement, lfOrientation, lfWeight;
    public byte lfItalic, lfUnderline, lfStrikeOut, lfCharSet, lfOutPrecision, lfClipPrecision, lfQuality, lfPitchAndFamily;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string lfFaceName;
  }

  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
  public struct tagTEXTMETRIC
  {
    public int tmHeight, tmAscent, tmDescent, tmInternalLeading, tmExternalLeading, tmAveCharWidth, tmMaxCharWidth, tmWeight, tmOverhang, tmDigitizedAspectX, tmDigitizedAspectY;
    public byte tmFirstChar, tmLastChar, tmDefaultChar, tmBreakChar, tmItalic, tmUnderlined, tmStruckOut, tmPitchAndFamily, tmCharSet;
  }

  /// <summary>
  /// Only named by the stream interface's Stat; nothing reads its fields.
  /// </summary>
  public struct tagSTATSTG
  {
  }
}
