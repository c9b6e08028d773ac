/*
 * Stand-in for the Windows user32.dll, for the calls that the panel's code makes under Mono
 * (TelmeDor.WinCEAPI, TORTADEX, PelnoZo, GarviNia). It answers as an idle desktop would: no touch,
 * gesture or pointer input ever arrives, window calls succeed and change nothing, values are zero.
 */
#include <stdint.h>
#include <string.h>

typedef void *HWND;
typedef int BOOL;

BOOL RegisterTouchWindow(HWND h, unsigned flags) { return 1; }
BOOL UnregisterTouchWindow(HWND h) { return 1; }
BOOL GetTouchInputInfo(void *input, unsigned n, void *inputs, int size) { return 0; }
BOOL CloseTouchInputHandle(void *input) { return 1; }
BOOL GetGestureInfo(void *gesture, void *info) { return 0; }
BOOL SetGestureConfig(HWND h, unsigned reserved, unsigned n, void *config, unsigned size) { return 1; }
BOOL GetGestureConfig(HWND h, unsigned reserved, unsigned flags, unsigned *n, void *config, unsigned size) { return 1; }
intptr_t GetMessageExtraInfo(void) { return 0; }
BOOL GetPointerType(unsigned id, int *type) { return 0; }
BOOL GetPointerInfo(unsigned id, void *info) { return 0; }
BOOL GetPointerPenInfo(unsigned id, void *info) { return 0; }
intptr_t SendMessage(HWND h, unsigned msg, intptr_t w, intptr_t l) { return 0; }
BOOL PostMessage(HWND h, unsigned msg, intptr_t w, intptr_t l) { return 1; }
int GetWindowLong(HWND h, int index) { return 0; }
int SetWindowLong(HWND h, int index, int value) { return 0; }
intptr_t GetWindowLongPtrW(HWND h, int index) { return 0; }
intptr_t SetWindowLongPtrW(HWND h, int index, intptr_t value) { return 0; }
intptr_t CallWindowProcW(void *proc, HWND h, unsigned msg, intptr_t w, intptr_t l) { return 0; }
HWND FindWindowExW(HWND parent, HWND after, const uint16_t *cls, const uint16_t *name) { return 0; }
HWND GetFocus(void) { return 0; }
void *LoadCursor(void *instance, intptr_t name) { return 0; }
void *SetCursor(void *cursor) { return 0; }
void *LoadCursorFromFileW(const void *name) { return 0; }
BOOL GetScrollInfo(HWND h, int bar, void *info) { return 0; }
int SetScrollPos(HWND h, int bar, int pos, BOOL redraw) { return 0; }
unsigned GetGuiResources(void *process, unsigned flags) { return 0; }
BOOL EnumChildWindows(HWND parent, void *callback, intptr_t param) { return 0; }
HWND FindWindowW(const uint16_t *cls, const uint16_t *name) { return 0; }
HWND SetActiveWindow(HWND h) { return 0; }
BOOL SetForegroundWindow(HWND h) { return 1; }
void SwitchToThisWindow(HWND h, BOOL alt_tab) { }
BOOL ShowWindow(HWND h, int cmd) { return 0; }
BOOL SetWindowPos(HWND h, HWND after, int x, int y, int cx, int cy, unsigned flags) { return 1; }

/* Each name gets its own message number from 0xC000 on, the same number for the same name. */
unsigned RegisterWindowMessage(const char *name)
{
    static char names[64][64];
    static int count;
    for (int i = 0; i < count; i++)
        if (strcmp(names[i], name) == 0) return 0xC000 + i;
    if (count == 64 || strlen(name) >= 64) return 0;
    strcpy(names[count], name);
    return 0xC000 + count++;
}
