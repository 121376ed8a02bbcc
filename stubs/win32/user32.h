/* Plain stand-in for user32.dll (user32.c, menus.c, controls.c): the window record and the
   Win32 constants the stand-in acts on. */
#ifndef USER32_STUB_H
#define USER32_STUB_H
#include "win32.h"

typedef struct Cls { struct Cls *next; char *name; WNDCLASS wc; ATOM atom; } Cls;
typedef struct Wnd {
  struct Wnd *next; HWND h, parent, owner; Cls *cls; WNDPROC proc;
  DWORD style, ex, tid; int x, y, w, hgt, kind, dying;
  char *text; LONG_PTR id; HMENU menu; void *ctl;
} Wnd;

#define WS_POPUP 0x80000000u
#define WS_CHILD 0x40000000u
#define WS_MINIMIZE 0x20000000u
#define WS_VISIBLE 0x10000000u
#define WS_DISABLED 0x08000000u
#define WS_MAXIMIZE 0x01000000u
#define WS_CAPTION 0x00C00000u
#define WS_BORDER 0x00800000u
#define WS_DLGFRAME 0x00400000u
#define WS_THICKFRAME 0x00040000u
#define WS_EX_CLIENTEDGE 0x200u
#define CW_USEDEFAULT 0x80000000u
#define GWL_WNDPROC (-4)
#define GWL_ID (-12)
#define GWL_STYLE (-16)
#define GWL_EXSTYLE (-20)
#define GW_HWNDNEXT 2
#define GW_OWNER 4
#define HWND_TOP ((HWND)0)
#define HWND_BOTTOM ((HWND)1)
#define HWND_MESSAGE ((HWND)-3)
#define SWP_NOSIZE 1u
#define SWP_NOMOVE 2u
#define SWP_NOZORDER 4u
#define SWP_NOACTIVATE 0x10u
#define SWP_FRAMECHANGED 0x20u
#define SWP_SHOWWINDOW 0x40u
#define SWP_HIDEWINDOW 0x80u
#define SWP_NOSENDCHANGING 0x400u
#define SW_HIDE 0
#define SW_SHOW 5
#define WA_INACTIVE 0
#define WA_ACTIVE 1

#define WM_CREATE 0x01
#define WM_DESTROY 0x02
#define WM_MOVE 0x03
#define WM_SIZE 0x05
#define WM_ACTIVATE 0x06
#define WM_SETFOCUS 0x07
#define WM_KILLFOCUS 0x08
#define WM_ENABLE 0x0A
#define WM_SETTEXT 0x0C
#define WM_GETTEXT 0x0D
#define WM_GETTEXTLENGTH 0x0E
#define WM_CLOSE 0x10
#define WM_QUERYENDSESSION 0x11
#define WM_QUIT 0x12
#define WM_QUERYOPEN 0x13
#define WM_SHOWWINDOW 0x18
#define WM_MOUSEACTIVATE 0x21
#define WM_WINDOWPOSCHANGING 0x46
#define WM_WINDOWPOSCHANGED 0x47
#define WM_NOTIFYFORMAT 0x55
#define WM_NCCREATE 0x81
#define WM_NCDESTROY 0x82
#define WM_NCHITTEST 0x84
#define WM_NCACTIVATE 0x86
#define WM_KEYDOWN 0x100
#define WM_KEYUP 0x101
#define WM_CHAR 0x102
#define WM_SYSKEYDOWN 0x104
#define WM_SYSKEYUP 0x105
#define WM_SYSCOMMAND 0x112
#define WM_MOUSEMOVE 0x200
#define WM_MOUSELAST 0x20D
#define WM_CAPTURECHANGED 0x215

Wnd *Win32Stub_Find(HWND h);
Cls *Win32Stub_AddClass(const WNDCLASS *wc);
void Win32Stub_ClientSize(Wnd *w, int *cw, int *ch);
void Win32Stub_InitDesktop(WNDPROC proc);
void Ctl_RegisterClasses(void);
void Ctl_Free(Wnd *w);
EXPORT LRESULT SendMessage(HWND, UINT, WPARAM, LPARAM);
EXPORT LRESULT DefWindowProc(HWND, UINT, WPARAM, LPARAM);
EXPORT HWND CreateWindowEx(DWORD, const char *, const char *, DWORD, int, int, int, int, HWND, HMENU, HINSTANCE, void *);
EXPORT BOOL DestroyWindow(HWND);
EXPORT BOOL ShowWindow(HWND, int);
EXPORT BOOL DestroyMenu(HMENU);
EXPORT BOOL ClientToScreen(HWND, POINT *);
#endif
