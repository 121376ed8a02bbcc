/* Plain stand-in for comctl32.dll, for running the Elrevia.Vcl library on machines without
   Win32. Image lists are plain handles that keep their number of images; no pixels are kept
   and nothing is drawn. The common control window classes themselves are registered by
   the user32 stand-in (controls.c). */
#include "win32.h"
#include <stdlib.h>

typedef struct { int magic, n; } IL;
#define IL_MAGIC 0x494C
static IL *il(intptr_t h) { IL *l = (IL *)h; return l && l->magic == IL_MAGIC ? l : NULL; }

EXPORT void InitCommonControls(void) {}
EXPORT BOOL InitCommonControlsEx(const void *icc) { return TRUE; }

EXPORT intptr_t ImageList_Create(int cx, int cy, UINT flags, int initial, int grow)
{
  IL *l = calloc(1, sizeof *l);
  l->magic = IL_MAGIC;
  return (intptr_t)l;
}
EXPORT BOOL ImageList_Destroy(intptr_t h) { IL *l = il(h); if (!l) return FALSE; l->magic = 0; free(l); return TRUE; }
EXPORT int ImageList_GetImageCount(intptr_t h) { IL *l = il(h); return l ? l->n : 0; }
EXPORT int ImageList_ReplaceIcon(intptr_t h, int i, intptr_t icon)
{
  IL *l = il(h);
  if (!l || i >= l->n) return -1;
  return i < 0 ? l->n++ : i;
}
EXPORT BOOL ImageList_Remove(intptr_t h, int i)
{
  IL *l = il(h);
  if (!l || i >= l->n) return FALSE;
  if (i < 0) l->n = 0; else l->n--;
  return TRUE;
}
/* CLR_NONE: nothing reads the colour back */
EXPORT COLORREF ImageList_SetBkColor(intptr_t h, COLORREF c) { return 0xFFFFFFFF; }
/* a new size empties the list, as Win32 does */
EXPORT BOOL ImageList_SetIconSize(intptr_t h, int cx, int cy) { IL *l = il(h); if (l) l->n = 0; return l != NULL; }
EXPORT intptr_t ImageList_GetIcon(intptr_t h, int i, UINT flags)
{
  static intptr_t icons = 0x58000;
  IL *l = il(h);
  return l && i >= 0 && i < l->n ? (icons += 2) : 0;
}

/* the drag image: which list is being dragged */
static intptr_t drag_list;
EXPORT BOOL ImageList_BeginDrag(intptr_t h, int i, int x, int y) { if (!il(h)) return FALSE; drag_list = h; return TRUE; }
EXPORT BOOL ImageList_EndDrag(void) { BOOL r = drag_list != 0; drag_list = 0; return r; }
EXPORT BOOL ImageList_DragEnter(intptr_t lock, int x, int y) { return drag_list != 0; }
EXPORT BOOL ImageList_DragMove(int x, int y) { return drag_list != 0; }
