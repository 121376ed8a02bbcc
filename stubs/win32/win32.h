/* Plain stand-in for the Win32 DLLs (user32, gdi32, kernel32, comctl32, ...), for running the
   Elrevia.Vcl library on machines without Win32. Shared types; layouts follow the Win32 structs
   the C# declarations pass (ANSI forms: under Mono strings travel as UTF-8 char*). */
#ifndef WIN32_STUB_H
#define WIN32_STUB_H
#include <stdint.h>
#include <stddef.h>

typedef intptr_t LPARAM, LRESULT, LONG_PTR;
typedef uintptr_t WPARAM, UINT_PTR;
typedef void *HANDLE;
typedef intptr_t HWND, HMENU, HGDIOBJ, HDC, HINSTANCE, HHOOK;
typedef uint32_t UINT, DWORD, COLORREF;
typedef int32_t BOOL, LONG;
typedef uint16_t ATOM;
typedef LRESULT (*WNDPROC)(HWND, UINT, WPARAM, LPARAM);

typedef struct { LONG left, top, right, bottom; } RECT;
typedef struct { LONG x, y; } POINT;
typedef struct { LONG cx, cy; } SIZE;
typedef struct { HWND hwnd; UINT message; WPARAM wParam; LPARAM lParam; DWORD time; POINT pt; } MSG;
typedef struct {
  UINT style; WNDPROC lpfnWndProc; int cbClsExtra, cbWndExtra; HINSTANCE hInstance;
  HANDLE hIcon, hCursor, hbrBackground; const char *lpszMenuName, *lpszClassName;
} WNDCLASS;
typedef struct {
  void *lpCreateParams; HINSTANCE hInstance; HMENU hMenu; HWND hwndParent;
  int cy, cx, y, x; LONG style; const char *lpszName, *lpszClass; DWORD dwExStyle;
} CREATESTRUCT;
typedef struct { HWND hwnd, hwndInsertAfter; int x, y, cx, cy; UINT flags; } WINDOWPOS;
typedef struct {
  LONG lfHeight, lfWidth, lfEscapement, lfOrientation, lfWeight;
  uint8_t lfItalic, lfUnderline, lfStrikeOut, lfCharSet, lfOutPrecision, lfClipPrecision,
    lfQuality, lfPitchAndFamily;
  char lfFaceName[32];
} LOGFONT;
typedef struct {
  LONG tmHeight, tmAscent, tmDescent, tmInternalLeading, tmExternalLeading, tmAveCharWidth,
    tmMaxCharWidth, tmWeight, tmOverhang, tmDigitizedAspectX, tmDigitizedAspectY;
  uint8_t tmFirstChar, tmLastChar, tmDefaultChar, tmBreakChar, tmItalic, tmUnderlined,
    tmStruckOut, tmPitchAndFamily, tmCharSet;
} TEXTMETRIC;

#define TRUE 1
#define FALSE 0
#define EXPORT __attribute__((visibility("default")))

/* the gdi32 helper that user32 uses for the DCs it hands out */
EXPORT void Win32Stub_SetDCBox(HDC dc, int w, int h);
#endif
