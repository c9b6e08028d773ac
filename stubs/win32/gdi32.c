/*
 * Stand-in for the Windows gdi32.dll, for the calls of TelmeDor.WinCEAPI under Mono: it draws
 * nothing. Calls succeed; handles and previous values are zero. A text measures as the desktop's
 * default dialog font would, one 7 x 13 pixel cell a character (a text never measures zero high).
 * Mono maps "gdi32.dll" to libgdiplus by default, so the importing assembly's .config maps it here.
 */
#include <stdint.h>

typedef void *HANDLE;
typedef int BOOL;
typedef struct { int cx, cy; } SIZE;

HANDLE SelectObject(HANDLE dc, HANDLE obj) { return 0; }
BOOL DeleteObject(HANDLE obj) { return 1; }
int SetBkColor(HANDLE dc, int color) { return 0; }
int SetTextColor(HANDLE dc, int color) { return 0; }
int SetBkMode(HANDLE dc, int mode) { return 0; }
unsigned SetTextAlign(HANDLE dc, unsigned mode) { return 0; }
BOOL GetTextExtentPoint32W(HANDLE dc, const uint16_t *s, int n, SIZE *size) { size->cx = 7 * n; size->cy = 13; return 1; }
BOOL TextOutW(HANDLE dc, int x, int y, const uint16_t *s, int n) { return 1; }
HANDLE CreateSolidBrush(unsigned color) { return 0; }
HANDLE CreateRectRgn(int left, int top, int right, int bottom) { return 0; }
BOOL FillRgn(HANDLE dc, HANDLE rgn, HANDLE brush) { return 1; }
