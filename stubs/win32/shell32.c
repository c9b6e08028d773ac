/*
 * Stand-in for the Windows shell32.dll: SHFileOperationW, which CalraDor's file manager
 * (VELRETORCopyForm.PerformSetFileToRecycled) calls with FO_DELETE | FOF_ALLOWUNDO to delete a file
 * into the recycle folder. It does the file operation for real. A delete with FOF_ALLOWUNDO moves each
 * file into the recycle folder the way DirectoryWnd keeps its own: the folder RECYCLER (DirectoryWnd's
 * name on a desktop) at the top of the file system that holds the file, the file as $XXXXXXXX.ext
 * (XXXXXXXX the counter kept in $infoNC.brc), beside it $I$XXXXXXXX.ext.$info with its stored name, its
 * original name and folder and the delete time (ticks). SHELL32_STANDIN_RECYCLER, when set, names the
 * recycle folder instead. Without FOF_ALLOWUNDO the file is removed. FO_COPY / FO_MOVE / FO_RENAME have
 * no caller and answer ERROR_CALL_NOT_IMPLEMENTED. Paths are Windows paths (backslash as separator).
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>
#include <sys/stat.h>

typedef struct {
    void *hwnd;
    unsigned wFunc;
    const uint16_t *pFrom;
    const uint16_t *pTo;
    unsigned short fFlags;
    int fAnyOperationsAborted;
    void *hNameMappings;
    const uint16_t *lpszProgressTitle;
} SHFILEOPSTRUCTW;

#define FO_DELETE 3
#define FOF_ALLOWUNDO 0x40

/* UTF-16 -> UTF-8, backslashes turned into slashes (caller frees) */
static char *path_utf8(const uint16_t *w, size_t n)
{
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

/* top of the file system holding path: the last folder upwards on the same device */
static void mount_top(const char *path, char *top, size_t size)
{
    struct stat st, up;
    char cur[4096], parent[4096];
    if (!realpath(path, cur) || stat(cur, &st) != 0) { snprintf(top, size, "/"); return; }
    while (strcmp(cur, "/") != 0) {
        strcpy(parent, cur);
        char *slash = strrchr(parent, '/');
        slash[slash == parent] = 0;
        if (stat(parent, &up) != 0 || up.st_dev != st.st_dev) break;
        strcpy(cur, parent);
    }
    snprintf(top, size, "%s", cur);
}

static int copy_file(const char *from, const char *to)
{
    FILE *in = fopen(from, "rb"), *out = in ? fopen(to, "wb") : NULL;
    char buf[65536];
    size_t n;
    int ok = in && out;
    while (ok && (n = fread(buf, 1, sizeof buf, in)) > 0)
        ok = fwrite(buf, 1, n, out) == n;
    if (in) fclose(in);
    if (out && fclose(out) != 0) ok = 0;
    return ok ? 0 : -1;
}

static int recycle(const char *file)
{
    char bin[4096], name[4096], info[4096], counter[4096];
    const char *env = getenv("SHELL32_STANDIN_RECYCLER");
    if (env && *env) snprintf(bin, sizeof bin, "%s", env);
    else {
        mount_top(file, bin, sizeof bin - 10);
        strcat(bin, strcmp(bin, "/") ? "/RECYCLER" : "RECYCLER");
    }
    if (mkdir(bin, 0777) != 0 && errno != EEXIST) return -1;

    int32_t next = 1;
    snprintf(counter, sizeof counter, "%s/$infoNC.brc", bin);
    FILE *f = fopen(counter, "rb");
    if (f) { if (fread(&next, 4, 1, f) != 1 || next < 1) next = 1; fclose(f); }

    const char *base = strrchr(file, '/') ? strrchr(file, '/') + 1 : file;
    const char *ext = strrchr(base, '.') ? strrchr(base, '.') : "";
    snprintf(name, sizeof name, "%s/$%08X%s", bin, (unsigned)next, ext);
    if (rename(file, name) != 0) {
        if (errno != EXDEV || copy_file(file, name) != 0) return -1;
        if (unlink(file) != 0) { unlink(name); return -1; }
    }

    time_t now = time(NULL);
    struct tm lt;
    localtime_r(&now, &lt);
    long long ticks = ((long long)now + lt.tm_gmtoff) * 10000000LL + 621355968000000000LL;
    snprintf(info, sizeof info, "%s/$I%08X%s.$info", bin, (unsigned)next, ext);
    f = fopen(info, "w");
    if (f) {
        fprintf(f, "$%08X%s\r\n%s\r\n%.*s/\r\n%lld\r\n", (unsigned)next, ext, base, (int)(base - file - 1 > 0 ? base - file - 1 : 0), file, ticks);
        fclose(f);
    }
    next++;
    f = fopen(counter, "wb");
    if (f) { fwrite(&next, 4, 1, f); fclose(f); }
    return 0;
}

int SHFileOperationW(SHFILEOPSTRUCTW *op)
{
    if (op->wFunc != FO_DELETE) return 120;   /* ERROR_CALL_NOT_IMPLEMENTED */
    op->fAnyOperationsAborted = 0;
    /* pFrom: names one after another, each ended by a zero, the list by one more */
    for (const uint16_t *w = op->pFrom; w && *w; ) {
        size_t n = 0;
        while (w[n]) n++;
        char *file = path_utf8(w, n);
        int r = (op->fFlags & FOF_ALLOWUNDO) ? recycle(file) : remove(file);
        int err = errno;
        free(file);
        if (r != 0) return err == ENOENT ? 2 : 5;   /* ERROR_FILE_NOT_FOUND, ERROR_ACCESS_DENIED */
        w += n + 1;
    }
    return 0;
}
