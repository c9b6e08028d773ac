/*
 * Stand-in for the Windows Mpr.dll (network drive connections), for the calls of AlnoTo.Win32API
 * under Mono: connecting and disconnecting succeed (NO_ERROR); a local name has no network name
 * behind it (ERROR_NOT_CONNECTED), as on a desktop with no mapped drives.
 */
#include <stdint.h>

unsigned WNetAddConnection2W(void *resource, const uint16_t *password, const uint16_t *user, unsigned flags) { return 0; }
unsigned WNetCancelConnection2W(const uint16_t *name, unsigned flags, int force) { return 0; }
unsigned WNetGetUniversalNameW(const uint16_t *local, unsigned level, void *buffer, unsigned *size) { return 2250; }
