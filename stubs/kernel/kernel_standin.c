/*
 * Stand-in for the CNC real-time kernel and its transport library libNCTpthreadIO.so.
 * The panel (002_AlnoTo, TransferHandlerLinux) imports these entry points to reach the kernel
 * through shared memory, two events and a mutex. Here the "kernel" lives in the same process:
 * SetSendEvent answers the request in the shared buffer at once, as the kernel would
 * (Connected = 1, ErrorCode = 0, DataLen of the reply, ID head echoed, the payload handed back
 * with its d_ret value 0 -- a few methods answer their own, see ret_value, the fixed machine its parameters and axes,
 * see machine_param, its channel state, its axes at rest at 0 and its spindles, the PLC program it runs, and the scope its 1 ms sampling rate and its symbols' names; the work and tool offsets
 * (and the turn tables' comments) and the parameters it was given are read back (user set, and the machine set where the fixed machine says nothing) --
 * and every other value as it came),
 * then signals the ready event.
 * Buffer layout (InterfaceConfig.cs): @0 sInternalHead {i32 Connected, u16 DataLen, u16 ErrorCode},
 * @8 sIDHead {u16 MethodLen, u16 MethodOutLen, i32 ResponseTimeout, u16 ReqID0, u8 ReqID1,
 * i8 HMI_ID, i32 HMISubID}, @24 payload: sBuffData {u32 MethodID, u8 NumOfParams} (8 bytes), then
 * per parameter sParData {i32 Length, u8 Dir} (8 bytes) and the value at natural alignment.
 * When KERNEL_STANDIN_LOG names a file, each request appends one line: method id and in-values.
 * When KERNEL_STANDIN_LATHE is 1, channel 1 is a lathe (ChParFinishingCh 0, its second turn tool table editable: N1414 0x10),
 * else a mill; the rest stays the same.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/eventfd.h>
#include <time.h>
#include <unistd.h>

enum { D_RET = 0, D_IN = 1, D_OUT = 2, D_VOID = 3, D_INOUT = 4 };
#define HEAD 8   /* sInternalHead */
#define IDHEAD 16 /* sIDHead */
#define MAXPAR 256

typedef struct {
    pthread_mutex_t mutex;
    unsigned char *mem;
    int length, send_fd, ready_fd;
} sync_block;

#define MAXCH 16
static sync_block *channels[MAXCH];
static pthread_mutex_t table_lock = PTHREAD_MUTEX_INITIALIZER;

static void deadline(struct timespec *ts, int ms)
{
    clock_gettime(CLOCK_REALTIME, ts);
    ts->tv_sec += ms / 1000;
    ts->tv_nsec += (long)(ms % 1000) * 1000000L;
    if (ts->tv_nsec >= 1000000000L) { ts->tv_sec++; ts->tv_nsec -= 1000000000L; }
}

int GetSizeOfSharedEvents(void) { return (int)sizeof(sync_block); }

int InitSharedEvents(const char *mem_name, const char *send_name, const char *ready_name,
                     const char *mutex_name, int map_length, void **shared_mem, void **sync_mem,
                     int *send_fd, int *ready_fd)
{
    (void)mem_name; (void)send_name; (void)ready_name; (void)mutex_name;
    sync_block *s = calloc(1, sizeof *s);
    if (!s) return ENOMEM;
    s->mem = calloc(1, (size_t)map_length);
    s->length = map_length;
    s->send_fd = eventfd(0, EFD_CLOEXEC);
    s->ready_fd = eventfd(0, EFD_CLOEXEC);
    if (!s->mem || s->send_fd < 0 || s->ready_fd < 0) return errno ? errno : ENOMEM;
    pthread_mutex_init(&s->mutex, NULL);
    *(int32_t *)s->mem = 1; /* the kernel is up: Connected */
    pthread_mutex_lock(&table_lock);
    for (int i = 0; i < MAXCH; i++)
        if (!channels[i]) { channels[i] = s; break; }
    pthread_mutex_unlock(&table_lock);
    *shared_mem = s->mem;
    *sync_mem = s;
    *send_fd = s->send_fd;
    *ready_fd = s->ready_fd;
    return 0;
}

int CloseSharedEvents(void *sync_mem, int send_fd, int ready_fd)
{
    sync_block *s = sync_mem;
    if (send_fd >= 0) close(send_fd);
    if (ready_fd >= 0) close(ready_fd);
    if (!s) return 0;
    pthread_mutex_lock(&table_lock);
    for (int i = 0; i < MAXCH; i++)
        if (channels[i] == s) channels[i] = NULL;
    pthread_mutex_unlock(&table_lock);
    /* the shared buffer stays mapped, as a real mapping would until the process ends */
    return 0;
}

int WaitForMutex(void *sync_mem, int timeout_ms)
{
    sync_block *s = sync_mem;
    if (timeout_ms < 0) return pthread_mutex_lock(&s->mutex);
    struct timespec ts;
    deadline(&ts, timeout_ms);
    return pthread_mutex_timedlock(&s->mutex, &ts);
}

int ReleaseMutex(void *sync_mem) { return pthread_mutex_unlock(&((sync_block *)sync_mem)->mutex); }

int WaitForReadyEvent(int ready_fd, int timeout_ms)
{
    struct pollfd p = { ready_fd, POLLIN, 0 };
    int r = poll(&p, 1, timeout_ms < 0 ? -1 : timeout_ms);
    if (r == 0) return ETIMEDOUT;
    if (r < 0) return errno;
    uint64_t v;
    return read(ready_fd, &v, sizeof v) == sizeof v ? 0 : errno;
}

int GetTime(uint64_t *sec, uint64_t *nsec)
{
    struct timespec ts;
    if (clock_gettime(CLOCK_MONOTONIC, &ts) != 0) return errno;
    *sec = (uint64_t)ts.tv_sec;
    *nsec = (uint64_t)ts.tv_nsec;
    return 0;
}

void CopyMemory(void *dst, const void *src, unsigned int length) { memmove(dst, src, length); }

/* ---- the kernel side: parse a payload into its parameters ---- */

typedef struct { int head, value, length, dir; } param;
typedef struct { param p[MAXPAR]; int n, clean, steps; } parse;

static int32_t rd32(const unsigned char *b) { int32_t v; memcpy(&v, b, 4); return v; }
static int align(int v, int a) { return (v + a - 1) / a * a; }

/* Walks the heads from off; a value of 8n bytes at an offset of 4 mod 8 may sit padded at 8
 * (a double) or not (a string, bytes): both are tried, the first walk that uses the payload up
 * to its end wins, else the longest (within a bounded number of steps). */
static void walk(const unsigned char *b, int len, int off, int i, int want, parse *cur, parse *best)
{
    if (++best->steps > 4096) return;
    off = align(off, 4);
    int32_t l = off + HEAD <= len ? rd32(b + off) : -1;
    int dir = off + HEAD <= len ? b[off + 4] : -1;
    int end_here = i == want || off + HEAD > len || l < 0 || dir > D_INOUT || l > len - off - HEAD;
    if (end_here) {
        int last = i ? cur->p[i - 1].value + cur->p[i - 1].length : off;
        cur->n = i;
        cur->clean = len - last < 8 && (i == want || off + HEAD > len);
        if (!best->clean && (cur->clean || cur->n > best->n)) { int st = best->steps; *best = *cur; best->steps = st; }
        return;
    }
    int v = off + HEAD, tries[2], nt = 0;
    /* a longer value that starts as UTF-16 text right after its head is a string (not padded): tried unpadded first */
    int text = l > 8 && v + 2 <= len && b[v] >= 0x20 && b[v] <= 0x7e && b[v + 1] == 0;
    if (text) tries[nt++] = v;
    if (l >= 8 && l % 8 == 0 && v % 8 == 4 && v + 4 + l <= len) tries[nt++] = v + 4;
    if (!text) tries[nt++] = v;
    for (int t = 0; t < nt && !best->clean; t++) {
        cur->p[i] = (param){ off, tries[t], l, dir };
        walk(b, len, tries[t] + l, i + 1, want, cur, best);
    }
}

static int is_utf16(const unsigned char *v, int l)
{
    int n = 0;
    for (int k = 0; k + 1 < l; k += 2) {
        if (v[k] == 0 && v[k + 1] == 0) break;
        if (v[k + 1] != 0 || v[k] < 0x20 || v[k] > 0x7e) return 0;
        n++;
    }
    return n > 0 || (l >= 16 && v[0] == 0 && v[1] == 0);
}

static void log_value(FILE *f, const unsigned char *v, int l)
{
    if (l == 1) fprintf(f, " %u", v[0]);
    else if (l == 2) { int16_t x; memcpy(&x, v, 2); fprintf(f, " %d", x); }
    else if (l == 4) fprintf(f, " %d", rd32(v));
    else if (l == 8) {
        int64_t x; double d;
        memcpy(&x, v, 8); memcpy(&d, v, 8);
        if (x > -(1LL << 32) && x < (1LL << 32)) fprintf(f, " %lld", (long long)x);
        else fprintf(f, " %.15g", d);
    } else if (is_utf16(v, l)) {
        fputs(" \"", f);
        for (int k = 0; k + 1 < l && (v[k] || v[k + 1]); k += 2) fputc(v[k], f);
        fputc('"', f);
    } else {
        int n = l;
        while (n > 1 && v[n - 1] == 0) n--;
        fputs(" 0x", f);
        for (int k = 0; k < n; k++) fprintf(f, "%02x", v[k]);
    }
}

/* The return values where the kernel's answer is not 0: the scope's 8 channels (Oscilloscope.GetNumberOfChannels),
 * a tool table of 100 rows (ToolTable.getToolTableLength), a finished tool-table clear (Init.getToolRow_ClearTable),
 * a status read (State.GetRtMultiStatus), and a fixed machine size: 20 cartridge places (CartridgeTable.getCartridgeTableLength,
 * places count from 1; the spindle's cartridge 10 starts after them, getCartridgeStartOfSpCart, with 1 place,
 * getCartridgeLength, in = the cartridge, others 20; spindle and standby, getCartridgeSpSbyLength),
 * 20 patterns (PatternTable.getPattern_TableLength), 10 total-life rows (SumLifeTable.get_NumbUsedRow),
 * 10 pallets (PalletLib.getPalletTableLength) in a store of 10 places, cartridge 1 (PalletCart.getPalletCartTableLength,
 * the places of the cart table; getCartridgeLength, in = the cartridge), and the manual places 1..10 of cartridge 9
 * (getCartridgeLength(9) 11: the pallet table lists its places from 1), 3 scope symbols (Oscilloscope.GetNumberOfScopeSymb);
 * channel 1 has 3 axes (Positions.GetAxisNumber, in = the channel); a cartridge place's cartridge and pot
 * (getCartridgeRow_CartridgeId, getCartridgeRow_PocketId, get_AllToolData answering 2 and the place, see cart_place; getCartridgeRow_CartIndex: cartridge 1
 * spans places 1..20), every oversize chain fits (getCartridgeRow_OSizePlaceChain 1: the magazine is empty), and the
 * data of axes 0..2 (Axes.GetAxData 1) and of spindles 0 and 1 is there (Spindles.GetSpData 1). */
static const char *scope_symbols[] = { "PLC bit", "PLC register", "PLC double" };

/* The PLC program (Direct.PLC.PLCStates): StartPlc (30301, in = its file, UTF-16) starts it and answers 1, StopPlc (30302)
 * stops it and answers 1, PlcGetStatus (30303) answers psRun (1) while it runs, else psStop (0), GetPLCFileName (30304)
 * gives the file of the program last started, answering 0, or -1 when none was. */
static unsigned char plc_file[512];
static int plc_running;

/* The cartridge place n (CartridgeTable's index): places 1..20 are cartridge 1, pots 1..20; place 21 the spindle's
 * cartridge 10, pot 1; 0 for any other. pot: 0 the cartridge, 1 the pot. */
static int32_t cart_place(int32_t n, int pot)
{
    if (n >= 1 && n <= 20) return pot ? n : 1;
    return n == 21 ? (pot ? 1 : 10) : 0;
}

static int32_t ret_value(uint32_t id, const int32_t *in)
{
    switch (id) {
    case 90123: return 8;
    case 80101: return 100;
    case 80008: return -1;
    case 10104: return 1;
    case 80301: return 21;
    case 80302: return in[0] == 10 ? 1 : 20;
    case 80303: return 2;
    case 80304: return 21;
    case 80210: return 20;
    case 80401: return 10;
    case 110101: return 10;
    case 110301: return 10;
    case 110302: return in[0] == 9 ? 11 : 10;
    case 90134: return (int32_t)(sizeof scope_symbols / sizeof *scope_symbols);
    case 70202: return in[0] == 0 ? 3 : 0;
    case 80306: return cart_place(in[0], 0);
    case 80307: return cart_place(in[0], 1);
    case 80313: return cart_place(in[0], 0) ? 2 : 0;
    case 80311: return 1;
    case 60102: return in[0] >= 0 && in[0] < 3;
    case 60201: return in[0] >= 0 && in[0] < 2;
    case 30301: case 30302: return 1;
    case 70405: case 70406: case 70407: case 70408: case 70409: case 70410:
    case 70411: case 70412: case 70413: case 70414: return 1; /* the #100/#500 variables' value, null and comment, the local (#1-33) variables' value and null: done */
    case 30303: return plc_running;
    case 30304: return plc_file[0] || plc_file[1] ? 0 : -1;
    default: return 0;
    }
}

/* Channel 1 is a lathe: KERNEL_STANDIN_LATHE is 1. */
static int is_lathe(void)
{
    const char *lathe = getenv("KERNEL_STANDIN_LATHE");
    return lathe && strcmp(lathe, "1") == 0;
}

/* The fixed machine that the kernel's parameters describe (Direct.Parameters.Params.GetInt64, 20104, in = parameter
 * id, index; the ids of AlnoTo's ePrmId, from 9001): channel 1 in use (m_uMacChannelFilter 9038) as a mill (ChParFinishingCh 9004 1;
 * 0, a lathe, when KERNEL_STANDIN_LATHE is 1),
 * its axes 0..2 the base axes X, Y, Z (AxParFunction 9001), in channel 1 (m_uMacAxisChannelFilter 9032), named by their letter (ChParJogAx1 9006);
 * the lathe's second turn tool table editable (N1414 bit 0x10, channel 1);
 * spindles 0 and 1 in use (m_uMacChannelInterpolationRatio 9039) named S1, S2 (m_iMacSpindleName 9024), with encoders of
 * 4096 pulses (N0608) and gear ratio 1:1 in range 11 (N0611, N0619). 0 where it says nothing. */
static int64_t machine_param(int32_t prm, int32_t index)
{
    if (prm == 9004) return index == 0 && !is_lathe();
    if (prm == 1414) return index == 0 && is_lathe() ? 0x10 : 0;
    if (prm == 9038) return index == 0;
    if (index < 0 || index > 2) return 0;
    if (index < 2 && (prm == 9039 || prm == 9024 || prm == 608 || prm == 611 || prm == 619))
        return prm == 9024 ? '1' + index : prm == 608 ? 4096 : 1;
    switch (prm) {
    case 9001: return index + 1;
    case 9032: return 1;
    case 9006: return 'X' + index;
    default: return 0;
    }
}

/* The parameters that the fixed machine describes: the ePrmId ids, for the spindles 0 and 1 N0608, N0611, N0619, and the lathe's N1414. */
static int machine_describes(int32_t prm, int32_t index)
{
    return (prm >= 9001 && prm <= 9040) || ((prm == 608 || prm == 611 || prm == 619) && index >= 0 && index < 2)
           || (prm == 1414 && index == 0 && is_lathe());
}

/* The work offsets that the panel sets (71102 offset, 71104 rotation: offset index, axis, value), read back by 71101/71103. */
static double work_offsets[2][256][32];

/* The tool offsets that the panel sets, read back. Mill (channel, offset, values): 71202 length, 71204 length wear,
 * 71206 radius, 71208 radius wear, 71214 all four, read by 71201..71207 and 71213. Turn: 71302 length (channel, offset,
 * axis X Y Z, value, wear, second table), 71304 radius (channel, offset, value, wear), 71312 the first table's eight,
 * 71313 the second table's X, Y, Z, read by 71301, 71303, 71310 and 71311; 71308 a turn comment (channel, offset,
 * text, table 0 or 1), read by 71307. */
static double mill_offsets[9][1000][4]; /* by channel + 1: channel -1 is the table of all channels */
static double turn_offsets[9][1000][11]; /* X, X wear, Y, Y wear, Z, Z wear, radius, radius wear, second table X, Y, Z */
static unsigned char turn_comments[9][1000][2][1024]; /* the first and second table's comment, 512 UTF-16 characters */

/* The user set of the parameters: what the panel sets (20107 SetInt64, 20108 SetDouble: number, index, caller, value),
 * read back by 20104 GetInt64 and 20105 GetDouble from source 1 (ePrmSrc.User); the machine set (source 2, the values in
 * force) is the fixed machine where it describes the parameter, else what the panel set, as a kernel takes the values on. */
#define USER_SET (1 << 17)
static struct { uint32_t num, index; int used; unsigned char value[8]; } user_set[USER_SET];
static pthread_mutex_t user_set_lock = PTHREAD_MUTEX_INITIALIZER;

static unsigned char *user_value(uint32_t num, uint32_t index, int add)
{
    uint32_t h = (num * 2654435761u ^ index * 40503u) % USER_SET;
    while (user_set[h].used && (user_set[h].num != num || user_set[h].index != index)) h = (h + 1) % USER_SET;
    if (!user_set[h].used && add) { user_set[h].used = 1; user_set[h].num = num; user_set[h].index = index; }
    return user_set[h].used ? user_set[h].value : NULL;
}

/* Answers one method record in place (payload of len bytes, the reply may be out bytes long). */
static void answer(unsigned char *b, int len, int out, FILE *log)
{
    parse cur, best;
    if (out > len) memset(b + len, 0, (size_t)(out - len)); /* out-values the request did not carry */
    if (len < 8) return;
    uint32_t id; memcpy(&id, b, 4);
    if (id == 70305 && len == 584) {
        /* Channel.State.GetChAllState: its heads give the kernel's packed sizes, the record is laid out as the panel
         * marshals it (channel @16, tChState @32, G codes @256, return @576). Channel 1 stands in JOG (tChState.Jog @48), the rest is 0. */
        int32_t ch = rd32(b + 16), ok = 1;
        memset(b + 32, 0, 216);
        memset(b + 256, 0, 156);
        if (ch == 0) b[32 + 48] = 1;
        memcpy(b + 576, &ok, 4);
        if (log) fprintf(log, "%u %d", id, ch);
        return;
    }
    if (id == 70209 && len == 272) {
        /* Positions.GetAxisPosition: laid out as the panel marshals it (channel @16, axis @28, sAxisData @40, return @264).
         * The axis stands at rest at 0: its data are the kernel's own zeros, whatever the request carried. */
        memset(b + 40, 0, 216);
        memset(b + 264, 0, 4);
        if (log) fprintf(log, "%u %d %d", id, rd32(b + 16), rd32(b + 28));
        return;
    }
    if (id == 10405 && len >= 204) {
        /* Messages.SetMsgFromCSharp: its head gives no length, the record is laid out as the panel marshals it (tMessage @16:
         * type @16, channel @20, group @24, number @28, index @32, P @64, Pd @72, Ps @80 of 56 UTF-16 characters; return @200, 0).
         * Logged: type, channel, group, number, index, P, Pd, Ps. */
        memset(b + 200, 0, 4);
        if (log) {
            fprintf(log, "%u %u %d %d %d %d %d", id, b[16], rd32(b + 20), rd32(b + 24), rd32(b + 28), rd32(b + 32), rd32(b + 64));
            log_value(log, b + 72, 8);
            log_value(log, b + 80, 112);
        }
        return;
    }
    if ((id == 80213 && len == 292) || (id == 20203 && len == 1172)) {
        /* PatternTable.getPattern_allTable (20 sPatternTrans of 12 bytes) and Compen.GetComp (280 floats, its count a u16):
         * laid out as the panel marshals them (start @16, count @28, the table @40 up to 12 bytes before the end, return
         * in the last 4). Both tables are empty: their values are 0, the count goes back as it came. */
        int32_t ok = 0;
        memset(b + 40, 0, (size_t)(len - 52));
        memcpy(b + len - 4, &ok, 4);
        if (log) fprintf(log, "%u %d %d", id, rd32(b + 16), id == 20203 ? b[28] | b[29] << 8 : rd32(b + 28));
        return;
    }
    memset(&best, 0, sizeof best);
    walk(b, len, 8, 0, b[4], &cur, &best);
    int32_t in[4] = { 0 };
    for (int i = 0, n = 0; i < best.n && n < 4; i++)
        if (best.p[i].dir == D_IN && best.p[i].length == 4) in[n++] = rd32(b + best.p[i].value);
    if (id >= 71101 && id <= 71104 && (uint32_t)in[0] < 256 && (uint32_t)in[1] < 32)
        for (int i = 0; i < best.n; i++)
            if (best.p[i].length == 8) {
                double *kept = &work_offsets[id > 71102][in[0]][in[1]];
                if (id % 2 == 0) memcpy(kept, b + best.p[i].value, 8);
                else memcpy(b + best.p[i].value, kept, 8);
            }
    double *tool = NULL; /* the tool offset values that the request sets or reads, in the order of its 8-byte values */
    if ((uint32_t)(in[0] + 1) < 9 && (uint32_t)in[1] < 1000) {
        double *m = mill_offsets[in[0] + 1][in[1]], *t = turn_offsets[in[0] + 1][in[1]];
        if (id >= 71201 && id <= 71208) tool = m + (id - 71201) / 2;
        else if (id == 71213 || id == 71214) tool = m;
        else if ((id == 71301 || id == 71302) && best.n > 5 && (uint32_t)in[2] < 3)
            tool = rd32(b + best.p[5].value) ? t + 8 + in[2] : t + 2 * in[2] + (in[3] != 0);
        else if (id == 71303 || id == 71304) tool = t + 6 + (in[2] != 0);
        else if (id == 71310 || id == 71312) tool = t;
        else if (id == 71311 || id == 71313) tool = t + 8;
    }
    if ((id == 71307 || id == 71308) && best.n == 5 && best.p[2].length == sizeof turn_comments[0][0][0]
        && (uint32_t)(in[0] + 1) < 9 && (uint32_t)in[1] < 1000 && (uint32_t)in[2] < 2) {
        unsigned char *kept = turn_comments[in[0] + 1][in[1]][in[2]];
        if (id == 71308) memcpy(kept, b + best.p[2].value, sizeof turn_comments[0][0][0]);
        else memcpy(b + best.p[2].value, kept, sizeof turn_comments[0][0][0]);
    }
    if (id == 30301 && best.n == 2 && best.p[0].length == sizeof plc_file) {
        memcpy(plc_file, b + best.p[0].value, sizeof plc_file);
        plc_running = 1;
    }
    if (id == 30302) plc_running = 0;
    for (int i = 0, k = 0; tool && i < best.n; i++)
        if (best.p[i].length == 8) {
            if (id == 71313 || (id != 71310 && id % 2 == 0)) memcpy(tool + k++, b + best.p[i].value, 8);
            else memcpy(b + best.p[i].value, tool + k++, 8);
        }
    if (log) fprintf(log, "%u", id);
    for (int i = 0, nout = 0; i < best.n; i++) {
        param *p = &best.p[i];
        if (p->dir == D_RET) {
            int end = i + 1 < best.n ? best.p[i + 1].head
                    : best.clean ? len : align(p->value + (p->length ? p->length : 1), 4);
            if (end > len) end = len;
            memset(b + p->value, 0, (size_t)(end - p->value));
            int32_t r = ret_value(id, in);
            if (r && p->length == 4) memcpy(b + p->value, &r, 4);
            if (r && p->length == 1) b[p->value] = (unsigned char)r;
        } else if (p->dir == D_OUT && id == 90109 && p->length == 8) {
            double rate = 0.001; /* the scope samples every 1 ms (Oscilloscope.GetSamplingRate, s) */
            memcpy(b + p->value, &rate, 8);
        } else if (p->dir == D_OUT && id == 20104 && p->length == 8) {
            int64_t v = machine_param(in[0], in[1]);
            memcpy(b + p->value, &v, 8);
        } else if (p->dir == D_OUT && id == 30304 && p->length == sizeof plc_file) {
            memcpy(b + p->value, plc_file, sizeof plc_file); /* PLCStates.GetPLCFileName: the program's file, UTF-16 */
        } else if (p->dir == D_OUT && id == 80309 && p->length == 4) {
            int32_t v = in[0] != 1 ? -1 : nout++ == 0 ? 1 : 20; /* getCartridgeRow_CartIndex: cartridge 1 spans places 1..20, no other */
            memcpy(b + p->value, &v, 4);
        } else if (p->dir == D_OUT && id == 80313 && nout++ == 0 && p->length >= 12) {
            int32_t c = cart_place(in[0], 0), pot = cart_place(in[0], 1); /* CartridgeTable.get_AllToolData: the place's cartridge and pot, no tool */
            memcpy(b + p->value + 4, &c, 4);
            memcpy(b + p->value + 8, &pot, 4);
        } else if (p->dir == D_OUT && id == 70203 && in[0] == 0 && in[1] >= 0 && in[1] < 3 && p->length == 4) {
            memcpy(b + p->value, &in[1], 4); /* Positions.GetAxisProp: the channel's axis j is global axis j */
        } else if (p->dir == D_OUT && id == 90141 && nout++ == 0
                   && (uint32_t)in[0] < sizeof scope_symbols / sizeof *scope_symbols) {
            /* Oscilloscope.GetScopeSymb: the symbol's name, UTF-16 */
            memset(b + p->value, 0, (size_t)p->length);
            for (int k = 0; scope_symbols[in[0]][k] && 2 * k + 2 < p->length; k++)
                b[p->value + 2 * k] = (unsigned char)scope_symbols[in[0]][k];
        } else if (id == 60102 && p->dir == D_IN && p->length > 4 && in[0] >= 0 && in[0] < 3) {
            int32_t nr = in[0] + 1; /* Measure.Axes.GetAxData: global axis n = in[0] is axis number n + 1, visible (tAxData: axNr @0, visible @113) */
            memcpy(b + p->value, &nr, 4);
            b[p->value + 113] = 1;
        } else if (id == 60201 && p->dir == D_IN && p->length >= 148 && in[0] >= 0 && in[0] < 2) {
            /* Measure.Spindles.GetSpData: spindle n = in[0] stands referenced in channel 1, range 11, M5, at n * 90 degrees
             * (n * 1024 pulses) (tSpData: spNr @0, eCikl @80, range @88, mCode @92, myChannel @104, angle @136, refOk @146) */
            int32_t nr = in[0] + 1, range = 11, m5 = 5, ch = 1;
            double imp = 1024.0 * in[0], deg = 90.0 * in[0];
            memcpy(b + p->value, &nr, 4);
            memcpy(b + p->value + 80, &imp, 8);
            memcpy(b + p->value + 88, &range, 4);
            memcpy(b + p->value + 92, &m5, 4);
            memcpy(b + p->value + 104, &ch, 4);
            memcpy(b + p->value + 136, &deg, 8);
            b[p->value + 146] = 1;
        } else if (id == 50101 && i == 0 && p->length == 4) {
            int32_t none = 0; /* State.GetSlaveNum: the EtherCAT scan is done, no slaves on the bus */
            memcpy(b + p->value, &none, 4);
        } else if (log && (p->dir == D_IN || p->dir == D_INOUT))
            log_value(log, b + p->value, p->length);
    }
    int user = best.n >= 4 && best.p[2].length == 1 && best.p[3].length == 8 && (id == 20107 || id == 20108
               || ((id == 20104 || id == 20105) && (b[best.p[2].value] == 1
                   || (b[best.p[2].value] == 2 && !machine_describes(in[0], in[1])))));
    if (user) {
        pthread_mutex_lock(&user_set_lock);
        unsigned char *kept = user_value((uint32_t)in[0], (uint32_t)in[1], id >= 20107);
        if (kept && id >= 20107) memcpy(kept, b + best.p[3].value, 8);
        else if (kept) memcpy(b + best.p[3].value, kept, 8);
        pthread_mutex_unlock(&user_set_lock);
    }
}

static pthread_mutex_t log_lock = PTHREAD_MUTEX_INITIALIZER;

static void serve(sync_block *s)
{
    unsigned char *m = s->mem;
    uint16_t datalen, mlen, olen;
    memcpy(&datalen, m + 4, 2);
    memcpy(&mlen, m + HEAD, 2);
    memcpy(&olen, m + HEAD + 2, 2);
    const char *path = getenv("KERNEL_STANDIN_LOG");
    FILE *log = NULL;
    if (path && *path) { pthread_mutex_lock(&log_lock); log = fopen(path, "a"); if (!log) pthread_mutex_unlock(&log_lock); }

    int reply;
    if (mlen >= IDHEAD && datalen + IDHEAD == mlen) {
        /* raw form: DataLen counts the payload only */
        answer(m + HEAD + IDHEAD, datalen, olen - IDHEAD, log);
        reply = olen - IDHEAD;
    } else if (mlen > IDHEAD && datalen > mlen && datalen % mlen == 0) {
        /* array form: n records of ID head + payload, the reply keeps the length */
        for (int r = 0; r < datalen / mlen; r++) {
            if (log && r) fputs(" | ", log);
            answer(m + HEAD + r * mlen + IDHEAD, mlen - IDHEAD, mlen - IDHEAD, log);
        }
        reply = datalen;
    } else {
        /* one record: the reply is MethodOutLen long */
        int in = mlen >= IDHEAD ? mlen - IDHEAD : 0;
        if (HEAD + IDHEAD + (olen > mlen ? olen : mlen) > s->length) in = 0, olen = IDHEAD;
        answer(m + HEAD + IDHEAD, in, olen - IDHEAD, log);
        reply = olen;
    }
    if (log) { fputc('\n', log); fclose(log); pthread_mutex_unlock(&log_lock); }

    int32_t connected = 1;
    uint16_t dl = (uint16_t)reply, err = 0;
    memcpy(m, &connected, 4);
    memcpy(m + 4, &dl, 2);
    memcpy(m + 6, &err, 2);
}

int SetSendEvent(int send_fd)
{
    uint64_t one = 1;
    if (write(send_fd, &one, sizeof one) != sizeof one) return errno;
    sync_block *s = NULL;
    pthread_mutex_lock(&table_lock);
    for (int i = 0; i < MAXCH; i++)
        if (channels[i] && channels[i]->send_fd == send_fd) s = channels[i];
    pthread_mutex_unlock(&table_lock);
    if (!s) return EBADF;
    /* the kernel takes the send event, answers, and sets the ready event */
    uint64_t v;
    if (read(send_fd, &v, sizeof v) != sizeof v) return errno;
    serve(s);
    return write(s->ready_fd, &one, sizeof one) == sizeof one ? 0 : errno;
}
