/* Plain stand-in for user32.dll: menus as handles. A menu keeps its items' submenus, the one
   thing read back (GetSubMenu); a window keeps its menu. Nothing is drawn and nothing is tracked. */
#include "user32.h"
#include <pthread.h>
#include <stdlib.h>

typedef struct Menu { struct Menu *next; HMENU h, *subs; int n; } Menu;

#define MF_POPUP 0x10u

static pthread_mutex_t ML = PTHREAD_MUTEX_INITIALIZER;
static Menu *menus;
static intptr_t next_menu = 0x20000;

static Menu *mfind(HMENU h) { Menu *m; for (m = menus; m && m->h != h; m = m->next); return m; }
static HMENU new_menu(void)
{
  Menu *m = calloc(1, sizeof *m);
  pthread_mutex_lock(&ML);
  m->h = (next_menu += 2); m->next = menus; menus = m;
  pthread_mutex_unlock(&ML);
  return m->h;
}
EXPORT HMENU CreateMenu(void) { return new_menu(); }
EXPORT HMENU CreatePopupMenu(void) { return new_menu(); }
EXPORT BOOL DestroyMenu(HMENU h)
{
  Menu **p, *m;
  pthread_mutex_lock(&ML);
  for (p = &menus; (m = *p) && m->h != h; p = &m->next);
  if (m) *p = m->next;
  pthread_mutex_unlock(&ML);
  if (!m) return FALSE;
  for (int i = 0; i < m->n; i++) if (m->subs[i]) DestroyMenu(m->subs[i]);
  free(m->subs); free(m);
  return TRUE;
}

/* with MF_POPUP the id is the submenu's handle */
EXPORT BOOL AppendMenu(HMENU h, UINT flags, UINT_PTR id, const char *s)
{
  Menu *m;
  pthread_mutex_lock(&ML);
  if ((m = mfind(h))) {
    m->subs = realloc(m->subs, (m->n + 1) * sizeof *m->subs);
    m->subs[m->n++] = (flags & MF_POPUP) ? (HMENU)id : 0;
  }
  pthread_mutex_unlock(&ML);
  return m != NULL;
}
EXPORT HMENU GetSubMenu(HMENU h, int pos)
{
  Menu *m;
  HMENU r = 0;
  pthread_mutex_lock(&ML);
  if ((m = mfind(h)) && pos >= 0 && pos < m->n) r = m->subs[pos];
  pthread_mutex_unlock(&ML);
  return r;
}

/* the menu bar changes the window's frame, so the client area is sized again */
EXPORT BOOL SetWindowPos(HWND, HWND, int, int, int, int, UINT);
EXPORT BOOL SetMenu(HWND h, HMENU m)
{
  Wnd *w = Win32Stub_Find(h);
  if (!w || (w->style & WS_CHILD) || (m && !mfind(m))) return FALSE;
  w->menu = m;
  return SetWindowPos(h, 0, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOZORDER | SWP_NOACTIVATE | SWP_FRAMECHANGED);
}
/* no one is there to choose: the menu closes with nothing chosen */
EXPORT int TrackPopupMenu(HMENU m, UINT flags, int x, int y, int r, HWND h, const RECT *rc) { return 0; }
EXPORT BOOL DrawMenuBar(HWND h) { return Win32Stub_Find(h) != NULL; }
