/* Plain stand-in for the built-in window classes of comctl32.dll that the library subclasses
   (SysListView32, SysTabControl32, ToolbarWindow32), so that windows of these classes can be
   created. Each keeps only the state its owner reads back through messages: a tab control its
   number of tabs and its selection, a list view its groups' states. Items, captions and sorting
   live in the library's objects; nothing is drawn, no notification is sent. */
#include "user32.h"
#include <stdlib.h>
#include <string.h>

enum { K_LISTVIEW = 1, K_TAB };

/* ---- SysTabControl32 ---- */
typedef struct { POINT pt; UINT flags; } TCHITTESTINFO;
typedef struct { int n, cur; } Tab;

/* tabs of one width sit in one row at the top */
static RECT tab_rect(int i) { return (RECT){ 2 + i * 64, 2, 66 + i * 64, 22 }; }
static LRESULT tab_proc(Wnd *w, UINT m, WPARAM wp, LPARAM lp)
{
  Tab *t = w->ctl ? w->ctl : (w->ctl = calloc(1, sizeof(Tab)));
  int i = (int)wp, old;
  if (!t) return 0;
  if (t->n == 0) t->cur = -1;
  switch (m) {
  case 0x1306: case 0x133D: return i >= 0 && i < t->n;                   /* TCM_SETITEM */
  case 0x1307: case 0x133E:                                              /* TCM_INSERTITEM: the first becomes selected */
    if (i < 0) return -1;
    if (i > t->n) i = t->n;
    if (t->n++ == 0) t->cur = 0; else if (i <= t->cur) t->cur++;
    return i;
  case 0x1308:                                                           /* TCM_DELETEITEM */
    if (i < 0 || i >= t->n) return FALSE;
    t->n--;
    if (t->cur == i) t->cur = -1; else if (t->cur > i) t->cur--;
    return TRUE;
  case 0x1309: t->n = 0; t->cur = -1; return TRUE;                      /* TCM_DELETEALLITEMS */
  case 0x130A:                                                           /* TCM_GETITEMRECT */
    if (i < 0 || i >= t->n) return FALSE;
    *(RECT *)lp = tab_rect(i);
    return TRUE;
  case 0x130B: return t->cur;                                            /* TCM_GETCURSEL */
  case 0x130C:                                                           /* TCM_SETCURSEL */
    if (i < 0 || i >= t->n) return -1;
    old = t->cur; t->cur = i;
    return old;
  case 0x130D: {                                                         /* TCM_HITTEST */
    TCHITTESTINFO *hi = (TCHITTESTINFO *)lp;
    for (i = 0; i < t->n; i++) {
      RECT r = tab_rect(i);
      if (hi->pt.x >= r.left && hi->pt.x < r.right && hi->pt.y >= r.top && hi->pt.y < r.bottom) { hi->flags = 6; return i; }
    }
    hi->flags = 1;
    return -1;
  }
  case 0x1328: {                                                         /* TCM_ADJUSTRECT: a row of tabs and a frame */
    RECT *r = (RECT *)lp;
    int s = wp ? -1 : 1;
    r->left += 4 * s; r->top += 26 * s; r->right -= 4 * s; r->bottom -= 4 * s;
    return 0;
  }
  case 0x132C: return t->n ? 1 : 0;                                      /* TCM_GETROWCOUNT */
  case 0x1333: return i >= 0 && i < t->n;                                /* TCM_HIGHLIGHTITEM */
  }
  return DefWindowProc(w->h, m, wp, lp);
}

/* ---- SysListView32: the groups' states ---- */
typedef struct { UINT cbSize, mask; char *pszHeader; int cchHeader; char *pszFooter; int cchFooter, iGroupId; UINT stateMask, state; } LVGROUP;
typedef struct { int id; UINT state; } Grp;
typedef struct { Grp *grp; int n; } LV;

static LRESULT lv_proc(Wnd *w, UINT m, WPARAM wp, LPARAM lp)
{
  LV *v = w->ctl ? w->ctl : (w->ctl = calloc(1, sizeof(LV)));
  const LVGROUP *g = (const LVGROUP *)lp;
  int i = (int)wp, k;
  if (!v) return 0;
  switch (m) {
  case 0x1091: case 0x1093: {                                            /* LVM_INSERTGROUP, LVM_SETGROUPINFO */
    int id = m == 0x1091 ? g->iGroupId : i;
    for (k = 0; k < v->n && v->grp[k].id != id; k++);
    if (m == 0x1091) {
      if (k < v->n) return -1;
      k = i < 0 || i > v->n ? v->n : i;
      v->grp = realloc(v->grp, (v->n + 1) * sizeof *v->grp);
      memmove(&v->grp[k + 1], &v->grp[k], (v->n++ - k) * sizeof *v->grp);
      v->grp[k] = (Grp){ id, 0 };
    } else if (k == v->n) return -1;
    if (g->mask & 4) v->grp[k].state = (v->grp[k].state & ~g->stateMask) | (g->state & g->stateMask);
    if (m == 0x1093 && (g->mask & 0x10)) v->grp[k].id = g->iGroupId;
    return m == 0x1091 ? k : v->grp[k].id;
  }
  case 0x1096:                                                           /* LVM_REMOVEGROUP */
    for (k = 0; k < v->n && v->grp[k].id != i; k++);
    if (k == v->n) return -1;
    memmove(&v->grp[k], &v->grp[k + 1], (--v->n - k) * sizeof *v->grp);
    return k;
  case 0x105C:                                                           /* LVM_GETGROUPSTATE */
    for (k = 0; k < v->n; k++) if (v->grp[k].id == i) return v->grp[k].state & (UINT)lp;
    return 0;
  }
  return DefWindowProc(w->h, m, wp, lp);
}

/* ---- the procedures of the built-in classes ----
   A library class registered from a built-in one (GetClassInfo, then RegisterClass under its
   own name) forwards to the built-in procedure, which then gives its windows the built-in kind. */
static LRESULT ctl_proc(HWND h, UINT m, WPARAM wp, LPARAM lp, int kind)
{
  Wnd *w = Win32Stub_Find(h);
  if (!w) return 0;
  if (!w->kind) w->kind = kind;
  return w->kind == K_TAB ? tab_proc(w, m, wp, lp) : lv_proc(w, m, wp, lp);
}
static LRESULT listview_proc(HWND h, UINT m, WPARAM wp, LPARAM lp) { return ctl_proc(h, m, wp, lp, K_LISTVIEW); }
static LRESULT tab_wndproc(HWND h, UINT m, WPARAM wp, LPARAM lp) { return ctl_proc(h, m, wp, lp, K_TAB); }

void Ctl_Free(Wnd *w)
{
  if (w->ctl && w->kind == K_LISTVIEW) free(((LV *)w->ctl)->grp);
  free(w->ctl);
}

void Ctl_RegisterClasses(void)
{
  static const struct { const char *name; WNDPROC proc; } cls[] = {
    { "SysListView32", listview_proc }, { "SysTabControl32", tab_wndproc }, { "ToolbarWindow32", DefWindowProc } };
  for (size_t i = 0; i < sizeof cls / sizeof *cls; i++) {
    WNDCLASS wc = { 8 /* CS_DBLCLKS */, cls[i].proc, 0, 0, 0, 0, 0, 0, NULL, cls[i].name };
    Win32Stub_AddClass(&wc);
  }
  Win32Stub_InitDesktop(DefWindowProc);
}
