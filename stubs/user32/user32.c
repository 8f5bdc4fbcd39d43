/* Stand-in for user32.dll under Mono, mapped by <dllmap> in src/App.config: window titles set with
 * SetWindowText are remembered and read back by GetWindowText(Length); GetAsyncKeyState reads the
 * X keyboard with XQueryKeymap. */
#include <string.h>
#include <stdint.h>
#include <X11/Xlib.h>
#include <X11/keysym.h>

#define MAX_WINDOWS 64
#define MAX_TITLE 512

static struct { intptr_t hwnd; char title[MAX_TITLE]; int used; } windows[MAX_WINDOWS];

static int find_window(intptr_t hwnd, int create)
{
    int i, free_slot = -1;
    for (i = 0; i < MAX_WINDOWS; i++) {
        if (windows[i].used && windows[i].hwnd == hwnd)
            return i;
        if (!windows[i].used && free_slot < 0)
            free_slot = i;
    }
    if (!create)
        return -1;
    if (free_slot < 0)
        free_slot = (int)(hwnd % MAX_WINDOWS);
    windows[free_slot].used = 1;
    windows[free_slot].hwnd = hwnd;
    windows[free_slot].title[0] = '\0';
    return free_slot;
}

int SetWindowText(intptr_t hwnd, const char *text)
{
    int i = find_window(hwnd, 1);
    strncpy(windows[i].title, text ? text : "", MAX_TITLE - 1);
    windows[i].title[MAX_TITLE - 1] = '\0';
    return 1;
}

int GetWindowTextLength(intptr_t hwnd)
{
    int i = find_window(hwnd, 0);
    return i < 0 ? 0 : (int)strlen(windows[i].title);
}

int GetWindowText(intptr_t hwnd, char *buffer, int length)
{
    int i = find_window(hwnd, 0);
    if (length <= 0)
        return 0;
    buffer[0] = '\0';
    if (i < 0)
        return 0;
    strncpy(buffer, windows[i].title, (size_t)length - 1);
    buffer[length - 1] = '\0';
    return (int)strlen(buffer);
}

/* Windows virtual-key code to X keysym, for the keys the program polls. */
static KeySym keysym_of(int vkey)
{
    if (vkey >= 'A' && vkey <= 'Z')
        return XK_a + (vkey - 'A');
    if (vkey >= '0' && vkey <= '9')
        return XK_0 + (vkey - '0');
    switch (vkey) {
    case 0x10: case 0xA0: return XK_Shift_L;
    case 0xA1: return XK_Shift_R;
    case 0x11: case 0xA2: return XK_Control_L;
    case 0xA3: return XK_Control_R;
    case 0x12: case 0xA4: return XK_Alt_L;
    case 0xA5: return XK_Alt_R;
    default: return NoSymbol;
    }
}

static int is_down(Display *display, const char keys[32], KeySym sym)
{
    KeyCode code = XKeysymToKeycode(display, sym);
    return code != 0 && (keys[code / 8] & (1 << (code % 8)));
}

short GetAsyncKeyState(int vkey)
{
    static Display *display;
    char keys[32];
    KeySym sym = keysym_of(vkey);
    int down;
    if (sym == NoSymbol)
        return 0;
    if (!display && !(display = XOpenDisplay(NULL)))
        return 0;
    XQueryKeymap(display, keys);
    down = is_down(display, keys, sym);
    if (sym == XK_Shift_L && (vkey == 0x10))
        down = down || is_down(display, keys, XK_Shift_R);
    if (sym == XK_Control_L && (vkey == 0x11))
        down = down || is_down(display, keys, XK_Control_R);
    if (sym == XK_Alt_L && (vkey == 0x12))
        down = down || is_down(display, keys, XK_Alt_R);
    return down ? (short)0x8000 : 0;
}
