/*
 * Stand-in for Windows' shell32.dll (built as libshell32.so), for the ShortCut plug-in's icons.
 *
 * ExtractIconExW and SHGetFileInfoW give the icon of an icon file (.ico) and no icon for any
 * other file: there is no shell, no file association and no icon inside executables here. The
 * HICON is a libgdiplus bitmap (GdipCreateBitmapFromFile, then GdipCreateHICONFromBitmap), the
 * kind Mono's Icon.FromHandle accepts; DestroyIcon in libuser32.so frees it.
 */
#include <dlfcn.h>
#include <stdint.h>
#include <string.h>
#include <strings.h>

typedef uint16_t WCHAR;
typedef struct {
    void *hIcon;
    int iIcon;
    uint32_t dwAttributes;
    WCHAR szDisplayName[260];
    WCHAR szTypeName[80];
} SHFILEINFOW;

#define SHGFI_ICON 0x100

/* The icon of an .ico file, or NULL. GDI+ takes the UTF-16 path as it comes. */
static void *icon_of(const WCHAR *path)
{
    char ext[5] = {0};
    size_t length = 0;
    void *gdiplus, *bitmap = NULL, *icon = NULL;
    int (*from_file)(const WCHAR *, void **);
    int (*to_icon)(void *, void **);
    int (*dispose)(void *);
    while (path && path[length])
        length++;
    if (length < 4)
        return NULL;
    for (int i = 0; i < 4; i++)
        ext[i] = (char)path[length - 4 + i];
    if (strcasecmp(ext, ".ico") != 0)
        return NULL;
    gdiplus = dlopen("libgdiplus.so.0", RTLD_NOW);
    if (!gdiplus)
        return NULL;
    from_file = (int (*)(const WCHAR *, void **))dlsym(gdiplus, "GdipCreateBitmapFromFile");
    to_icon = (int (*)(void *, void **))dlsym(gdiplus, "GdipCreateHICONFromBitmap");
    dispose = (int (*)(void *))dlsym(gdiplus, "GdipDisposeImage");
    if (from_file && to_icon && dispose && from_file(path, &bitmap) == 0) {
        if (to_icon(bitmap, &icon) != 0)
            icon = NULL;
        dispose(bitmap);
    }
    dlclose(gdiplus);
    return icon;
}

/* An .ico file holds one icon, at index 0. */
unsigned int ExtractIconExW(const WCHAR *file, int index, void **large, void **small, unsigned int count)
{
    void *icon;
    if (index != 0 || count == 0 || !(icon = icon_of(file)))
        return 0;
    if (large)
        *large = icon;
    else if (small)
        *small = icon;
    return 1;
}

uintptr_t SHGetFileInfoW(const WCHAR *path, uint32_t attributes, SHFILEINFOW *info, unsigned int size, unsigned int flags)
{
    (void)attributes; (void)size;
    if (!info)
        return 0;
    memset(info, 0, sizeof(*info));
    if (flags & SHGFI_ICON)
        info->hIcon = icon_of(path);
    return info->hIcon != NULL;
}
