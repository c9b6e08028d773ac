/*
 * Stand-in for the Windows gdi32.dll, for the calls of TelmeDor.WinCEAPI under Mono. Under Mono a
 * device context from Graphics.GetHdc is the libgdiplus graphics itself and Font.ToHfont hands out
 * the libgdiplus font, so text put out on such a context with a font selected into it is measured
 * (trailing spaces counted, as Windows counts them) and drawn through libgdiplus, in the text
 * color set (TA_RIGHT/TA_CENTER taken from the text alignment set on that context; selecting its
 * font, the first call on a context just taken, starts it from its left, TA_LEFT, as Windows
 * starts each context), and a rectangle region
 * filled there (FillRgn) is filled through libgdiplus in the colour of the
 * last solid brush made. Everything else draws nothing: calls succeed; handles and previous values are zero;
 * a text on a context without a font measures as the desktop's default dialog font would, one
 * 7 x 13 pixel cell a character (a text never measures zero high).
 * Mono maps "gdi32.dll" to libgdiplus by default, so the importing assembly's .config maps it here.
 */
#include <stdint.h>

typedef void *HANDLE;
typedef int BOOL;
typedef struct { int cx, cy; } SIZE;
typedef struct { float x, y, w, h; } RectF;

int GdipMeasureString(HANDLE g, const uint16_t *s, int n, HANDLE font, const RectF *layout, HANDLE format, RectF *box, int *chars, int *lines);
int GdipDrawString(HANDLE g, const uint16_t *s, int n, HANDLE font, const RectF *layout, HANDLE format, HANDLE brush);
int GdipCreateSolidFill(uint32_t argb, HANDLE *brush);
int GdipDeleteBrush(HANDLE brush);
int GdipFillRectangle(HANDLE g, HANDLE brush, float x, float y, float w, float h);
int GdipGetDC(HANDLE g, HANDLE *dc);
int GdipCreateStringFormat(int flags, int language, HANDLE *format);
int GdipReleaseDC(HANDLE g, HANDLE dc);

static HANDLE font_dc, font, align_dc, measure_format;
static unsigned text_color, text_align, brush_color;
static RectF region;

HANDLE SelectObject(HANDLE dc, HANDLE obj) { font_dc = dc; font = obj; align_dc = 0; return 0; }
BOOL DeleteObject(HANDLE obj) { return 1; }
int SetBkColor(HANDLE dc, int color) { return 0; }
int SetTextColor(HANDLE dc, int color) { text_color = color; return 0; }
int SetBkMode(HANDLE dc, int mode) { return 0; }
unsigned SetTextAlign(HANDLE dc, unsigned mode) { align_dc = dc; text_align = mode; return 0; }

static BOOL Measure(HANDLE dc, const uint16_t *s, int n, RectF *box)
{
    RectF layout = { 0, 0, 0, 0 };
    int chars, lines;
    if (!measure_format) GdipCreateStringFormat(0x800, 0, &measure_format);   /* StringFormatFlagsMeasureTrailingSpaces */
    return dc && dc == font_dc && font && GdipMeasureString(dc, s, n, font, &layout, measure_format, box, &chars, &lines) == 0;
}

BOOL GetTextExtentPoint32W(HANDLE dc, const uint16_t *s, int n, SIZE *size)
{
    RectF box;
    if (Measure(dc, s, n, &box)) { size->cx = (int)(box.w + 0.5f); size->cy = (int)(box.h + 0.5f); }
    else { size->cx = 7 * n; size->cy = 13; }
    return 1;
}

BOOL TextOutW(HANDLE dc, int x, int y, const uint16_t *s, int n)
{
    RectF layout = { x, y, 0, 0 }, box;
    HANDLE brush;
    if (!Measure(dc, s, n, &box))
        return 1;
    unsigned align = dc == align_dc ? text_align : 0;
    if ((align & 6) == 6) layout.x -= box.w / 2; else if (align & 2) layout.x -= box.w;
    if (GdipCreateSolidFill(0xFF000000u | (text_color & 0xFF) << 16 | (text_color & 0xFF00) | (text_color >> 16 & 0xFF), &brush) == 0)
    {
        GdipDrawString(dc, s, n, font, &layout, 0, brush);
        GdipDeleteBrush(brush);
    }
    return 1;
}

HANDLE CreateSolidBrush(unsigned color) { brush_color = color; return 0; }
HANDLE CreateRectRgn(int left, int top, int right, int bottom) { RectF r = { left, top, right - left, bottom - top }; region = r; return 0; }

BOOL FillRgn(HANDLE dc, HANDLE rgn, HANDLE brush)
{
    HANDLE fill, again;
    if (dc && dc == font_dc && GdipCreateSolidFill(0xFF000000u | (brush_color & 0xFF) << 16 | (brush_color & 0xFF00) | (brush_color >> 16 & 0xFF), &fill) == 0)
    {
        GdipReleaseDC(dc, dc);      /* the graphics fills nothing while its DC is out: the DC is handed back and taken again */
        GdipFillRectangle(dc, fill, region.x, region.y, region.w, region.h);
        GdipGetDC(dc, &again);
        GdipDeleteBrush(fill);
    }
    return 1;
}
