/*
 * Stand-in for the Windows Rasapi32.dll (dial-up and VPN connections), for ZentaDex.VPNConnect
 * under Mono. It answers as a desktop with no phonebook entries, devices or connections:
 * enumerations succeed with none, writes succeed, and what asks for an entry or a connection
 * finds none.
 */
#include <stdint.h>

#define NO_ENTRY 623 /* ERROR_CANNOT_FIND_PHONEBOOK_ENTRY */
#define NO_HANDLE 6  /* ERROR_INVALID_HANDLE */
typedef const uint16_t *STR;

unsigned RasGetEntryProperties(STR book, STR entry, void *e, unsigned *size, void *b, unsigned *bsize) { return NO_ENTRY; }
unsigned RasSetEntryProperties(STR book, STR entry, void *e, int size, void *b, int bsize) { return 0; }
unsigned RasValidateEntryName(STR book, STR entry) { return 0; }
unsigned RasDeleteEntry(STR book, STR entry) { return NO_ENTRY; }
unsigned RasRenameEntry(STR book, STR from, STR to) { return NO_ENTRY; }
unsigned RasEnumDevices(void *devices, unsigned *size, unsigned *count) { *count = 0; return 0; }
unsigned RasEnumConnectionsW(void *conns, unsigned *size, unsigned *count) { *count = 0; return 0; }
unsigned RasGetConnectStatus(void *conn, void *status) { return NO_HANDLE; }
unsigned RasDialW(void *ext, STR book, void *params, unsigned type, void *notifier, void **conn) { return NO_ENTRY; }
unsigned RasGetProjectionInfo(void *conn, int projection, void *info, unsigned *size) { return NO_HANDLE; }
unsigned RasHangUp(void *conn) { return 0; }
unsigned RasSetCredentialsW(STR book, STR entry, void *cred, int clear) { return 0; }
