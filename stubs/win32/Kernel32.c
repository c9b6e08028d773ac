/*
 * Stand-in for the Windows Kernel32.dll, for the call of AlnoTo.Win32API that is reached under
 * Mono: GetDriveTypeW. As on a desktop without that drive letter, it answers DRIVE_NO_ROOT_DIR.
 */
#include <stdint.h>

unsigned GetDriveTypeW(const uint16_t *root) { return 1; }
