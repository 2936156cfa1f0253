/*
 * Stand-in for the display adapter: the Windows calls GetDesktopWindow, GetWindowDC, ReleaseDC
 * (user32), GetDeviceCaps (gdi32) and EnumDisplaySettings (user32) that Main_Load makes, answered
 * from two environment variables, read at each call:
 *   DISPLAY_STUB_BPP    the desktop's bits per pixel (GetDeviceCaps index 12, BITSPIXEL)
 *   DISPLAY_STUB_MODES  the display modes, WIDTHxHEIGHTxBPP separated by spaces, returned one
 *                       per EnumDisplaySettings call, then FALSE past the last; as on Windows,
 *                       FALSE too when dmSize is not the size of the whole (ANSI) DEVMODE
 * Mono is routed to it by the config that stubs/env writes (MONO_CONFIG).
 */
#include <stdio.h>
#include <stdlib.h>

#define DEVMODE_SIZE 156

/* Laid out like Main.DEVMODE up to the fields filled here. */
typedef struct {
    char dmDeviceName[32];
    short dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
    int dmFields, dmPositionX, dmPositionY, dmDisplayOrientation, dmDisplayFixedOutput;
    short dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
    char dmFormName[32];
    short dmLogPixels;
    int dmBitsPerPel, dmPelsWidth, dmPelsHeight;
} DEVMODE;

void *GetDesktopWindow(void)
{
    return (void *)1;
}

void *GetWindowDC(void *window)
{
    return window;
}

int ReleaseDC(void *window, void *dc)
{
    return 1;
}

int GetDeviceCaps(void *dc, int index)
{
    const char *bpp = getenv("DISPLAY_STUB_BPP");
    return index == 12 && bpp != NULL ? atoi(bpp) : 0;
}

int EnumDisplaySettings(const char *device, int mode, DEVMODE *devMode)
{
    const char *modes = getenv("DISPLAY_STUB_MODES");
    int width, height, bpp, length;

    if (modes == NULL || mode < 0 || devMode->dmSize != DEVMODE_SIZE)
        return 0;
    for (;;) {
        if (sscanf(modes, " %dx%dx%d%n", &width, &height, &bpp, &length) != 3)
            return 0;
        if (mode-- == 0)
            break;
        modes += length;
    }
    devMode->dmPelsWidth = width;
    devMode->dmPelsHeight = height;
    devMode->dmBitsPerPel = bpp;
    return 1;
}
