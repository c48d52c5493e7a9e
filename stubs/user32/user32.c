/* Stand-in for the Windows calls that CustomCursor makes (user32's CreateCursor and DestroyCursor,
   kernel32's GetModuleHandle), which Mono doesn't have. It is built with gcc by MapEditor.csproj
   and mapped by the program's App.config (dllmap). CreateCursor turns the AND and XOR planes into a
   real X cursor through libX11, on a display connection of its own, so Mono can show it; where no
   X display can be opened it returns 0, which Mono shows as the default cursor. */
#include <dlfcn.h>
#include <stdlib.h>

typedef unsigned long XID;
typedef struct { unsigned long pixel; unsigned short red, green, blue; char flags, pad; } XColor;

static void *display;
static XID (*rootWindow)(void *);
static XID (*createBitmap)(void *, XID, const char *, unsigned, unsigned);
static XID (*createPixmapCursor)(void *, XID, XID, XColor *, XColor *, unsigned, unsigned);
static int (*freePixmap)(void *, XID);
static int (*freeCursor)(void *, XID);
static int (*flush)(void *);

static int openDisplay(void)
{
    void *x11, *(*openX)(const char *);
    if (display)
        return 1;
    if (!(x11 = dlopen("libX11.so.6", RTLD_NOW)))
        return 0;
    openX = (void *(*)(const char *))dlsym(x11, "XOpenDisplay");
    rootWindow = (XID (*)(void *))dlsym(x11, "XDefaultRootWindow");
    createBitmap = (XID (*)(void *, XID, const char *, unsigned, unsigned))dlsym(x11, "XCreateBitmapFromData");
    createPixmapCursor = (XID (*)(void *, XID, XID, XColor *, XColor *, unsigned, unsigned))dlsym(x11, "XCreatePixmapCursor");
    freePixmap = (int (*)(void *, XID))dlsym(x11, "XFreePixmap");
    freeCursor = (int (*)(void *, XID))dlsym(x11, "XFreeCursor");
    flush = (int (*)(void *))dlsym(x11, "XFlush");
    display = openX ? openX(NULL) : NULL;
    return display != NULL;
}

/* Windows planes put the leftmost pixel in a byte's high bit, X bitmaps in its low bit. */
static unsigned char reverseBits(unsigned char b)
{
    b = (unsigned char)((b & 0xF0) >> 4 | (b & 0x0F) << 4);
    b = (unsigned char)((b & 0xCC) >> 2 | (b & 0x33) << 2);
    return (unsigned char)((b & 0xAA) >> 1 | (b & 0x55) << 1);
}

void *GetModuleHandle(void *moduleName)
{
    return dlopen(NULL, RTLD_LAZY);
}

/* Rows are width / 8 bytes (width is a multiple of 16). A pixel shows where AND is 0 or XOR is 1;
   it is white where XOR is 1 (X cursors can't invert the screen) and black elsewhere. */
void *CreateCursor(void *instance, int xHotSpot, int yHotSpot, int width, int height,
                   const unsigned char *andPlane, const unsigned char *xorPlane)
{
    int i, size = width / 8 * height;
    char *source, *mask;
    XColor white = { 0, 0xFFFF, 0xFFFF, 0xFFFF, 7, 0 }, black = { 0, 0, 0, 0, 7, 0 };
    XID sourcePixmap, maskPixmap, cursor;

    if (width <= 0 || height <= 0 || !openDisplay())
        return NULL;
    source = malloc(size);
    mask = malloc(size);
    for (i = 0; i < size; i++)
    {
        source[i] = (char)reverseBits(xorPlane[i]);
        mask[i] = (char)reverseBits((unsigned char)(~andPlane[i] | xorPlane[i]));
    }
    sourcePixmap = createBitmap(display, rootWindow(display), source, (unsigned)width, (unsigned)height);
    maskPixmap = createBitmap(display, rootWindow(display), mask, (unsigned)width, (unsigned)height);
    cursor = createPixmapCursor(display, sourcePixmap, maskPixmap, &white, &black, (unsigned)xHotSpot, (unsigned)yHotSpot);
    freePixmap(display, sourcePixmap);
    freePixmap(display, maskPixmap);
    flush(display);
    free(source);
    free(mask);
    return (void *)cursor;
}

int DestroyCursor(void *cursor)
{
    if (!display || !cursor)
        return 0;
    freeCursor(display, (XID)cursor);
    flush(display);
    return 1;
}
