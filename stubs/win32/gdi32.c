/* Plain stand-in for gdi32.dll, for running the Elrevia.Vcl library on machines without Win32.
   Device contexts and GDI objects are plain handles: a DC keeps its selected objects, colours,
   modes, origins and current position; fonts keep their LOGFONT, from whose height text
   extents are estimated. Drawing draws nothing and succeeds. */
#include "win32.h"
#include <pthread.h>
#include <stdlib.h>
#include <string.h>

enum { OBJ_PEN = 1, OBJ_BRUSH, OBJ_DC, OBJ_PAL = 5, OBJ_FONT, OBJ_BITMAP, OBJ_REGION, OBJ_MEMDC = 10 };
typedef struct {
  int type, stock, dead;
  LOGFONT lf;                 /* font */
  LONG w, h;                  /* bitmap size */
  struct { UINT style; COLORREF color; intptr_t hatch; } lb; /* brush */
  HGDIOBJ sel[11];            /* DC: selected object per type */
  COLORREF text, bk; int bkmode, rop2, saved; POINT cur, worg, vorg; RECT box;
} GObj;

static pthread_mutex_t glock = PTHREAD_MUTEX_INITIALIZER;
static GObj **objs; static size_t nobjs, cap;
#define BASE 0x30000
static GObj *get(HGDIOBJ h)
{
  size_t i = (size_t)(h - BASE) / 8;
  GObj *o = NULL;
  pthread_mutex_lock(&glock);
  if (h >= BASE && (h - BASE) % 8 == 0 && i < nobjs && !objs[i]->dead) o = objs[i];
  pthread_mutex_unlock(&glock);
  return o;
}
static HGDIOBJ add(int type)
{
  GObj *o = calloc(1, sizeof *o);
  pthread_mutex_lock(&glock);
  if (nobjs == cap) objs = realloc(objs, (cap = cap ? cap * 2 : 64) * sizeof *objs);
  objs[nobjs] = o; o->type = type;
  HGDIOBJ h = BASE + (HGDIOBJ)(nobjs++) * 8;
  pthread_mutex_unlock(&glock);
  return h;
}

/* Stock objects: 0-5 brushes, 6-8 pens, 10-17 fonts, 15 palette. */
static HGDIOBJ stock[20];
EXPORT HGDIOBJ GetStockObject(int i)
{
  static const int type[20] = { 2, 2, 2, 2, 2, 2, 1, 1, 1, 0, 6, 6, 6, 6, 6, 5, 6, 6, 2, 1 };
  if (i < 0 || i >= 20 || !type[i]) return 0;
  if (!stock[i]) {
    HGDIOBJ h = add(type[i]);
    GObj *o = get(h);
    o->stock = 1;
    if (o->type == OBJ_BRUSH) { static const COLORREF c[6] = { 0xFFFFFF, 0xC0C0C0, 0x808080, 0x404040, 0, 0 }; o->lb.style = i == 5; o->lb.color = i < 6 ? c[i] : 0xC8D0D4; }
    if (o->type == OBJ_FONT) { o->lf.lfHeight = 16; strcpy(o->lf.lfFaceName, "System"); }
    stock[i] = h;
  }
  return stock[i];
}

EXPORT HDC CreateCompatibleDC(HDC ref)
{
  HDC h = add(OBJ_MEMDC);
  GObj *d = get(h);
  d->sel[OBJ_PEN] = GetStockObject(7); d->sel[OBJ_BRUSH] = GetStockObject(0);
  d->sel[OBJ_FONT] = GetStockObject(13); d->sel[OBJ_PAL] = GetStockObject(15);
  d->bk = 0xFFFFFF; d->bkmode = 2; d->rop2 = 13;
  d->box.right = d->box.bottom = 1;
  return h;
}
EXPORT BOOL DeleteDC(HDC dc) { GObj *d = get(dc); if (!d || d->type != OBJ_MEMDC) return FALSE; d->dead = 1; return TRUE; }
EXPORT void Win32Stub_SetDCBox(HDC dc, int w, int h) { GObj *d = get(dc); if (d) { d->box.right = w; d->box.bottom = h; } }
EXPORT BOOL DeleteObject(HGDIOBJ h) { GObj *o = get(h); if (!o || o->type == OBJ_MEMDC) return FALSE; if (!o->stock) o->dead = 1; return TRUE; }
EXPORT BOOL UnrealizeObject(HGDIOBJ h) { return get(h) != NULL; }

EXPORT HGDIOBJ CreateFontIndirect(const LOGFONT *lf) { HGDIOBJ h = add(OBJ_FONT); get(h)->lf = *lf; return h; }
EXPORT HGDIOBJ CreateBrushIndirect(const void *lb) { HGDIOBJ h = add(OBJ_BRUSH); memcpy(&get(h)->lb, lb, sizeof get(h)->lb); return h; }
EXPORT HGDIOBJ CreatePen(int style, int width, COLORREF c) { return add(OBJ_PEN); }
EXPORT HGDIOBJ CreateCompatibleBitmap(HDC dc, int w, int h) { HGDIOBJ b = add(OBJ_BITMAP); get(b)->w = w; get(b)->h = h; return b; }
EXPORT HGDIOBJ CreateBitmap(int w, int h, UINT planes, UINT bits, const void *data) { return CreateCompatibleBitmap(0, w, h); }
EXPORT HGDIOBJ CreateRectRgn(int l, int t, int r, int b) { return add(OBJ_REGION); }

/* A region selected answers its complexity (SIMPLEREGION), as Win32 does. */
EXPORT HGDIOBJ SelectObject(HDC dc, HGDIOBJ h)
{
  GObj *d = get(dc), *o = get(h);
  if (!d || !o || (d->type != OBJ_MEMDC && d->type != OBJ_DC)) return 0;
  if (o->type == OBJ_REGION) return 2;
  HGDIOBJ old = d->sel[o->type];
  d->sel[o->type] = h;
  if (o->type == OBJ_BITMAP) { d->box.right = o->w; d->box.bottom = o->h; }
  return old;
}
EXPORT HGDIOBJ SelectPalette(HDC dc, HGDIOBJ pal, BOOL bg) { return SelectObject(dc, pal); }
EXPORT UINT RealizePalette(HDC dc) { return 0; }

EXPORT int GetObject(HGDIOBJ h, int n, void *buf)
{
  GObj *o = get(h);
  if (!o) return 0;
  if (o->type == OBJ_FONT) { if (buf) memcpy(buf, &o->lf, n < (int)sizeof o->lf ? n : (int)sizeof o->lf); return sizeof o->lf; }
  if (o->type == OBJ_BRUSH) { if (buf) memcpy(buf, &o->lb, n < (int)sizeof o->lb ? n : (int)sizeof o->lb); return sizeof o->lb; }
  if (o->type == OBJ_BITMAP) {
    struct { LONG type, w, h, wb; uint16_t planes, bits; void *bits_ptr; } bm = { 0, o->w, o->h, (o->w * 4 + 3) & ~3, 1, 32, NULL };
    if (buf) memcpy(buf, &bm, n < (int)sizeof bm ? n : (int)sizeof bm);
    return sizeof bm;
  }
  return 0;
}

#define DCSET(name, field, type) EXPORT type name(HDC dc, type v) \
  { GObj *d = get(dc); if (!d) return 0; type old = (type)d->field; d->field = v; return old; }
DCSET(SetTextColor, text, COLORREF)
DCSET(SetBkColor, bk, COLORREF)
DCSET(SetBkMode, bkmode, int)
DCSET(SetROP2, rop2, int)

static BOOL set_pt(HDC dc, POINT *field_of(GObj *), int x, int y, POINT *old)
{
  GObj *d = get(dc);
  if (!d) return FALSE;
  POINT *p = field_of(d);
  if (old) *old = *p;
  p->x = x; p->y = y;
  return TRUE;
}
static POINT *cur_of(GObj *d) { return &d->cur; }
static POINT *worg_of(GObj *d) { return &d->worg; }
static POINT *vorg_of(GObj *d) { return &d->vorg; }
EXPORT BOOL MoveToEx(HDC dc, int x, int y, POINT *old) { return set_pt(dc, cur_of, x, y, old); }
EXPORT BOOL LineTo(HDC dc, int x, int y) { return set_pt(dc, cur_of, x, y, NULL); }
EXPORT BOOL SetWindowOrgEx(HDC dc, int x, int y, POINT *old) { return set_pt(dc, worg_of, x, y, old); }
EXPORT BOOL SetViewportOrgEx(HDC dc, int x, int y, POINT *old) { return set_pt(dc, vorg_of, x, y, old); }
EXPORT BOOL GetWindowOrgEx(HDC dc, POINT *p) { GObj *d = get(dc); if (!d) return FALSE; *p = d->worg; return TRUE; }
EXPORT BOOL GetCurrentPositionEx(HDC dc, POINT *p) { GObj *d = get(dc); if (!d) return FALSE; *p = d->cur; return TRUE; }
EXPORT BOOL GetDCOrgEx(HDC dc, POINT *p) { if (!get(dc)) return FALSE; p->x = p->y = 0; return TRUE; }

/* the clip box is the DC's whole surface, in logical coordinates; SIMPLEREGION */
EXPORT int GetClipBox(HDC dc, RECT *r)
{
  GObj *d = get(dc);
  if (!d) return 0;
  *r = d->box;
  r->left += d->worg.x - d->vorg.x; r->right += d->worg.x - d->vorg.x;
  r->top += d->worg.y - d->vorg.y; r->bottom += d->worg.y - d->vorg.y;
  return 2;
}
EXPORT int IntersectClipRect(HDC dc, int l, int t, int r, int b) { return get(dc) ? 2 : 0; }
EXPORT int ExcludeClipRect(HDC dc, int l, int t, int r, int b) { return get(dc) ? 2 : 0; }

/* SaveDC keeps a copy of the DC as a hidden object; RestoreDC(-1) takes the latest back */
EXPORT int SaveDC(HDC dc)
{
  GObj *d = get(dc);
  if (!d) return 0;
  HGDIOBJ h = add(OBJ_MEMDC);
  GObj *c = get(h);
  *c = *d; c->dead = 1;
  d->saved = (int)(h - BASE) / 8 + 1;
  return d->saved;
}
EXPORT BOOL RestoreDC(HDC dc, int n)
{
  GObj *d = get(dc);
  if (!d || !d->saved) return FALSE;
  int idx = n < 0 ? d->saved : n;
  if (idx <= 0 || (size_t)idx > nobjs) return FALSE;
  *d = *objs[idx - 1]; d->dead = 0;
  return TRUE;
}

EXPORT int GetDeviceCaps(HDC dc, int i) { return i == 90 ? 96 : 0; /* LOGPIXELSY */ }

/* Text size from the selected font's height: a negative lfHeight is the character height. */
static int font_height(HDC dc)
{
  GObj *d = get(dc), *f = d ? get(d->sel[OBJ_FONT]) : NULL;
  LONG h = f ? f->lf.lfHeight : 16;
  return h < 0 ? -h + (-h + 4) / 6 : h ? h : 16;
}
EXPORT BOOL GetTextExtentPoint32(HDC dc, const char *s, int n, SIZE *sz)
{
  if (!get(dc)) return FALSE;
  int h = font_height(dc);
  sz->cx = n * ((h * 9 + 10) / 20); sz->cy = h;
  return TRUE;
}

/* A few font families for EnumFontFamiliesEx; the callback stops it by returning 0. */
typedef int (*FONTENUMPROC)(const LOGFONT *, const TEXTMETRIC *, DWORD, LPARAM);
EXPORT int EnumFontFamiliesEx(HDC dc, const LOGFONT *want, FONTENUMPROC proc, LPARAM lp, DWORD flags)
{
  static const char *names[] = { "Arial", "Courier New", "MS Sans Serif", "Tahoma", "Times New Roman" };
  int r = 1;
  for (size_t i = 0; r && i < sizeof names / sizeof *names; i++) {
    LOGFONT lf = { .lfHeight = -11, .lfWeight = 400, .lfCharSet = want ? want->lfCharSet : 1 };
    TEXTMETRIC tm;
    strcpy(lf.lfFaceName, names[i]);
    if (want && want->lfFaceName[0] && strcmp(want->lfFaceName, names[i])) continue;
    memset(&tm, 0, sizeof tm); tm.tmHeight = 13; tm.tmAveCharWidth = 5; tm.tmWeight = 400;
    r = proc(&lf, &tm, 4 /* TRUETYPE_FONTTYPE */, lp);
  }
  return r;
}

/* Bitmaps keep no pixels: reading gives the caller's buffer back as it was. */
EXPORT int GetDIBits(HDC d, HGDIOBJ b, UINT start, UINT lines, void *bits, void *info, UINT use) { return get(b) ? (int)lines : 0; }
EXPORT int SetDIBits(HDC d, HGDIOBJ b, UINT start, UINT lines, const void *bits, const void *info, UINT use) { return get(b) ? (int)lines : 0; }

/* Drawing: nothing is drawn. */
EXPORT BOOL Arc(HDC d, int a, int b, int c, int e, int f, int g, int h, int i) { return get(d) != NULL; }
EXPORT BOOL Chord(HDC d, int a, int b, int c, int e, int f, int g, int h, int i) { return get(d) != NULL; }
EXPORT BOOL Pie(HDC d, int a, int b, int c, int e, int f, int g, int h, int i) { return get(d) != NULL; }
EXPORT BOOL Ellipse(HDC d, int l, int t, int r, int b) { return get(d) != NULL; }
EXPORT BOOL Rectangle(HDC d, int l, int t, int r, int b) { return get(d) != NULL; }
EXPORT BOOL RoundRect(HDC d, int l, int t, int r, int b, int w, int h) { return get(d) != NULL; }
EXPORT BOOL Polygon(HDC d, const POINT *p, int n) { return get(d) != NULL; }
EXPORT BOOL Polyline(HDC d, const POINT *p, int n) { return get(d) != NULL; }
EXPORT BOOL PolyBezier(HDC d, const POINT *p, DWORD n) { return get(d) != NULL; }
EXPORT BOOL PolyBezierTo(HDC d, const POINT *p, DWORD n) { if (!get(d) || !n) return FALSE; get(d)->cur = p[n - 1]; return TRUE; }
EXPORT BOOL PatBlt(HDC d, int x, int y, int w, int h, DWORD rop) { return get(d) != NULL; }
EXPORT BOOL BitBlt(HDC d, int x, int y, int w, int h, HDC s, int sx, int sy, DWORD rop) { return get(d) != NULL; }
EXPORT BOOL StretchBlt(HDC d, int x, int y, int w, int h, HDC s, int sx, int sy, int sw, int sh, DWORD rop) { return get(d) != NULL; }
EXPORT BOOL ExtFloodFill(HDC d, int x, int y, COLORREF c, UINT t) { return get(d) != NULL; }
EXPORT COLORREF SetPixel(HDC d, int x, int y, COLORREF c) { return get(d) ? c : 0xFFFFFFFF; }
EXPORT COLORREF GetPixel(HDC d, int x, int y) { return get(d) ? get(d)->bk : 0xFFFFFFFF; }
EXPORT BOOL ExtTextOut(HDC d, int x, int y, UINT o, const RECT *r, const char *s, UINT n, const int *dx) { return get(d) != NULL; }
EXPORT BOOL FrameRgn(HDC d, HGDIOBJ r, HGDIOBJ b, int w, int h) { return get(d) && get(r); }
