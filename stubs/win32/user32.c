/* Plain stand-in for user32.dll, for running the Elrevia.Vcl library on machines without Win32.
   It keeps what a window manager keeps: window handles, registered classes and their window
   procedures, parent/owner, styles, rectangles, text, window longs, enabled/visible/focus/
   capture/active state, menus as handles, and a message queue per thread.
   The built-in control classes keep the state the library reads back through messages
   (controls.c). It draws nothing. */
#define _GNU_SOURCE
#include "user32.h"
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdio.h>
#include <time.h>
#include <unistd.h>

DWORD GetCurrentThreadId(void);
DWORD GetCurrentProcessId(void);
DWORD GetTickCount(void);
HDC CreateCompatibleDC(HDC);
BOOL DeleteDC(HDC);
BOOL GetTextExtentPoint32(HDC, const char *, int, SIZE *);

static pthread_mutex_t L;
static pthread_once_t once = PTHREAD_ONCE_INIT;
#define LOCK() (pthread_once(&once, init), pthread_mutex_lock(&L))
#define UNLOCK() pthread_mutex_unlock(&L)

static Cls *classes;
static Wnd *wnds;                 /* z-order: earlier is higher among siblings */
static HWND focus, capture, active, desktop;
static intptr_t next_handle = 0x10000;
static uint8_t keys[256];
static POINT cursor;

static void init(void)
{
  pthread_mutexattr_t a;
  pthread_mutexattr_init(&a);
  pthread_mutexattr_settype(&a, PTHREAD_MUTEX_RECURSIVE);
  pthread_mutex_init(&L, &a);
  Ctl_RegisterClasses();
}

Wnd *Win32Stub_Find(HWND h)
{
  Wnd *w;
  if (!h) return NULL;
  LOCK();
  for (w = wnds; w && w->h != h; w = w->next);
  UNLOCK();
  return w;
}
#define find Win32Stub_Find

static Cls *find_class(const char *name)
{
  Cls *c;
  if ((uintptr_t)name < 0x10000) { for (c = classes; c && c->atom != (ATOM)(uintptr_t)name; c = c->next); return c; }
  for (c = classes; c && strcasecmp(c->name, name); c = c->next);
  return c;
}

Cls *Win32Stub_AddClass(const WNDCLASS *wc)
{
  static ATOM atoms = 0xC000;
  Cls *c = calloc(1, sizeof *c);
  c->wc = *wc;
  c->wc.lpszClassName = c->name = strdup(wc->lpszClassName);
  c->wc.lpszMenuName = (uintptr_t)wc->lpszMenuName < 0x10000 ? wc->lpszMenuName : strdup(wc->lpszMenuName);
  c->atom = atoms++; c->next = classes; classes = c;
  return c;
}
EXPORT ATOM RegisterClass(const WNDCLASS *wc)
{
  ATOM a = 0;
  LOCK();
  if (!find_class(wc->lpszClassName)) a = Win32Stub_AddClass(wc)->atom;
  UNLOCK();
  return a;
}
/* the names are copies: a marshaller may free what it gets back */
EXPORT BOOL GetClassInfo(HINSTANCE inst, const char *name, WNDCLASS *wc)
{
  Cls *c;
  LOCK();
  if ((c = find_class(name))) {
    *wc = c->wc;
    wc->lpszClassName = strdup(c->name);
    wc->lpszMenuName = (uintptr_t)c->wc.lpszMenuName < 0x10000 ? c->wc.lpszMenuName : strdup(c->wc.lpszMenuName);
  }
  UNLOCK();
  return c != NULL;
}

EXPORT UINT RegisterWindowMessage(const char *name)
{
  static struct RM { struct RM *next; char *name; UINT id; } *msgs;
  static UINT ids = 0xC000;
  struct RM *m;
  LOCK();
  for (m = msgs; m && strcasecmp(m->name, name); m = m->next);
  if (!m) { m = calloc(1, sizeof *m); m->name = strdup(name); m->id = ids++; m->next = msgs; msgs = m; }
  UNLOCK();
  return m->id;
}

/* ---- geometry ---- */
static void nc(Wnd *w, int *l, int *t, int *r, int *b)
{
  DWORD s = w->style;
  int e = (s & WS_THICKFRAME) ? 4 : (s & WS_DLGFRAME) ? 3 : (s & WS_BORDER) ? 1 : 0;
  if (w->ex & WS_EX_CLIENTEDGE) e += 2;
  *l = *r = *b = e;
  *t = e + ((s & WS_CAPTION) == WS_CAPTION ? 20 : 0) + (w->menu && !(s & WS_CHILD) ? 20 : 0);
}
static void origin(Wnd *w, int client, int *x, int *y)
{
  int px = 0, py = 0, l, t, r, b;
  Wnd *p = (w->style & WS_CHILD) ? find(w->parent) : NULL;
  if (p) origin(p, 1, &px, &py);
  nc(w, &l, &t, &r, &b);
  *x = px + w->x + (client ? l : 0);
  *y = py + w->y + (client ? t : 0);
}
void Win32Stub_ClientSize(Wnd *w, int *cw, int *ch)
{
  int l, t, r, b;
  nc(w, &l, &t, &r, &b);
  *cw = w->w - l - r; *ch = w->hgt - t - b;
  if (*cw < 0) *cw = 0;
  if (*ch < 0) *ch = 0;
}
EXPORT BOOL GetWindowRect(HWND h, RECT *rc)
{
  Wnd *w;
  LOCK();
  if ((w = find(h))) { origin(w, 0, &rc->left, &rc->top); rc->right = rc->left + w->w; rc->bottom = rc->top + w->hgt; }
  UNLOCK();
  return w != NULL;
}
EXPORT BOOL GetClientRect(HWND h, RECT *rc)
{
  Wnd *w;
  LOCK();
  if ((w = find(h))) { rc->left = rc->top = 0; Win32Stub_ClientSize(w, &rc->right, &rc->bottom); }
  UNLOCK();
  return w != NULL;
}
static void client_org(HWND h, int *x, int *y)
{
  Wnd *w = find(h);
  *x = *y = 0;
  if (w) origin(w, 1, x, y);
}
EXPORT int MapWindowPoints(HWND from, HWND to, POINT *pts, UINT n)
{
  int fx, fy, tx, ty;
  LOCK();
  client_org(from, &fx, &fy); client_org(to, &tx, &ty);
  UNLOCK();
  for (UINT i = 0; i < n; i++) { pts[i].x += fx - tx; pts[i].y += fy - ty; }
  return (int)(((fx - tx) & 0xFFFF) | ((uint32_t)(fy - ty) << 16));
}
EXPORT BOOL ClientToScreen(HWND h, POINT *p) { MapWindowPoints(h, 0, p, 1); return find(h) != NULL; }

EXPORT BOOL OffsetRect(RECT *r, int dx, int dy) { r->left += dx; r->top += dy; r->right += dx; r->bottom += dy; return TRUE; }
EXPORT BOOL IntersectRect(RECT *d, const RECT *a, const RECT *b)
{
  RECT r = { a->left > b->left ? a->left : b->left, a->top > b->top ? a->top : b->top,
             a->right < b->right ? a->right : b->right, a->bottom < b->bottom ? a->bottom : b->bottom };
  if (r.left >= r.right || r.top >= r.bottom) r = (RECT){ 0, 0, 0, 0 };
  *d = r;
  return r.right != 0 || r.bottom != 0 || r.left != 0 || r.top != 0;
}

/* ---- sending ---- */
EXPORT LRESULT SendMessage(HWND h, UINT m, WPARAM w, LPARAM l)
{
  Wnd *p;
  WNDPROC proc = NULL;
  LOCK();
  if ((p = find(h))) proc = p->proc;
  UNLOCK();
  return proc ? proc(h, m, w, l) : 0;
}
EXPORT LRESULT CallWindowProc(WNDPROC proc, HWND h, UINT m, WPARAM w, LPARAM l) { return proc ? proc(h, m, w, l) : 0; }

/* ---- focus, activation, capture ---- */
static int within(HWND h, HWND top)
{
  for (Wnd *w = find(h); w; w = (w->style & WS_CHILD) ? find(w->parent) : NULL)
    if (w->h == top) return 1;
  return 0;
}
static HWND top_of(HWND h)
{
  Wnd *w = find(h);
  while (w && (w->style & WS_CHILD) && find(w->parent)) w = find(w->parent);
  return w ? w->h : 0;
}
static HWND SetActiveWindow(HWND h)
{
  HWND old;
  LOCK();
  old = active;
  if (h == old || (h && !find(h))) { UNLOCK(); return old; }
  active = h;
  UNLOCK();
  if (find(old)) SendMessage(old, WM_ACTIVATE, WA_INACTIVE, h);
  if (h) SendMessage(h, WM_ACTIVATE, WA_ACTIVE, old);
  return old;
}
EXPORT HWND GetActiveWindow(void) { return active; }
EXPORT HWND SetFocus(HWND h)
{
  HWND old, top;
  if (h && !find(h)) return 0;
  if (h == focus) return focus;
  if (h && (top = top_of(h)) != active) SetActiveWindow(top);
  old = focus;
  focus = h;
  if (find(old)) SendMessage(old, WM_KILLFOCUS, h, 0);
  if (h) SendMessage(h, WM_SETFOCUS, old, 0);
  return old;
}
EXPORT HWND GetFocus(void) { return focus; }
EXPORT HWND SetCapture(HWND h) { HWND old = capture; capture = h; return old; }
EXPORT HWND GetCapture(void) { return capture; }
EXPORT BOOL ReleaseCapture(void)
{
  HWND old = capture;
  capture = 0;
  if (old) SendMessage(old, WM_CAPTURECHANGED, 0, 0);
  return TRUE;
}
/* a window that hides or goes gives up the focus, and activation to its owner */
static void leaving(HWND h)
{
  Wnd *w = find(h);
  if (focus && within(focus, h)) focus = 0;
  if (capture && within(capture, h)) capture = 0;
  if (active == h) active = (w && find(w->owner) && (find(w->owner)->style & WS_VISIBLE)) ? w->owner : 0;
}

/* ---- creation and destruction ---- */
EXPORT HWND CreateWindowEx(DWORD ex, const char *cls, const char *name, DWORD style, int x, int y,
                           int cx, int cy, HWND parent, HMENU menu, HINSTANCE inst, void *param)
{
  Cls *c;
  Wnd *w;
  HWND h;
  LOCK();
  if (!(c = find_class(cls)) || ((style & WS_CHILD) && !find(parent))) { UNLOCK(); return 0; }
  w = calloc(1, sizeof *w);
  w->h = h = (next_handle += 2);
  w->cls = c; w->proc = c->wc.lpfnWndProc;
  w->style = style & ~WS_VISIBLE; w->ex = ex; w->tid = GetCurrentThreadId();
  if (style & WS_CHILD) { w->parent = parent; w->id = (LONG_PTR)menu; }
  else { w->owner = top_of(parent); w->menu = menu; }
  w->x = x == (int)CW_USEDEFAULT ? 0 : x; w->y = x == (int)CW_USEDEFAULT ? 0 : y;
  w->w = cx == (int)CW_USEDEFAULT ? 400 : cx; w->hgt = cx == (int)CW_USEDEFAULT ? 300 : cy;
  w->next = wnds; wnds = w;
  UNLOCK();
  CREATESTRUCT cs = { param, inst, menu, parent, w->hgt, w->w, w->y, w->x, (LONG)style, name, cls, ex };
  if (!SendMessage(h, WM_NCCREATE, 0, (LPARAM)&cs)) { DestroyWindow(h); return 0; }
  if (SendMessage(h, WM_CREATE, 0, (LPARAM)&cs) == -1) { DestroyWindow(h); return 0; }
  LOCK();
  if ((w = find(h))) {
    int ox, oy, cw, ch;
    origin(w, 1, &ox, &oy);
    if (w->style & WS_CHILD) { int px, py; client_org(w->parent, &px, &py); ox -= px; oy -= py; }
    Win32Stub_ClientSize(w, &cw, &ch);
    UNLOCK();
    SendMessage(h, WM_SIZE, 0, (LPARAM)((cw & 0xFFFF) | (ch << 16)));
    SendMessage(h, WM_MOVE, 0, (LPARAM)((ox & 0xFFFF) | (oy << 16)));
  } else UNLOCK();
  if ((style & WS_VISIBLE) && find(h)) ShowWindow(h, SW_SHOW);
  return find(h) ? h : 0;
}

static void destroy(HWND h)
{
  Wnd *w, **p;
  HWND kids[256];
  int n = 0;
  if (!(w = find(h)) || w->dying) return;
  w->dying = 1;
  SendMessage(h, WM_DESTROY, 0, 0);
  LOCK();
  for (w = wnds; w && n < 256; w = w->next)
    if ((w->parent == h && (w->style & WS_CHILD)) || (w->owner == h && !(w->style & WS_CHILD))) kids[n++] = w->h;
  UNLOCK();
  while (n) destroy(kids[--n]);
  SendMessage(h, WM_NCDESTROY, 0, 0);
  LOCK();
  leaving(h);
  for (p = &wnds; (w = *p) && w->h != h; p = &w->next);
  if (w) {
    *p = w->next;
    if (!(w->style & WS_CHILD) && w->menu) DestroyMenu(w->menu);
    Ctl_Free(w);
    free(w->text); free(w);
  }
  UNLOCK();
}
EXPORT BOOL DestroyWindow(HWND h)
{
  if (!find(h) || h == desktop) return FALSE;
  destroy(h);
  return TRUE;
}

EXPORT BOOL IsWindow(HWND h) { return find(h) != NULL; }
EXPORT BOOL IsWindowEnabled(HWND h) { Wnd *w = find(h); return w && !(w->style & WS_DISABLED); }
EXPORT BOOL IsWindowVisible(HWND h)
{
  Wnd *w;
  BOOL r = TRUE;
  LOCK();
  for (w = find(h); w && r; w = (w->style & WS_CHILD) ? find(w->parent) : NULL) r = (w->style & WS_VISIBLE) != 0;
  UNLOCK();
  return r && find(h);
}
EXPORT BOOL IsIconic(HWND h) { Wnd *w = find(h); return w && (w->style & WS_MINIMIZE); }
EXPORT BOOL IsChild(HWND parent, HWND h) { return h != parent && find(parent) && within(h, parent) && top_of(h) != h; }
EXPORT HWND GetParent(HWND h)
{
  Wnd *w = find(h);
  return !w ? 0 : (w->style & WS_CHILD) ? w->parent : (w->style & WS_POPUP) ? w->owner : 0;
}
EXPORT HWND GetDesktopWindow(void) { LOCK(); UNLOCK(); return desktop; }

static int siblings(Wnd *a, Wnd *b)
{
  return (a->style & WS_CHILD) ? ((b->style & WS_CHILD) && a->parent == b->parent) : !(b->style & WS_CHILD) && b->h != desktop;
}
EXPORT HWND GetWindow(HWND h, UINT cmd)
{
  Wnd *w = find(h), *v, *r = NULL;
  if (!w) return 0;
  LOCK();
  switch (cmd) {
  case GW_HWNDNEXT: for (v = w->next; v && !siblings(w, v); v = v->next); r = v; break;
  case GW_OWNER: r = find(w->owner); break;
  }
  UNLOCK();
  return r ? r->h : 0;
}
EXPORT HWND GetTopWindow(HWND h)
{
  Wnd *w;
  LOCK();
  for (w = wnds; w && (h ? !((w->style & WS_CHILD) && w->parent == h) : ((w->style & WS_CHILD) || w->h == desktop)); w = w->next);
  UNLOCK();
  return w ? w->h : 0;
}
EXPORT HWND FindWindowEx(HWND parent, HWND after, const char *cls, const char *name)
{
  Wnd *w = after ? find(after) : NULL;
  HWND r = 0;
  if (parent == HWND_MESSAGE) parent = 0;
  LOCK();
  for (w = w ? w->next : wnds; w && !r; w = w->next) {
    if (parent ? !((w->style & WS_CHILD) && w->parent == parent) : ((w->style & WS_CHILD) || w->h == desktop)) continue;
    if (cls && (uintptr_t)cls < 0x10000 ? w->cls->atom != (ATOM)(uintptr_t)cls : cls && strcasecmp(w->cls->name, cls)) continue;
    r = w->h;
  }
  UNLOCK();
  return r;
}
typedef BOOL (*WNDENUMPROC)(HWND, LPARAM);
EXPORT BOOL EnumThreadWindows(DWORD tid, WNDENUMPROC proc, LPARAM lp)
{
  HWND hs[512];
  int n = 0, i;
  Wnd *w;
  LOCK();
  for (w = wnds; w && n < 512; w = w->next) if (w->tid == tid && !(w->style & WS_CHILD)) hs[n++] = w->h;
  UNLOCK();
  for (i = 0; i < n; i++) if (find(hs[i]) && !proc(hs[i], lp)) break;
  return n > 0;
}
EXPORT DWORD GetWindowThreadProcessId(HWND h, DWORD *pid)
{
  Wnd *w = find(h);
  if (pid) *pid = w ? GetCurrentProcessId() : 0;
  return w ? w->tid : 0;
}
static HWND from_point(Wnd *in, POINT p)
{
  for (Wnd *w = wnds; w; w = w->next) {
    RECT r;
    if (!(w->style & WS_VISIBLE) || w->h == desktop || (in ? !((w->style & WS_CHILD) && w->parent == in->h) : (w->style & WS_CHILD) != 0)) continue;
    GetWindowRect(w->h, &r);
    if (p.x >= r.left && p.x < r.right && p.y >= r.top && p.y < r.bottom) { HWND c = from_point(w, p); return c ? c : w->h; }
  }
  return 0;
}
EXPORT HWND WindowFromPoint(POINT p) { HWND h; LOCK(); h = from_point(NULL, p); UNLOCK(); return h ? h : desktop; }

/* ---- position, visibility, state ---- */
EXPORT BOOL SetWindowPos(HWND h, HWND after, int x, int y, int cx, int cy, UINT flags)
{
  Wnd *w, **p, *v;
  WINDOWPOS wp;
  int vis, show, hide, moved, sized;
  LOCK();
  if (!(w = find(h))) { UNLOCK(); return FALSE; }
  vis = (w->style & WS_VISIBLE) != 0;
  show = (flags & SWP_SHOWWINDOW) && !vis; hide = (flags & SWP_HIDEWINDOW) && vis;
  moved = !(flags & SWP_NOMOVE) && (x != w->x || y != w->y);
  sized = !(flags & SWP_NOSIZE) && (cx != w->w || cy != w->hgt);
  wp = (WINDOWPOS){ h, after, flags & SWP_NOMOVE ? w->x : x, flags & SWP_NOMOVE ? w->y : y,
                    flags & SWP_NOSIZE ? w->w : cx, flags & SWP_NOSIZE ? w->hgt : cy, flags };
  UNLOCK();
  if (!moved && !sized && !show && !hide && (flags & SWP_NOZORDER) && !(flags & SWP_FRAMECHANGED)) return TRUE;
  if (!(flags & SWP_NOSENDCHANGING)) SendMessage(h, WM_WINDOWPOSCHANGING, 0, (LPARAM)&wp);
  LOCK();
  if (!(w = find(h))) { UNLOCK(); return FALSE; }
  moved = wp.x != w->x || wp.y != w->y;
  sized = wp.cx != w->w || wp.cy != w->hgt;
  w->x = wp.x; w->y = wp.y; w->w = wp.cx; w->hgt = wp.cy;
  if (show) w->style |= WS_VISIBLE;
  if (hide) { w->style &= ~WS_VISIBLE; leaving(h); }
  if (!(flags & SWP_NOZORDER) && (after != HWND_TOP || wnds != w)) {
    for (p = &wnds; *p != w; p = &(*p)->next);
    *p = w->next;
    if (after == HWND_BOTTOM || (after != HWND_TOP && (long)after > 0 && find(after))) {
      for (p = &wnds; *p; p = &(*p)->next) if (after != HWND_BOTTOM && (*p)->h == after) { p = &(*p)->next; break; }
      if (after == HWND_BOTTOM) for (p = &wnds, v = wnds; v; v = v->next) if (siblings(w, v)) p = &v->next;
    } else p = &wnds;
    w->next = *p; *p = w;
  }
  wp.flags = (flags & ~(SWP_NOMOVE | SWP_NOSIZE)) | (moved ? 0 : SWP_NOMOVE) | (sized || (flags & SWP_FRAMECHANGED) ? 0 : SWP_NOSIZE);
  UNLOCK();
  SendMessage(h, WM_WINDOWPOSCHANGED, 0, (LPARAM)&wp);
  if (show && !(flags & SWP_NOACTIVATE) && find(h) && !(find(h)->style & WS_CHILD)) SetActiveWindow(h);
  return TRUE;
}
EXPORT BOOL ShowWindow(HWND h, int cmd)
{
  Wnd *w = find(h);
  int was, show = cmd != SW_HIDE, act = cmd == 1 || cmd == 2 || cmd == 3 || cmd == 5 || cmd == 9 || cmd == 10;
  if (!w) return FALSE;
  was = (w->style & WS_VISIBLE) != 0;
  if (cmd == 2 || cmd == 6 || cmd == 7 || cmd == 11) w->style = (w->style | WS_MINIMIZE) & ~WS_MAXIMIZE;
  else if (cmd == 3) w->style = (w->style | WS_MAXIMIZE) & ~WS_MINIMIZE;
  else if (cmd == 1 || cmd == 9) w->style &= ~(WS_MINIMIZE | WS_MAXIMIZE);
  if (show != was) {
    SendMessage(h, WM_SHOWWINDOW, show, 0);
    SetWindowPos(h, 0, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOZORDER | SWP_NOACTIVATE | (show ? SWP_SHOWWINDOW : SWP_HIDEWINDOW));
  }
  if (show && act && find(h) && !(w->style & WS_CHILD)) SetActiveWindow(h);
  return was;
}
EXPORT BOOL ShowOwnedPopups(HWND h, BOOL show) { return find(h) != NULL; }
EXPORT BOOL EnableWindow(HWND h, BOOL enable)
{
  Wnd *w = find(h);
  int was;
  if (!w) return FALSE;
  was = (w->style & WS_DISABLED) != 0;
  if (enable) w->style &= ~WS_DISABLED; else w->style |= WS_DISABLED;
  if (!enable && focus && within(focus, h)) SetFocus(0);
  if (was == !enable) return was;
  SendMessage(h, WM_ENABLE, enable != 0, 0);
  return was;
}
typedef struct { UINT length, flags, showCmd; POINT ptMin, ptMax; RECT rcNormal; } WINDOWPLACEMENT;
EXPORT BOOL GetWindowPlacement(HWND h, WINDOWPLACEMENT *wp)
{
  Wnd *w = find(h);
  if (!w) return FALSE;
  wp->flags = 0;
  wp->showCmd = (w->style & WS_MINIMIZE) ? 2 : (w->style & WS_MAXIMIZE) ? 3 : 1;
  wp->ptMin.x = wp->ptMin.y = wp->ptMax.x = wp->ptMax.y = -1;
  wp->rcNormal = (RECT){ w->x, w->y, w->x + w->w, w->y + w->hgt };
  return TRUE;
}

/* ---- window longs ---- */
static LONG_PTR *long_slot(Wnd *w, int i)
{
  return i == GWL_WNDPROC ? (LONG_PTR *)&w->proc : i == GWL_ID ? &w->id : NULL;
}
EXPORT LONG_PTR GetWindowLong(HWND h, int i)
{
  Wnd *w;
  LONG_PTR r = 0, *s;
  LOCK();
  if ((w = find(h))) {
    if (i == GWL_STYLE) r = (LONG)w->style;
    else if (i == GWL_EXSTYLE) r = (LONG)w->ex;
    else if ((s = long_slot(w, i))) memcpy(&r, s, sizeof r);
  }
  UNLOCK();
  return r;
}
EXPORT LONG_PTR SetWindowLong(HWND h, int i, LONG_PTR v)
{
  Wnd *w;
  LONG_PTR r = 0, *s;
  LOCK();
  if ((w = find(h))) {
    if (i == GWL_STYLE) { r = (LONG)w->style; w->style = (DWORD)v; }
    else if (i == GWL_EXSTYLE) { r = (LONG)w->ex; w->ex = (DWORD)v; }
    else if ((s = long_slot(w, i))) { memcpy(&r, s, sizeof r); memcpy(s, &v, sizeof v); }
  }
  UNLOCK();
  return r;
}

/* ---- default window procedure ---- */
static void set_text(Wnd *w, const char *s) { free(w->text); w->text = s ? strdup(s) : NULL; }
EXPORT LRESULT DefWindowProc(HWND h, UINT m, WPARAM wp, LPARAM lp)
{
  Wnd *w = find(h);
  if (!w) return 0;
  switch (m) {
  case WM_NCCREATE: {
    const CREATESTRUCT *cs = (const CREATESTRUCT *)lp;
    if (cs && (uintptr_t)cs->lpszName >= 0x10000) { LOCK(); set_text(w, cs->lpszName); UNLOCK(); }
    return TRUE;
  }
  case WM_SETTEXT: LOCK(); set_text(w, (const char *)lp); UNLOCK(); return TRUE;
  case WM_GETTEXT: {
    int n = 0;
    LOCK();
    if (wp > 0 && lp) { n = w->text ? (int)strlen(w->text) : 0; if (n > (int)wp - 1) n = (int)wp - 1; memcpy((char *)lp, w->text ? w->text : "", n); ((char *)lp)[n] = 0; }
    UNLOCK();
    return n;
  }
  case WM_GETTEXTLENGTH: return w->text ? (LRESULT)strlen(w->text) : 0;
  case WM_CLOSE: DestroyWindow(h); return 0;
  case WM_WINDOWPOSCHANGED: {
    const WINDOWPOS *p = (const WINDOWPOS *)lp;
    int ox, oy, cw, ch;
    LOCK();
    origin(w, 1, &ox, &oy);
    if (w->style & WS_CHILD) { int px, py; client_org(w->parent, &px, &py); ox -= px; oy -= py; }
    Win32Stub_ClientSize(w, &cw, &ch);
    UNLOCK();
    if (!(p->flags & SWP_NOMOVE)) SendMessage(h, WM_MOVE, 0, (LPARAM)((ox & 0xFFFF) | (oy << 16)));
    if (!(p->flags & SWP_NOSIZE)) SendMessage(h, WM_SIZE, (w->style & WS_MINIMIZE) ? 1 : (w->style & WS_MAXIMIZE) ? 2 : 0, (LPARAM)((cw & 0xFFFF) | (ch << 16)));
    return 0;
  }
  case WM_ACTIVATE: if ((wp & 0xFFFF) != WA_INACTIVE && !(w->style & WS_MINIMIZE)) SetFocus(h); return 0;
  case WM_NCACTIVATE: case WM_QUERYENDSESSION: case WM_QUERYOPEN: return TRUE;
  case WM_NCHITTEST: return 1;       /* HTCLIENT */
  case WM_MOUSEACTIVATE: return 1;   /* MA_ACTIVATE */
  case WM_SYSCOMMAND: if ((wp & 0xFFF0) == 0xF060) SendMessage(h, WM_CLOSE, 0, 0); return 0;
  case WM_NOTIFYFORMAT: return lp == 3 ? 1 : 0; /* NF_QUERY: NFR_ANSI, strings are char* here */
  default: return 0;
  }
}

/* ---- queues and hooks ---- */
typedef struct QM { struct QM *next; MSG m; } QM;
typedef struct Q { struct Q *next; DWORD tid; QM *head, **tail; int quit, code; pthread_cond_t cv; } Q;
static Q *queues;

static Q *queue_of(DWORD tid)
{
  Q *q;
  for (q = queues; q && q->tid != tid; q = q->next);
  if (!q) {
    q = calloc(1, sizeof *q);
    q->tid = tid; q->tail = &q->head;
    pthread_cond_init(&q->cv, NULL);
    q->next = queues; queues = q;
  }
  return q;
}
static void post(Q *q, HWND h, UINT m, WPARAM w, LPARAM l)
{
  QM *e = calloc(1, sizeof *e);
  e->m = (MSG){ h, m, w, l, GetTickCount(), cursor };
  *q->tail = e; q->tail = &e->next;
  pthread_cond_broadcast(&q->cv);
}
EXPORT BOOL PostMessage(HWND h, UINT m, WPARAM w, LPARAM l)
{
  Wnd *v;
  BOOL r = TRUE;
  LOCK();
  if ((v = find(h))) post(queue_of(v->tid), h, m, w, l);
  else r = FALSE;
  UNLOCK();
  return r;
}
EXPORT void PostQuitMessage(int code)
{
  LOCK();
  Q *q = queue_of(GetCurrentThreadId());
  q->quit = 1; q->code = code;
  pthread_cond_broadcast(&q->cv);
  UNLOCK();
}

/* No timer is ever set here, so there is none to kill. */
EXPORT BOOL KillTimer(HWND h, UINT_PTR id) { return FALSE; }

/* Hooks are handles only: with no user input there is nothing for a message hook to see. */
EXPORT HHOOK SetWindowsHookEx(int type, void *proc, HINSTANCE inst, DWORD tid) { LOCK(); HHOOK h = (next_handle += 2); UNLOCK(); return h; }
EXPORT BOOL UnhookWindowsHookEx(HHOOK h) { return h != 0; }
EXPORT LRESULT CallNextHookEx(HHOOK h, int code, WPARAM w, LPARAM l) { return 0; }

static int wanted(const MSG *m, HWND h, UINT lo, UINT hi)
{
  if ((lo || hi) && (m->message < lo || m->message > hi) && m->message != WM_QUIT) return 0;
  return !h || (h == (HWND)-1 ? !m->hwnd : (m->hwnd == h || IsChild(h, m->hwnd)));
}
/* Posted messages first, then WM_QUIT, as Win32 orders them. */
static int peek(MSG *out, HWND h, UINT lo, UINT hi, int remove)
{
  DWORD tid = GetCurrentThreadId(), now = GetTickCount();
  QM **p, *e;
  int got = 0;
  LOCK();
  Q *q = queue_of(tid);
  for (p = &q->head; (e = *p) && !wanted(&e->m, h, lo, hi); p = &e->next);
  if (e) {
    *out = e->m; got = 1;
    if (remove) { if (!(*p = e->next)) q->tail = p; free(e); }
  } else if (q->quit) {
    *out = (MSG){ 0, WM_QUIT, (WPARAM)q->code, 0, now, cursor }; got = 1;
    if (remove) q->quit = 0;
  }
  if (got && remove) {
    UINT m = out->message;
    if (m == WM_KEYDOWN || m == WM_SYSKEYDOWN) keys[out->wParam & 0xFF] = 0x80;
    if (m == WM_KEYUP || m == WM_SYSKEYUP) keys[out->wParam & 0xFF] = 0;
    if (m >= WM_MOUSEMOVE && m <= WM_MOUSELAST) {
      POINT pt = { (short)(out->lParam & 0xFFFF), (short)((out->lParam >> 16) & 0xFFFF) };
      ClientToScreen(out->hwnd, &pt);
      cursor = out->pt = pt;
    }
  }
  UNLOCK();
  return got;
}
EXPORT BOOL PeekMessage(MSG *m, HWND h, UINT lo, UINT hi, UINT flags) { return peek(m, h, lo, hi, flags & 1); }
EXPORT BOOL GetMessage(MSG *m, HWND h, UINT lo, UINT hi)
{
  DWORD tid = GetCurrentThreadId();
  while (!peek(m, h, lo, hi, 1)) {
    LOCK();
    Q *q = queue_of(tid);
    if (!q->head && !q->quit) pthread_cond_wait(&q->cv, &L);
    UNLOCK();
  }
  return m->message != WM_QUIT;
}
DWORD WaitForMultipleObjectsEx(DWORD, HANDLE *, BOOL, DWORD, BOOL);
/* waits on the handles in short slices, looking at the queue between them */
EXPORT DWORD MsgWaitForMultipleObjectsEx(DWORD n, HANDLE *hs, DWORD ms, DWORD mask, DWORD flags)
{
  DWORD start = GetTickCount();
  for (;;) {
    MSG m;
    DWORD r = WaitForMultipleObjectsEx(n, hs, (flags & 1) != 0, n ? 10 : 0, FALSE);
    if (r != 258) return r;
    if (peek(&m, 0, 0, 0, 0)) return n;
    if (ms != 0xFFFFFFFF && GetTickCount() - start >= ms) return 258;
    if (!n) usleep(10000);
  }
}
EXPORT LRESULT DispatchMessage(const MSG *m) { return SendMessage(m->hwnd, m->message, m->wParam, m->lParam); }
/* letters, digits and a few control keys become WM_CHAR */
EXPORT BOOL TranslateMessage(const MSG *m)
{
  int vk = (int)m->wParam, c = 0, shift = keys[0x10] & 0x80;
  if (m->message != WM_KEYDOWN) return FALSE;
  if (vk >= 'A' && vk <= 'Z') c = shift ? vk : vk + 32;
  else if ((vk >= '0' && vk <= '9') || vk == 8 || vk == 9 || vk == 13 || vk == 27 || vk == 32) c = vk;
  if (c) PostMessage(m->hwnd, WM_CHAR, c, m->lParam);
  return c != 0;
}

/* ---- input ---- */
EXPORT short GetKeyState(int vk) { return (keys[vk & 0xFF] & 0x80) ? (short)0xFF80 : 0; }
EXPORT BOOL GetCursorPos(POINT *p) { *p = cursor; return TRUE; }
EXPORT UINT MapVirtualKey(UINT code, UINT type) { return code & 0xFF; }
/* the scan code is the virtual key here (MapVirtualKey) */
EXPORT int GetKeyNameText(LONG lp, char *buf, int n)
{
  static const struct { int vk; const char *name; } names[] = {
    { 8, "Backspace" }, { 9, "Tab" }, { 13, "Enter" }, { 27, "Esc" }, { 32, "Space" },
    { 33, "Page Up" }, { 34, "Page Down" }, { 35, "End" }, { 36, "Home" }, { 37, "Left" },
    { 38, "Up" }, { 39, "Right" }, { 40, "Down" }, { 45, "Ins" }, { 46, "Del" } };
  int vk = (lp >> 16) & 0xFF;
  char tmp[16] = "";
  for (size_t i = 0; i < sizeof names / sizeof *names; i++) if (names[i].vk == vk) snprintf(tmp, sizeof tmp, "%s", names[i].name);
  if (!*tmp && vk >= 0x70 && vk <= 0x87) snprintf(tmp, sizeof tmp, "F%d", vk - 0x6F);
  if (!*tmp && ((vk >= '0' && vk <= '9') || (vk >= 'A' && vk <= 'Z'))) tmp[0] = (char)vk;
  if (n <= 0) return 0;
  snprintf(buf, n, "%s", tmp);
  return (int)strlen(buf);
}
EXPORT HANDLE GetKeyboardLayout(DWORD tid) { return (HANDLE)0x04090409; }
EXPORT int GetKeyboardLayoutList(int n, HANDLE *list) { if (n > 0) list[0] = (HANDLE)0x04090409; return 1; }

/* ---- cursors and icons: plain handles ---- */
static intptr_t icons = 0x50000;
EXPORT HANDLE LoadCursor(HINSTANCE inst, const char *name) { return (HANDLE)(icons += 2); }
EXPORT HANDLE LoadIcon(HINSTANCE inst, const char *name) { return (HANDLE)(icons += 2); }
EXPORT HANDLE CopyIcon(HANDLE h) { return h ? (HANDLE)(icons += 2) : 0; }
EXPORT BOOL DestroyCursor(HANDLE h) { return h != 0; }
static HANDLE cur_cursor;
EXPORT HANDLE SetCursor(HANDLE h) { HANDLE old = cur_cursor; cur_cursor = h; return old; }
EXPORT HANDLE GetCursor(void) { return cur_cursor; }

/* there is no screen to show it on: the text goes to standard error, and the answer is IDOK */
EXPORT int MessageBox(HWND h, const char *text, const char *caption, UINT type)
{
  fprintf(stderr, "%s: %s\n", caption ? caption : "Error", text ? text : "");
  return 1;
}

/* ---- screen settings ---- */
/* the classic Windows scheme */
EXPORT COLORREF GetSysColor(int i)
{
  static const COLORREF c[31] = { 0xC8D0D4, 0xA56E3A, 0x6A240A, 0x808080, 0xC8D0D4, 0xFFFFFF, 0, 0, 0, 0xFFFFFF,
    0xC8D0D4, 0xC8D0D4, 0x808080, 0x6A240A, 0xFFFFFF, 0xC8D0D4, 0x808080, 0x808080, 0, 0xC8D0D4, 0xFFFFFF,
    0x404040, 0xC8D0D4, 0, 0xE1FFFF, 0xB5B5B5, 0x800000, 0xF0CAA6, 0xC0C0C0, 0x6A240A, 0xC8D0D4 };
  return i >= 0 && i < 31 ? c[i] : 0;
}
/* the screen (0, 1), a large icon (12), a maximized window's width with its frame (61), a wheel (75) */
EXPORT int GetSystemMetrics(int i)
{
  switch (i) {
  case 0: return 1024;
  case 1: return 768;
  case 12: return 32;
  case 61: return 1032;
  case 75: return 1;
  default: return 0;
  }
}
typedef struct {
  UINT cbSize; int iBorderWidth, iScrollWidth, iScrollHeight, iCaptionWidth, iCaptionHeight;
  LOGFONT lfCaptionFont; int iSmCaptionWidth, iSmCaptionHeight; LOGFONT lfSmCaptionFont;
  int iMenuWidth, iMenuHeight; LOGFONT lfMenuFont, lfStatusFont, lfMessageFont;
} NONCLIENTMETRICS;
static LOGFONT ui_font(int bold)
{
  LOGFONT f = { .lfHeight = -11, .lfWeight = bold ? 700 : 400, .lfCharSet = 1 };
  strcpy(f.lfFaceName, "Tahoma");
  return f;
}
EXPORT BOOL SystemParametersInfo(UINT action, UINT ui, void *pv, UINT ini)
{
  switch (action) {
  case 48: *(RECT *)pv = (RECT){ 0, 0, 1024, 738 }; return TRUE;              /* SPI_GETWORKAREA */
  case 31: *(LOGFONT *)pv = ui_font(0); return TRUE;                          /* SPI_GETICONTITLELOGFONT */
  case 41: {                                                                   /* SPI_GETNONCLIENTMETRICS */
    NONCLIENTMETRICS *m = pv;
    if (m->cbSize < sizeof *m) return FALSE;
    m->iBorderWidth = 1; m->iScrollWidth = m->iScrollHeight = 17; m->iCaptionWidth = m->iCaptionHeight = 18;
    m->iSmCaptionWidth = m->iSmCaptionHeight = 12; m->iMenuWidth = m->iMenuHeight = 18;
    m->lfCaptionFont = m->lfSmCaptionFont = ui_font(1);
    m->lfMenuFont = m->lfStatusFont = m->lfMessageFont = ui_font(0);
    return TRUE;
  }
  case 72: ((int *)pv)[1] = 0; return TRUE;                                   /* SPI_GETANIMATION: iMinAnimate */
  case 73: return TRUE;                                                        /* SPI_SETANIMATION */
  case 104: *(UINT *)pv = 3; return TRUE;                                      /* SPI_GETWHEELSCROLLLINES */
  default: return FALSE;
  }
}

/* ---- painting: device contexts from gdi32; nothing is drawn ---- */
static HDC dc_for(HWND h, int window)
{
  Wnd *w = find(h);
  HDC dc;
  int cw = 1024, ch = 768;
  if (h && !w) return 0;
  dc = CreateCompatibleDC(0);
  if (w) { LOCK(); if (window) cw = w->w, ch = w->hgt; else Win32Stub_ClientSize(w, &cw, &ch); UNLOCK(); }
  Win32Stub_SetDCBox(dc, cw, ch);
  return dc;
}
EXPORT HDC GetDC(HWND h) { return dc_for(h, 0); }
EXPORT HDC GetWindowDC(HWND h) { return dc_for(h, 1); }
EXPORT HDC GetDCEx(HWND h, HGDIOBJ rgn, DWORD flags) { return dc_for(h, (flags & 1) != 0); }
EXPORT int ReleaseDC(HWND h, HDC dc) { return DeleteDC(dc); }
/* a bitmap copy of the same size (IMAGE_BITMAP); nothing else is copied, there are no pixels */
int GetObject(HGDIOBJ, int, void *);
HGDIOBJ CreateCompatibleBitmap(HDC, int, int);
EXPORT HANDLE CopyImage(HANDLE h, UINT type, int cx, int cy, UINT flags)
{
  struct { LONG type, w, h, wb; uint16_t planes, bits; void *p; } bm;
  if (type != 0 || GetObject((HGDIOBJ)h, sizeof bm, &bm) != sizeof bm) return 0;
  return (HANDLE)CreateCompatibleBitmap(0, cx ? cx : bm.w, cy ? cy : bm.h);
}
typedef struct { HDC hdc; BOOL fErase; RECT rcPaint; BOOL fRestore, fIncUpdate; uint8_t rgbReserved[32]; } PAINTSTRUCT;
EXPORT HDC BeginPaint(HWND h, PAINTSTRUCT *ps)
{
  memset(ps, 0, sizeof *ps);
  GetClientRect(h, &ps->rcPaint);
  return ps->hdc = GetDC(h);
}
EXPORT BOOL EndPaint(HWND h, const PAINTSTRUCT *ps) { return DeleteDC(ps->hdc); }
EXPORT BOOL InvalidateRect(HWND h, const RECT *r, BOOL erase) { return !h || find(h); }
EXPORT BOOL UpdateWindow(HWND h) { return find(h) != NULL; }
EXPORT BOOL RedrawWindow(HWND h, const RECT *r, HGDIOBJ rgn, UINT flags) { return !h || find(h); }
EXPORT int FillRect(HDC dc, const RECT *r, HGDIOBJ br) { return dc != 0; }
EXPORT int FrameRect(HDC dc, const RECT *r, HGDIOBJ br) { return dc != 0; }
EXPORT BOOL DrawFocusRect(HDC dc, const RECT *r) { return dc != 0; }
EXPORT BOOL DrawEdge(HDC dc, RECT *r, UINT edge, UINT flags) { return dc != 0; }
EXPORT BOOL DrawIconEx(HDC dc, int x, int y, HANDLE ic, int cx, int cy, UINT step, HGDIOBJ br, UINT flags) { return dc != 0; }
/* DT_CALCRECT measures: the widest line by the font's average width, one font height a line */
EXPORT int DrawTextEx(HDC dc, char *s, int n, RECT *r, UINT fmt, void *params)
{
  SIZE sz = { 0, 16 };
  int lines = 1, widest = 0, cur = 0;
  if (!s) n = 0; else if (n < 0) n = (int)strlen(s);
  for (int i = 0; i < n; i++) if (s[i] == '\n') { lines++; cur = 0; } else if (++cur > widest) widest = cur;
  GetTextExtentPoint32(dc, s ? s : "", widest, &sz);
  if (fmt & 0x400) { r->right = r->left + sz.cx; r->bottom = r->top + sz.cy * lines; }
  return sz.cy * lines;
}

/* ---- the desktop window and the built-in classes ---- */
void Win32Stub_InitDesktop(WNDPROC proc)
{
  WNDCLASS wc = { 0, proc, 0, 0, 0, 0, 0, 0, NULL, "#32769" };
  Wnd *w = calloc(1, sizeof *w);
  w->cls = Win32Stub_AddClass(&wc);
  w->h = desktop = (next_handle += 2); w->proc = proc; w->style = WS_VISIBLE | WS_POPUP;
  w->w = 1024; w->hgt = 768;
  w->next = wnds; wnds = w;
}
