using System;
using System.Runtime.InteropServices;
using Elrevia.Win32;

namespace Elrevia.Vcl
{
  // The Win32 records the library passes to the API and through message parameters. Each keeps
  // the C field order, so sequential layout with natural alignment gives the C offsets; pointer
  // fields are IntPtr because the receiver, not the marshaler, owns what they point to.

  public struct tagMSG
  {
    public IntPtr hwnd;
    public uint message;
    public IntPtr wParam, lParam;
    public uint time;
    public TPoint pt;
  }

  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
  public struct tagWNDCLASS
  {
    public uint style;
    public TFNWndProc lpfnWndProc;
    public int cbClsExtra, cbWndExtra;
    public IntPtr hInstance, hIcon, hCursor, hbrBackground;
    public string lpszMenuName, lpszClassName;
  }

  public struct tagWINDOWPOS
  {
    public IntPtr hwnd, hwndInsertAfter;
    public int x, y, cx, cy;
    public uint flags;
  }

  public struct tagWINDOWPLACEMENT
  {
    public uint length, flags, showCmd;
    public TPoint ptMinPosition, ptMaxPosition;
    public TRect rcNormalPosition;
  }

  public struct tagMONITORINFO
  {
    public uint cbSize;
    public TRect rcMonitor, rcWork;
    public uint dwFlags;
  }

  public struct tagCOMPOSITIONFORM
  {
    public uint dwStyle;
    public TPoint ptCurrentPos;
    public TRect rcArea;
  }

  public struct _STARTUPINFO
  {
    public uint cb;
    public IntPtr lpReserved, lpDesktop, lpTitle;
    public uint dwX, dwY, dwXSize, dwYSize, dwXCountChars, dwYCountChars, dwFillAttribute, dwFlags;
    public ushort wShowWindow, cbReserved2;
    public IntPtr lpReserved2, hStdInput, hStdOutput, hStdError;
  }

  public struct tagANIMATIONINFO
  {
    public uint cbSize;
    public int iMinAnimate;
  }

  public struct tagLOGBRUSH
  {
    public uint lbStyle, lbColor;
    public IntPtr lbHatch;
  }

  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
  public struct tagNONCLIENTMETRICS
  {
    public uint cbSize;
    public int iBorderWidth, iScrollWidth, iScrollHeight, iCaptionWidth, iCaptionHeight;
    public tagLOGFONT lfCaptionFont;
    public int iSmCaptionWidth, iSmCaptionHeight;
    public tagLOGFONT lfSmCaptionFont;
    public int iMenuWidth, iMenuHeight;
    public tagLOGFONT lfMenuFont, lfStatusFont, lfMessageFont;
  }

  /// <summary>
  /// The header every WM_NOTIFY parameter starts with; code is signed, as the notification codes
  /// are negative.
  /// </summary>
  public struct tagNMHDR
  {
    public IntPtr hwndFrom, idFrom;
    public int code;
  }

  public struct tagDRAWITEMSTRUCT
  {
    public uint CtlType, CtlID, itemID, itemAction, itemState;
    public IntPtr hwndItem, hDC;
    public TRect rcItem;
    public IntPtr itemData;
  }

  public struct tagINITCOMMONCONTROLSEX
  {
    public uint dwSize, dwICC;
  }

  public struct tagLVITEM
  {
    public uint mask;
    public int iItem, iSubItem;
    public uint state, stateMask;
    public IntPtr pszText;
    public int cchTextMax, iImage;
    public IntPtr lParam;
    public int iIndent, iGroupId;
  }

  public struct tagLVCOLUMN
  {
    public uint mask;
    public int fmt, cx;
    public IntPtr pszText;
    public int cchTextMax, iSubItem, iImage, iOrder;
  }

  public struct tagLVGROUP
  {
    public uint cbSize, mask;
    public IntPtr pszHeader;
    public int cchHeader;
    public IntPtr pszFooter;
    public int cchFooter, iGroupId;
    public uint stateMask, state;
  }

  public struct tagTCITEM
  {
    public uint mask, dwState, dwStateMask;
    public IntPtr pszText;
    public int cchTextMax, iImage;
    public IntPtr lParam;
  }

  public struct tagTCHITTESTINFO
  {
    public TPoint pt;
    public uint flags;
  }

  /// <summary>
  /// The two state bytes are followed by padding up to dwData's alignment, as in C.
  /// </summary>
  public struct _TBBUTTON
  {
    public int iBitmap, idCommand;
    public byte fsState, fsStyle;
    public IntPtr dwData, iString;
  }

  // Only named by declarations nothing in the build calls; nothing fills or reads their fields.
  public struct _NOTIFYICONDATA { }
  public struct _IMAGEINFO { }
  public struct BUTTON_IMAGELIST { }
  public struct tagLVFINDINFO { }
  public struct tagLVHITTESTINFO { }
  public struct _PRINTER_INFO_4 { }
  public struct _PRINTER_INFO_5 { }
}
