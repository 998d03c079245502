/*
 * Stand-in for the Windows user32.dll entry points that CallaRex declares (through RaltaLia.Win32
 * and 011's LVDrawingDocument). Built as libuser32.so for Mono on Linux. Mono's Windows Forms
 * manage their own windows, so each call here does nothing and reports success.
 */
#include <stdint.h>

int FindWindow(const char *className, const char *windowName)
{
	(void)className;
	(void)windowName;
	return 0;
}

int ShowWindow(uint32_t hWnd, int cmdShow)
{
	(void)hWnd;
	(void)cmdShow;
	return 1;
}

int SetForegroundWindow(uint32_t hWnd)
{
	(void)hWnd;
	return 1;
}

intptr_t SetWindowLong(intptr_t hWnd, int index, intptr_t newLong)
{
	(void)hWnd;
	(void)index;
	(void)newLong;
	return 0;
}

int SetWindowPos(uint32_t hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, uint32_t flags)
{
	(void)hWnd;
	(void)hWndInsertAfter;
	(void)x;
	(void)y;
	(void)cx;
	(void)cy;
	(void)flags;
	return 1;
}

/* Both return the window that had the activation or focus before: none known here. */
int SetActiveWindow(int hWnd)
{
	(void)hWnd;
	return 0;
}

int SetFocus(int hWnd)
{
	(void)hWnd;
	return 0;
}

/* One export serves both declarations (handle as uint or IntPtr, wParam as int or bool). */
intptr_t SendMessage(intptr_t hWnd, int msg, intptr_t wParam, intptr_t lParam)
{
	(void)hWnd;
	(void)msg;
	(void)wParam;
	(void)lParam;
	return 0;
}
