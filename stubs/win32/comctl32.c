/* Plain stand-in for comctl32.dll, for running the Elrevia.Vcl library on machines without
   Win32. Image lists are plain handles that keep their image size, count and background colour;
   no pixels are kept and nothing is drawn. The common control window classes themselves are
   registered by the user32 stand-in (controls.c). */
#include "win32.h"
#include <stdlib.h>
#include <string.h>

typedef struct { int magic, cx, cy, n; COLORREF bk; } IL;
#define IL_MAGIC 0x494C
static IL *il(intptr_t h) { IL *l = (IL *)h; return l && l->magic == IL_MAGIC ? l : NULL; }

EXPORT void InitCommonControls(void) {}
EXPORT BOOL InitCommonControlsEx(const void *icc) { return TRUE; }

EXPORT intptr_t ImageList_Create(int cx, int cy, UINT flags, int initial, int grow)
{
  IL *l = calloc(1, sizeof *l);
  l->magic = IL_MAGIC; l->cx = cx; l->cy = cy; l->bk = 0xFFFFFFFF;
  return (intptr_t)l;
}
EXPORT BOOL ImageList_Destroy(intptr_t h) { IL *l = il(h); if (!l) return FALSE; l->magic = 0; free(l); return TRUE; }
EXPORT int ImageList_GetImageCount(intptr_t h) { IL *l = il(h); return l ? l->n : 0; }
EXPORT BOOL ImageList_SetImageCount(intptr_t h, UINT n) { IL *l = il(h); if (l) l->n = (int)n; return l != NULL; }
EXPORT int ImageList_Add(intptr_t h, intptr_t image, intptr_t mask) { IL *l = il(h); return l ? l->n++ : -1; }
EXPORT int ImageList_ReplaceIcon(intptr_t h, int i, intptr_t icon)
{
  IL *l = il(h);
  if (!l || i >= l->n) return -1;
  return i < 0 ? l->n++ : i;
}
EXPORT BOOL ImageList_Replace(intptr_t h, int i, intptr_t image, intptr_t mask) { IL *l = il(h); return l && i >= 0 && i < l->n; }
EXPORT BOOL ImageList_Remove(intptr_t h, int i)
{
  IL *l = il(h);
  if (!l || i >= l->n) return FALSE;
  if (i < 0) l->n = 0; else l->n--;
  return TRUE;
}
EXPORT COLORREF ImageList_SetBkColor(intptr_t h, COLORREF c) { IL *l = il(h); COLORREF o = l ? l->bk : 0xFFFFFFFF; if (l) l->bk = c; return o; }
EXPORT COLORREF ImageList_GetBkColor(intptr_t h) { IL *l = il(h); return l ? l->bk : 0xFFFFFFFF; }
EXPORT BOOL ImageList_GetIconSize(intptr_t h, int *cx, int *cy) { IL *l = il(h); if (!l) return FALSE; *cx = l->cx; *cy = l->cy; return TRUE; }
/* a new size empties the list, as Win32 does */
EXPORT BOOL ImageList_SetIconSize(intptr_t h, int cx, int cy) { IL *l = il(h); if (!l) return FALSE; l->cx = cx; l->cy = cy; l->n = 0; return TRUE; }
typedef struct { intptr_t hbmImage, hbmMask; int Unused1, Unused2; RECT rcImage; } IMAGEINFO;
EXPORT BOOL ImageList_GetImageInfo(intptr_t h, int i, IMAGEINFO *ii)
{
  IL *l = il(h);
  if (!l || i < 0 || i >= l->n) return FALSE;
  memset(ii, 0, sizeof *ii);
  ii->rcImage = (RECT){ i * l->cx, 0, (i + 1) * l->cx, l->cy };
  return TRUE;
}
EXPORT int ImageList_Copy(intptr_t dst, int di, intptr_t src, int si, UINT flags) { return il(dst) && il(src); }
EXPORT intptr_t ImageList_GetIcon(intptr_t h, int i, UINT flags)
{
  static intptr_t icons = 0x58000;
  IL *l = il(h);
  return l && i >= 0 && i < l->n ? (icons += 2) : 0;
}
EXPORT BOOL ImageList_SetOverlayImage(intptr_t h, int i, int overlay) { return il(h) != NULL; }
EXPORT BOOL ImageList_Draw(intptr_t h, int i, intptr_t dc, int x, int y, UINT style) { return il(h) != NULL; }
EXPORT BOOL ImageList_DrawEx(intptr_t h, int i, intptr_t dc, int x, int y, int dx, int dy, COLORREF bk, COLORREF fg, UINT style) { return il(h) != NULL; }
EXPORT intptr_t ImageList_LoadImage(intptr_t inst, const char *name, int cx, int grow, COLORREF mask, UINT type, UINT flags) { return 0; }
EXPORT intptr_t ImageList_Read(void *stream) { return 0; }
EXPORT BOOL ImageList_Write(intptr_t h, void *stream) { return FALSE; }

/* the drag image: which list, which image, and where */
static intptr_t drag_list; static POINT drag_hot;
EXPORT BOOL ImageList_BeginDrag(intptr_t h, int i, int x, int y) { if (!il(h)) return FALSE; drag_list = h; drag_hot = (POINT){ x, y }; return TRUE; }
EXPORT void ImageList_EndDrag(void) { drag_list = 0; }
EXPORT BOOL ImageList_DragEnter(intptr_t lock, int x, int y) { return drag_list != 0; }
EXPORT BOOL ImageList_DragLeave(intptr_t lock) { return TRUE; }
EXPORT BOOL ImageList_DragMove(int x, int y) { return drag_list != 0; }
EXPORT BOOL ImageList_DragShowNolock(BOOL show) { return TRUE; }
EXPORT intptr_t ImageList_GetDragImage(POINT *pt, POINT *hot) { if (hot) *hot = drag_hot; return drag_list; }
