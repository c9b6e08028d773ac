/*
 * Stand-in for the Windows Kernel32.dll, for the calls that are reached under Mono:
 * GetDriveTypeW (AlnoTo.Win32API: as on a desktop without that drive letter, DRIVE_NO_ROOT_DIR),
 * and for TelmeDor.WinCEAPI GetTickCount64, GetDiskFreeSpaceExW (the real free space of the folder's
 * file system) and CreateFileW / SetFileTime / CloseHandle (CalraDor's file copy gives the copy the
 * times of its source). Paths come as Windows paths: a backslash is taken as the separator.
 */
#include <stdint.h>
#include <stdlib.h>
#include <time.h>
#include <fcntl.h>
#include <unistd.h>
#include <sys/stat.h>
#include <sys/statvfs.h>

typedef int BOOL;

/* UTF-16 path -> UTF-8, backslashes turned into slashes (caller frees) */
static char *path_utf8(const uint16_t *w)
{
    size_t n = 0;
    while (w[n]) n++;
    char *s = malloc(n * 4 + 1), *p = s;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (c == '\\') c = '/';
        if (c < 0x80) *p++ = c;
        else if (c < 0x800) { *p++ = 0xC0 | c >> 6; *p++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *p++ = 0xE0 | c >> 12; *p++ = 0x80 | (c >> 6 & 0x3F); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xF0 | c >> 18; *p++ = 0x80 | (c >> 12 & 0x3F); *p++ = 0x80 | (c >> 6 & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0;
    return s;
}

unsigned GetDriveTypeW(const uint16_t *root) { return 1; }

unsigned long long GetTickCount64(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return (unsigned long long)t.tv_sec * 1000 + t.tv_nsec / 1000000;
}

BOOL GetDiskFreeSpaceExW(const uint16_t *dir, uint64_t *freeAvail, uint64_t *total, uint64_t *totalFree)
{
    char *path = path_utf8(dir);
    struct statvfs s;
    int r = statvfs(path, &s);
    free(path);
    if (r != 0) return 0;
    if (freeAvail) *freeAvail = (uint64_t)s.f_bavail * s.f_frsize;
    if (total) *total = (uint64_t)s.f_blocks * s.f_frsize;
    if (totalFree) *totalFree = (uint64_t)s.f_bfree * s.f_frsize;
    return 1;
}

/* GENERIC_READ 0x80000000, GENERIC_WRITE 0x40000000; dispositions: 1 new, 2 always, 3 existing, 4 open always, 5 truncate */
intptr_t CreateFileW(const uint16_t *name, uint32_t access, uint32_t share, void *security,
    uint32_t disposition, uint32_t flags, void *templ)
{
    static const int create[] = { 0, O_CREAT | O_EXCL, O_CREAT | O_TRUNC, 0, O_CREAT, O_TRUNC };
    int mode = (access & 0x40000000) ? ((access & 0x80000000) ? O_RDWR : O_WRONLY) : O_RDONLY;
    char *path = path_utf8(name);
    int fd = open(path, mode | (disposition <= 5 ? create[disposition] : 0), 0666);
    free(path);
    return fd;   /* -1: INVALID_HANDLE_VALUE */
}

/* FILETIME: 100 ns steps since 1601-01-01 */
static struct timespec from_filetime(const int64_t *t)
{
    struct timespec s;
    if (!t) { s.tv_sec = 0; s.tv_nsec = UTIME_OMIT; return s; }
    int64_t u = *t - 116444736000000000LL;
    s.tv_sec = u / 10000000;
    s.tv_nsec = (u % 10000000) * 100;
    return s;
}

BOOL SetFileTime(intptr_t h, const int64_t *creation, const int64_t *access, const int64_t *write)
{
    struct timespec t[2] = { from_filetime(access), from_filetime(write) };
    return futimens((int)h, t) == 0;
}

BOOL CloseHandle(intptr_t h) { return close((int)h) == 0; }
