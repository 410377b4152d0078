/*
 * Stand-in for the Windows system libraries user32.dll and winInet.dll, which can't be had here.
 * Built with gcc into libuser32.so and "libwinInet.dll .so", the names Mono tries for the
 * program's DllImports. It answers the calls the program makes, for real where it can.
 */
#include <ifaddrs.h>
#include <net/if.h>
#include <stdint.h>
#include <string.h>

#define INTERNET_CONNECTION_LAN 0x2
#define SIF_RANGE 0x1
#define SIF_PAGE 0x2
#define SIF_POS 0x4
#define SIF_TRACKPOS 0x10
#define MAX_BARS 256

typedef struct {
    uint32_t cbSize, fMask;
    int32_t nMin, nMax;
    uint32_t nPage;
    int32_t nPos, nTrackPos;
} SCROLLINFO;

static struct { void *hwnd; int bar; SCROLLINFO si; } bars[MAX_BARS];
static int bar_count;
static struct { void *hwnd; int msg, wParam, lParam; } posted[MAX_BARS];
static int posted_count;

/* True, with the LAN flag, when a network interface other than loopback is up. */
int InternetGetConnectedState(int *flags, int reserved)
{
    struct ifaddrs *list, *ifa;
    int up = 0;
    (void)reserved;
    if (getifaddrs(&list) != 0)
        return 0;
    for (ifa = list; ifa; ifa = ifa->ifa_next)
        if ((ifa->ifa_flags & IFF_UP) && !(ifa->ifa_flags & IFF_LOOPBACK))
            up = 1;
    freeifaddrs(list);
    if (flags)
        *flags = up ? INTERNET_CONNECTION_LAN : 0;
    return up;
}

static SCROLLINFO *find_bar(void *hwnd, int bar, int create)
{
    int i;
    for (i = 0; i < bar_count; i++)
        if (bars[i].hwnd == hwnd && bars[i].bar == bar)
            return &bars[i].si;
    if (!create)
        return 0;
    i = bar_count < MAX_BARS ? bar_count++ : MAX_BARS - 1;
    bars[i].hwnd = hwnd;
    bars[i].bar = bar;
    memset(&bars[i].si, 0, sizeof(SCROLLINFO));
    return &bars[i].si;
}

/* Gives back the fields that fMask asks for, as last set for that window and bar. */
int GetScrollInfo(void *hwnd, int bar, SCROLLINFO *si)
{
    SCROLLINFO *kept = find_bar(hwnd, bar, 0);
    if (!kept || !si)
        return 0;
    if (si->fMask & SIF_RANGE) { si->nMin = kept->nMin; si->nMax = kept->nMax; }
    if (si->fMask & SIF_PAGE) si->nPage = kept->nPage;
    if (si->fMask & SIF_POS) si->nPos = kept->nPos;
    if (si->fMask & SIF_TRACKPOS) si->nTrackPos = kept->nTrackPos;
    return 1;
}

/* Keeps the fields that fMask names; returns the position. */
int SetScrollInfo(void *hwnd, int bar, const SCROLLINFO *si, int redraw)
{
    SCROLLINFO *kept = find_bar(hwnd, bar, 1);
    (void)redraw;
    if (si->fMask & SIF_RANGE) { kept->nMin = si->nMin; kept->nMax = si->nMax; }
    if (si->fMask & SIF_PAGE) kept->nPage = si->nPage;
    if (si->fMask & SIF_POS) kept->nPos = si->nPos;
    if (si->fMask & SIF_TRACKPOS) kept->nTrackPos = si->nTrackPos;
    return kept->nPos;
}

/* Keeps the last message posted to each window; it is not delivered to Mono's own windows. */
int PostMessage(void *hwnd, int msg, int wParam, int lParam)
{
    int i;
    for (i = 0; i < posted_count && posted[i].hwnd != hwnd; i++)
        ;
    if (i == posted_count)
        i = posted_count < MAX_BARS ? posted_count++ : MAX_BARS - 1;
    posted[i].hwnd = hwnd;
    posted[i].msg = msg;
    posted[i].wParam = wParam;
    posted[i].lParam = lParam;
    return 1;
}
