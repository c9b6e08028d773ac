/*
 * Stand-in for NCTNMachSzT.dll, the native machine simulation control that GarviNia's CanvasFormN
 * embeds in a panel (Load_API on the panel's window, regSetStatus for its status texts). It is a
 * renderer: here it draws nothing, opens no window, and never calls the status callback back.
 */
typedef void (*status_cb)(const char *text);

int Load_API(void *hwnd) { (void)hwnd; return 1; }
void regSetStatus(status_cb fn) { (void)fn; }
