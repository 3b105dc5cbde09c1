/*
 * Stand-in for the Windows DLL entry points the program calls and Mono lacks: WININET
 * InternetGetConnectedState (002_comtaldaza/src/Wizard/InternetManager.cs) and user32 GetDC, ReleaseDC
 * (Wizard/WindowManager.cs), SetForegroundWindow and SetActiveWindow (Wizard/Forms/FormDataCollection.cs).
 * Built as libdortebexwin.so by stubs/stubs.csproj; the program's config maps "User32.dll" and "WININET" to it
 * with <dllmap>. Plain: this machine has no internet; no window is brought forward; GetDC gives a device context
 * of a blank 1x1 surface (a libgdiplus graphics, the kind Mono's BitBlt, mapped to libgdiplus, copies from), so
 * a screen copy made with it comes out blank.
 */
#include <stddef.h>
#include <stdint.h>

typedef struct
{
	uint32_t GdiplusVersion;
	void *DebugEventCallback;
	int SuppressBackgroundThread;
	int SuppressExternalCodecs;
} GdiplusStartupInput;

int GdiplusStartup(uintptr_t *token, const GdiplusStartupInput *input, void *output);
int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, unsigned char *scan0, void **bitmap);
int GdipGetImageGraphicsContext(void *image, void **graphics);

#define PIXEL_FORMAT_32BPP_ARGB 0x26200A

static void *blank_dc = NULL;

/* No internet connection: no connection flags, FALSE. */
int InternetGetConnectedState(int *flags, int reserved)
{
	*flags = 0;
	return 0;
}

/* The one blank device context, made on first use and kept. */
void *GetDC(void *hWnd)
{
	if (blank_dc == NULL)
	{
		uintptr_t token;
		GdiplusStartupInput input = { 1, NULL, 0, 0 };
		void *bitmap;
		GdiplusStartup(&token, &input, NULL);
		if (GdipCreateBitmapFromScan0(1, 1, 0, PIXEL_FORMAT_32BPP_ARGB, NULL, &bitmap) == 0)
			GdipGetImageGraphicsContext(bitmap, &blank_dc);
	}
	return blank_dc;
}

/* The blank device context is kept for the next GetDC: 1 (released). */
int ReleaseDC(void *hWnd, void *hDC)
{
	return 1;
}

/* The window is not brought to the foreground: FALSE. */
int SetForegroundWindow(void *hWnd)
{
	return 0;
}

/* No window is activated: NULL (no previously active window). */
void *SetActiveWindow(void *hWnd)
{
	return NULL;
}
