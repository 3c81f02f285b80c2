/*
 * Stand-in for Windows' user32.dll on an X display (built as libuser32.so).
 *
 * ZWheel and its plug-ins call user32 through P/Invoke; under Mono on X11 a Control's Handle is
 * its X window id, so here a window handle is an X window id. Only the entry points the project
 * imports are exported, with the Windows signatures:
 *  - low-level hooks: a thread records the X server's device events (XRecord, all clients) and
 *    calls the hook procedures; an X event cannot be swallowed, so their result is ignored;
 *  - queries are answered from the X window tree;
 *  - commands write one line (name and arguments in hexadecimal) to $USER32_LOG, or to standard
 *    error when it is unset, and do the plain X equivalent where there is one.
 * It is not Windows: there are no Windows messages, no scroll bars and no window styles but
 * WS_EX_TOPMOST (from _NET_WM_STATE_ABOVE).
 */
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <X11/Xatom.h>
#include <X11/XKBlib.h>
#include <X11/keysym.h>
#include <X11/Xproto.h>
#include <X11/extensions/record.h>
#include <dlfcn.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef intptr_t HWND;
typedef intptr_t LRESULT;
typedef uint16_t WCHAR;
typedef int (*HOOKPROC)(int code, intptr_t wParam, intptr_t lParam);
typedef int (*WNDENUMPROC)(HWND hwnd, intptr_t lParam);

typedef struct { int32_t x, y; } POINT;
typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct { POINT pt; uint32_t mouseData, flags, time; uintptr_t dwExtraInfo; } MSLLHOOKSTRUCT;
typedef struct { uint32_t vkCode, scanCode, flags, time; uintptr_t dwExtraInfo; } KBDLLHOOKSTRUCT;

#define WH_KEYBOARD_LL 13
#define WH_MOUSE_LL    14

/* ------------------------------------------------------------------ display and log */

static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;
static Display *g_display;

/* The queries' own connection; callers hold g_lock. */
static Display *display(void)
{
    if (!g_display)
        g_display = XOpenDisplay(NULL);
    return g_display;
}

static void log_line(const char *name, int count, ...)
{
    __builtin_va_list args;
    const char *path = getenv("USER32_LOG");
    FILE *out = path ? fopen(path, "a") : stderr;
    if (!out)
        return;
    fputs(name, out);
    __builtin_va_start(args, count);
    for (int i = 0; i < count; i++)
        fprintf(out, " 0x%llx", (unsigned long long)__builtin_va_arg(args, uint64_t));
    __builtin_va_end(args);
    fputc('\n', out);
    if (out != stderr)
        fclose(out);
    else
        fflush(out);
}

static Window parent_of(Display *dpy, Window w, Window *root)
{
    Window parent = 0, *children = NULL;
    unsigned int count = 0;
    if (!XQueryTree(dpy, w, root, &parent, &children, &count))
        return 0;
    if (children)
        XFree(children);
    return parent;
}

static Atom atom(const char *name)
{
    return XInternAtom(display(), name, False);
}

/* ------------------------------------------------------------------ hooks */

static HOOKPROC g_mouse_proc, g_key_proc;
static pthread_t g_thread;
static int g_running;
static Display *g_record_ctrl, *g_record_data;
static XRecordContext g_context;
static int g_xbutton[2];
static pthread_cond_t g_enabled_cond = PTHREAD_COND_INITIALIZER;
static int g_enabled;

/* The context is enabled (or its thread has ended): stop_record may disable it from now on. */
static void set_enabled(void)
{
    pthread_mutex_lock(&g_lock);
    g_enabled = 1;
    pthread_cond_signal(&g_enabled_cond);
    pthread_mutex_unlock(&g_lock);
}

static uint32_t vk_from_keysym(KeySym sym)
{
    if (sym >= XK_a && sym <= XK_z) return 'A' + (uint32_t)(sym - XK_a);
    if (sym >= XK_A && sym <= XK_Z) return 'A' + (uint32_t)(sym - XK_A);
    if (sym >= XK_0 && sym <= XK_9) return '0' + (uint32_t)(sym - XK_0);
    if (sym >= XK_F1 && sym <= XK_F24) return 0x70 + (uint32_t)(sym - XK_F1);
    switch (sym) {
    case XK_BackSpace: return 0x08;
    case XK_Tab:       return 0x09;
    case XK_Return:    return 0x0D;
    case XK_Pause:     return 0x13;
    case XK_Escape:    return 0x1B;
    case XK_space:     return 0x20;
    case XK_Prior:     return 0x21;
    case XK_Next:      return 0x22;
    case XK_End:       return 0x23;
    case XK_Home:      return 0x24;
    case XK_Left:      return 0x25;
    case XK_Up:        return 0x26;
    case XK_Right:     return 0x27;
    case XK_Down:      return 0x28;
    case XK_Insert:    return 0x2D;
    case XK_Delete:    return 0x2E;
    case XK_Shift_L:   return 0xA0;
    case XK_Shift_R:   return 0xA1;
    case XK_Control_L: return 0xA2;
    case XK_Control_R: return 0xA3;
    case XK_Alt_L:     return 0xA4;
    case XK_Alt_R:     return 0xA5;
    case XK_Super_L:   return 0x5B;
    case XK_Super_R:   return 0x5C;
    }
    return 0;
}

static void record_event(XPointer closure, XRecordInterceptData *data)
{
    (void)closure;
    if (data->category == XRecordStartOfData)
        set_enabled();
    if (data->category == XRecordFromServer && data->data) {
        xEvent *ev = (xEvent *)data->data;
        int type = ev->u.u.type & 0x7F;
        int detail = ev->u.u.detail;
        int down = (type == KeyPress || type == ButtonPress);

        if ((type == KeyPress || type == KeyRelease) && g_key_proc) {
            KBDLLHOOKSTRUCT key = {0};
            KeySym sym;
            int alt;
            pthread_mutex_lock(&g_lock);
            sym = XkbKeycodeToKeysym(display(), (KeyCode)detail, 0, 0);
            pthread_mutex_unlock(&g_lock);
            alt = (ev->u.keyButtonPointer.state & Mod1Mask) || sym == XK_Alt_L || sym == XK_Alt_R;
            key.vkCode = vk_from_keysym(sym);
            key.scanCode = (uint32_t)detail;
            key.time = ev->u.keyButtonPointer.time;
            g_key_proc(0, alt ? (down ? 0x0104 : 0x0105) : (down ? 0x0100 : 0x0101), (intptr_t)&key);
        } else if ((type == ButtonPress || type == ButtonRelease || type == MotionNotify) && g_mouse_proc) {
            MSLLHOOKSTRUCT mouse = {0};
            intptr_t msg = 0;
            mouse.pt.x = ev->u.keyButtonPointer.rootX;
            mouse.pt.y = ev->u.keyButtonPointer.rootY;
            mouse.time = ev->u.keyButtonPointer.time;
            if (type == MotionNotify) {
                msg = 0x0200;
            } else {
                switch (detail) {
                case 1: msg = down ? 0x0201 : 0x0202; break;
                case 2: msg = down ? 0x0207 : 0x0208; break;
                case 3: msg = down ? 0x0204 : 0x0205; break;
                case 4: case 5: case 6: case 7:
                    /* a wheel notch is one press and release: only the press counts */
                    if (down) {
                        msg = (detail <= 5) ? 0x020A : 0x020E;
                        mouse.mouseData = (uint32_t)(uint16_t)(int16_t)((detail == 4 || detail == 7) ? 120 : -120) << 16;
                    }
                    break;
                case 8: case 9:
                    g_xbutton[detail - 8] = down;
                    msg = down ? 0x020B : 0x020C;
                    mouse.mouseData = (uint32_t)(detail - 7) << 16;
                    break;
                }
            }
            if (msg)
                g_mouse_proc(0, msg, (intptr_t)&mouse);
        }
    }
    XRecordFreeData(data);
}

static void *record_thread(void *arg)
{
    (void)arg;
    XRecordEnableContext(g_record_data, g_context, record_event, NULL);
    set_enabled();
    return NULL;
}

static int start_record(void)
{
    XRecordRange *range;
    XRecordClientSpec clients = XRecordAllClients;
    if (g_running)
        return 1;
    g_record_ctrl = XOpenDisplay(NULL);
    g_record_data = XOpenDisplay(NULL);
    if (!g_record_ctrl || !g_record_data)
        return 0;
    range = XRecordAllocRange();
    range->device_events.first = KeyPress;
    range->device_events.last = MotionNotify;
    g_context = XRecordCreateContext(g_record_ctrl, 0, &clients, 1, &range, 1);
    XFree(range);
    XSync(g_record_ctrl, False);
    if (!g_context)
        return 0;
    g_running = 1;
    pthread_create(&g_thread, NULL, record_thread, NULL);
    /* a disable that reaches the server before the enable is lost, and the thread never ends */
    pthread_mutex_lock(&g_lock);
    while (!g_enabled)
        pthread_cond_wait(&g_enabled_cond, &g_lock);
    pthread_mutex_unlock(&g_lock);
    return 1;
}

static void stop_record(void)
{
    if (!g_running)
        return;
    XRecordDisableContext(g_record_ctrl, g_context);
    XSync(g_record_ctrl, False);
    pthread_join(g_thread, NULL);
    XRecordFreeContext(g_record_ctrl, g_context);
    XCloseDisplay(g_record_data);
    XCloseDisplay(g_record_ctrl);
    g_running = 0;
    g_enabled = 0;
}

intptr_t SetWindowsHookExW(int idHook, HOOKPROC proc, void *hMod, uint32_t threadId)
{
    (void)hMod; (void)threadId;
    if (idHook == WH_MOUSE_LL)
        g_mouse_proc = proc;
    else if (idHook == WH_KEYBOARD_LL)
        g_key_proc = proc;
    else
        return 0;
    return start_record() ? idHook : 0;
}

int UnhookWindowsHookEx(intptr_t hook)
{
    if (hook == WH_MOUSE_LL)
        g_mouse_proc = NULL;
    else if (hook == WH_KEYBOARD_LL)
        g_key_proc = NULL;
    else
        return 0;
    if (!g_mouse_proc && !g_key_proc)
        stop_record();
    return 1;
}

LRESULT CallNextHookEx(intptr_t hook, int code, intptr_t wParam, intptr_t lParam)
{
    (void)hook; (void)code; (void)wParam; (void)lParam;
    return 0;
}

/* ------------------------------------------------------------------ queries */

HWND WindowFromPoint(POINT pt)
{
    Window root, w, child = 0;
    int x, y;
    pthread_mutex_lock(&g_lock);
    root = DefaultRootWindow(display());
    w = root;
    /* descend through the mapped child that holds the point until none is left */
    while (XTranslateCoordinates(display(), root, w, pt.x, pt.y, &x, &y, &child) && child)
        w = child;
    pthread_mutex_unlock(&g_lock);
    return (w == root) ? 0 : (HWND)w;
}

/* The root's child that holds w (0 for the root or no window); callers hold g_lock. */
static Window top_level(Window w)
{
    Window root = 0, parent;
    while ((parent = parent_of(display(), w, &root)) && parent != root)
        w = parent;
    return parent ? w : 0;
}

HWND GetAncestor(HWND hwnd, unsigned int flags)
{
    Window top;
    (void)flags;
    if (!hwnd)
        return 0;
    pthread_mutex_lock(&g_lock);
    top = top_level((Window)hwnd);
    pthread_mutex_unlock(&g_lock);
    return (HWND)top;
}

HWND GetParent(HWND hwnd)
{
    Window root = 0, parent;
    if (!hwnd)
        return 0;
    pthread_mutex_lock(&g_lock);
    parent = parent_of(display(), (Window)hwnd, &root);
    pthread_mutex_unlock(&g_lock);
    return (parent == root) ? 0 : (HWND)parent;
}

int IsChild(HWND parent, HWND hwnd)
{
    Window root = 0, w = (Window)hwnd;
    int found = 0;
    if (!parent || !hwnd)
        return 0;
    pthread_mutex_lock(&g_lock);
    while ((w = parent_of(display(), w, &root)) && w != root) {
        if (w == (Window)parent) {
            found = 1;
            break;
        }
    }
    pthread_mutex_unlock(&g_lock);
    return found;
}

int GetClassNameW(HWND hwnd, WCHAR *name, int max)
{
    Window root = 0, w = (Window)hwnd;
    XClassHint hint;
    int length = 0;
    if (!hwnd || max <= 0)
        return 0;
    pthread_mutex_lock(&g_lock);
    /* the window's own WM_CLASS, else that of its nearest ancestor that has one */
    while (w && w != root) {
        if (XGetClassHint(display(), w, &hint)) {
            for (const char *c = hint.res_class; c && *c && length < max - 1; c++)
                name[length++] = (unsigned char)*c;
            XFree(hint.res_name);
            XFree(hint.res_class);
            break;
        }
        w = parent_of(display(), w, &root);
    }
    pthread_mutex_unlock(&g_lock);
    name[length] = 0;
    return length;
}

uint32_t GetWindowThreadProcessId(HWND hwnd, uint32_t *pid)
{
    Window root = 0, w = (Window)hwnd;
    uint32_t found = 0;
    pthread_mutex_lock(&g_lock);
    while (w && w != root && !found) {
        Atom type;
        int format;
        unsigned long count, left;
        unsigned char *data = NULL;
        if (XGetWindowProperty(display(), w, atom("_NET_WM_PID"), 0, 1, False, XA_CARDINAL,
                               &type, &format, &count, &left, &data) == Success && data) {
            if (count)
                found = (uint32_t)*(unsigned long *)data;
            XFree(data);
        }
        if (!found)
            w = parent_of(display(), w, &root);
    }
    pthread_mutex_unlock(&g_lock);
    if (pid)
        *pid = found;
    return found;
}

static int enum_children(Window w, WNDENUMPROC proc, intptr_t lParam)
{
    Window root, parent, *children = NULL;
    unsigned int count = 0;
    int go = 1;
    pthread_mutex_lock(&g_lock);
    XQueryTree(display(), w, &root, &parent, &children, &count);
    pthread_mutex_unlock(&g_lock);
    for (unsigned int i = 0; i < count && go; i++)
        go = proc((HWND)children[i], lParam) && enum_children(children[i], proc, lParam);
    if (children)
        XFree(children);
    return go;
}

int EnumChildWindows(HWND parent, WNDENUMPROC proc, intptr_t lParam)
{
    Window w = (Window)parent;
    if (!w) {
        pthread_mutex_lock(&g_lock);
        w = DefaultRootWindow(display());
        pthread_mutex_unlock(&g_lock);
    }
    enum_children(w, proc, lParam);
    return 1;
}

int GetWindowRect(HWND hwnd, RECT *rect)
{
    XWindowAttributes attrs;
    Window child;
    int x = 0, y = 0, ok;
    pthread_mutex_lock(&g_lock);
    ok = hwnd && XGetWindowAttributes(display(), (Window)hwnd, &attrs) &&
         XTranslateCoordinates(display(), (Window)hwnd, attrs.root, 0, 0, &x, &y, &child);
    pthread_mutex_unlock(&g_lock);
    if (!ok)
        return 0;
    rect->left = x;
    rect->top = y;
    rect->right = x + attrs.width;
    rect->bottom = y + attrs.height;
    return 1;
}

int GetCursorPos(POINT *pt)
{
    Window root, child;
    int x = 0, y = 0, wx, wy, ok;
    unsigned int mask;
    pthread_mutex_lock(&g_lock);
    ok = XQueryPointer(display(), DefaultRootWindow(display()), &root, &child, &x, &y, &wx, &wy, &mask);
    pthread_mutex_unlock(&g_lock);
    pt->x = x;
    pt->y = y;
    return ok;
}

short GetAsyncKeyState(int vk)
{
    Window root, child;
    int x, y, wx, wy, down = 0;
    unsigned int mask = 0;
    char keys[32];
    pthread_mutex_lock(&g_lock);
    XQueryPointer(display(), DefaultRootWindow(display()), &root, &child, &x, &y, &wx, &wy, &mask);
    switch (vk) {
    case 0x01: down = mask & Button1Mask; break;
    case 0x02: down = mask & Button3Mask; break;
    case 0x04: down = mask & Button2Mask; break;
    case 0x05: down = g_xbutton[0]; break;
    case 0x06: down = g_xbutton[1]; break;
    case 0x10: down = mask & ShiftMask; break;
    case 0x11: down = mask & ControlMask; break;
    case 0x12: down = mask & Mod1Mask; break;
    default: {
        /* other keys from the keyboard map: the first keysym whose virtual key is vk */
        KeyCode code = 0;
        for (KeySym sym = 0x20; sym <= 0xffff && !code; sym++)
            if (vk_from_keysym(sym) == (uint32_t)vk)
                code = XKeysymToKeycode(display(), sym);
        if (code) {
            XQueryKeymap(display(), keys);
            down = keys[code / 8] & (1 << (code % 8));
        }
    }
    }
    pthread_mutex_unlock(&g_lock);
    return down ? (short)0x8000 : 0;
}

static int has_state(Window w, Atom state)
{
    Atom type, *atoms = NULL;
    int format, found = 0;
    unsigned long count = 0, left;
    if (XGetWindowProperty(display(), w, atom("_NET_WM_STATE"), 0, 64, False, XA_ATOM,
                           &type, &format, &count, &left, (unsigned char **)&atoms) == Success && atoms) {
        for (unsigned long i = 0; i < count; i++)
            found |= (atoms[i] == state);
        XFree(atoms);
    }
    return found;
}

int IsIconic(HWND hwnd)
{
    int iconic;
    pthread_mutex_lock(&g_lock);
    iconic = hwnd && has_state((Window)hwnd, atom("_NET_WM_STATE_HIDDEN"));
    pthread_mutex_unlock(&g_lock);
    return iconic;
}

int GetWindowLongW(HWND hwnd, int index)
{
    int value = 0;
    if (index != -20 || !hwnd)   /* only GWL_EXSTYLE's WS_EX_TOPMOST */
        return 0;
    pthread_mutex_lock(&g_lock);
    if (has_state((Window)hwnd, atom("_NET_WM_STATE_ABOVE")))
        value = 0x00000008;
    pthread_mutex_unlock(&g_lock);
    return value;
}

int GetScrollInfo(HWND hwnd, int bar, void *info)
{
    (void)hwnd; (void)bar; (void)info;
    return 0;   /* X windows have no Windows scroll bars */
}

/* ------------------------------------------------------------------ commands */

static void set_above(Window w, int above)
{
    Atom state = atom("_NET_WM_STATE_ABOVE"), type, *atoms = NULL, kept[64];
    int format, n = 0;
    unsigned long count = 0, left;
    if (XGetWindowProperty(display(), w, atom("_NET_WM_STATE"), 0, 63, False, XA_ATOM,
                           &type, &format, &count, &left, (unsigned char **)&atoms) == Success && atoms) {
        for (unsigned long i = 0; i < count; i++)
            if (atoms[i] != state)
                kept[n++] = atoms[i];
        XFree(atoms);
    }
    if (above)
        kept[n++] = state;
    XChangeProperty(display(), w, atom("_NET_WM_STATE"), XA_ATOM, 32, PropModeReplace, (unsigned char *)kept, n);
}

/* Windows brings the whole window to the top, with the windows it owns above it: here the top-level
 * X window that holds w is raised (under Mono a form's handle is a child of it), then those whose
 * WM_TRANSIENT_FOR names it, as Mono marks an owned form's. Callers hold g_lock. */
static void raise_window(Window w)
{
    Window top = top_level(w), root, parent, owner, *children = NULL;
    unsigned int count = 0;
    if (!top)
        return;
    XRaiseWindow(display(), top);
    if (!XQueryTree(display(), DefaultRootWindow(display()), &root, &parent, &children, &count))
        return;
    for (unsigned int i = 0; i < count; i++)
        if (children[i] != top && XGetTransientForHint(display(), children[i], &owner) && owner == top)
            raise_window(children[i]);
    if (children)
        XFree(children);
}

int PostMessageW(HWND hwnd, unsigned int msg, uintptr_t wParam, intptr_t lParam)
{
    log_line("PostMessageW", 4, (uint64_t)hwnd, (uint64_t)msg, (uint64_t)wParam, (uint64_t)lParam);
    return 1;
}

LRESULT SendMessageW(HWND hwnd, unsigned int msg, uintptr_t wParam, intptr_t lParam)
{
    log_line("SendMessageW", 4, (uint64_t)hwnd, (uint64_t)msg, (uint64_t)wParam, (uint64_t)lParam);
    return 0;
}

static int show(const char *name, HWND hwnd, int cmd)
{
    log_line(name, 2, (uint64_t)hwnd, (uint64_t)cmd);
    if (!hwnd || cmd == 0)      /* SW_HIDE is left to the program */
        return 0;
    pthread_mutex_lock(&g_lock);
    raise_window((Window)hwnd);
    XFlush(display());
    pthread_mutex_unlock(&g_lock);
    return 1;
}

int ShowWindow(HWND hwnd, int cmd)
{
    return show("ShowWindow", hwnd, cmd);
}

int ShowWindowAsync(HWND hwnd, int cmd)
{
    return show("ShowWindowAsync", hwnd, cmd);
}

int SetWindowPos(HWND hwnd, HWND after, int x, int y, int cx, int cy, unsigned int flags)
{
    log_line("SetWindowPos", 7, (uint64_t)hwnd, (uint64_t)after, (uint64_t)x, (uint64_t)y,
             (uint64_t)cx, (uint64_t)cy, (uint64_t)flags);
    if (!hwnd)
        return 0;
    pthread_mutex_lock(&g_lock);
    if (after == -1 || after == -2)     /* HWND_TOPMOST, HWND_NOTOPMOST */
        set_above((Window)hwnd, after == -1);
    if (after == -1 || after == 0)      /* HWND_TOPMOST, HWND_TOP */
        raise_window((Window)hwnd);
    XFlush(display());
    pthread_mutex_unlock(&g_lock);
    return 1;
}

int SetForegroundWindow(HWND hwnd)
{
    log_line("SetForegroundWindow", 1, (uint64_t)hwnd);
    if (!hwnd)
        return 0;
    pthread_mutex_lock(&g_lock);
    raise_window((Window)hwnd);
    XSetInputFocus(display(), (Window)hwnd, RevertToParent, CurrentTime);
    XFlush(display());
    pthread_mutex_unlock(&g_lock);
    return 1;
}

/* ------------------------------------------------------------------ icons */

/* An HICON here is a libgdiplus bitmap (see shell32.c); Mono has loaded libgdiplus already. */
int DestroyIcon(void *icon)
{
    void *gdiplus = dlopen("libgdiplus.so.0", RTLD_NOW);
    int (*dispose)(void *) = gdiplus ? (int (*)(void *))dlsym(gdiplus, "GdipDisposeImage") : NULL;
    int ok = icon && dispose && dispose(icon) == 0;
    log_line("DestroyIcon", 1, (uint64_t)(uintptr_t)icon);
    if (gdiplus)
        dlclose(gdiplus);
    return ok;
}
