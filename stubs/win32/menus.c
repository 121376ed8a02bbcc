/* Plain stand-in for user32.dll: menus as handles. A menu keeps its items (id, type, state,
   submenu, data, text); a window keeps its menu. Nothing is drawn and nothing is tracked. */
#include "user32.h"
#include <pthread.h>
#include <stdlib.h>
#include <string.h>

typedef struct { UINT id, type, state; HMENU sub; UINT_PTR data; char *text; } MI;
typedef struct Menu { struct Menu *next; HMENU h; MI *items; int n; } Menu;

#define MF_BYPOSITION 0x400u
#define MF_POPUP 0x10u
#define MF_SEPARATOR 0x800u
#define MF_OWNERDRAW 0x100u
#define MF_BITMAP 4u
#define TYPE_BITS (MF_SEPARATOR | MF_OWNERDRAW | MF_BITMAP | 0x20u | 0x40u | 0x200u | 0x4000u)
#define STATE_BITS (1u | 2u | 8u | 0x80u | 0x1000u)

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
  for (int i = 0; i < m->n; i++) { if (m->items[i].sub) DestroyMenu(m->items[i].sub); free(m->items[i].text); }
  free(m->items); free(m);
  return TRUE;
}

/* by position, or by command searching the submenus too */
static MI *item(HMENU h, UINT at, int bypos, Menu **owner, int *pos)
{
  Menu *m = mfind(h);
  if (!m) return NULL;
  for (int i = 0; i < m->n; i++) {
    MI *it = &m->items[i], *r;
    if (bypos ? (UINT)i == at : (!it->sub && it->id == at)) { if (owner) *owner = m; if (pos) *pos = i; return it; }
    if (!bypos && it->sub && (r = item(it->sub, at, 0, owner, pos))) return r;
  }
  return NULL;
}
static MI *insert_at(HMENU h, UINT at, int bypos)
{
  Menu *m = mfind(h), *o;
  int pos;
  if (!m) return NULL;
  if (bypos) pos = at > (UINT)m->n ? m->n : (int)at;
  else if (!item(h, at, 0, &o, &pos) || o != m) pos = m->n;
  m->items = realloc(m->items, (m->n + 1) * sizeof *m->items);
  memmove(&m->items[pos + 1], &m->items[pos], (m->n - pos) * sizeof *m->items);
  m->n++;
  memset(&m->items[pos], 0, sizeof *m->items);
  return &m->items[pos];
}
static void set_flags(MI *it, UINT flags, UINT_PTR id, const char *s)
{
  it->type = flags & TYPE_BITS; it->state = flags & STATE_BITS;
  if (flags & MF_POPUP) { it->sub = (HMENU)id; it->id = (UINT)-1; } else { it->sub = 0; it->id = (UINT)id; }
  free(it->text); it->text = NULL;
  if (flags & (MF_OWNERDRAW | MF_BITMAP)) it->data = (UINT_PTR)s;
  else if (!(flags & MF_SEPARATOR) && s) it->text = strdup(s);
}
static BOOL insert_menu(HMENU h, UINT at, UINT flags, UINT_PTR id, const char *s)
{
  pthread_mutex_lock(&ML);
  MI *it = insert_at(h, at, (flags & MF_BYPOSITION) != 0);
  if (it) set_flags(it, flags, id, s);
  pthread_mutex_unlock(&ML);
  return it != NULL;
}
EXPORT BOOL AppendMenu(HMENU h, UINT flags, UINT_PTR id, const char *s) { return insert_menu(h, (UINT)-1, flags | MF_BYPOSITION, id, s); }
EXPORT int GetMenuItemCount(HMENU h) { Menu *m = mfind(h); return m ? m->n : -1; }
EXPORT HMENU GetSubMenu(HMENU h, int pos) { MI *it = item(h, (UINT)pos, 1, NULL, NULL); return it ? it->sub : 0; }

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
