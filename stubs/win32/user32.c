/*
 * Stand-in for user32.dll on systems without Windows, built with gcc into libuser32.so.
 * It answers as a desktop with no other windows would: no window is found, moved or
 * reparented.
 */
#include <stdint.h>
#include <string.h>

typedef int (*EnumThreadWndProc)(intptr_t hWnd, intptr_t lp);

int SetForegroundWindow(intptr_t hWnd) { return 0; }

intptr_t SetParent(intptr_t hWndChild, intptr_t hWndNewParent) { return 0; }

int MoveWindow(intptr_t hWnd, int x, int y, int width, int height, int repaint) { return 0; }

intptr_t SendMessage(intptr_t hWnd, int msg, intptr_t wParam, intptr_t lParam) { return 0; }
intptr_t SendMessageA(intptr_t hWnd, int msg, intptr_t wParam, intptr_t lParam) { return 0; }
intptr_t SendMessageW(intptr_t hWnd, int msg, intptr_t wParam, intptr_t lParam) { return 0; }

/* The thread has no windows, so the callback is never called and enumeration completes. */
int EnumThreadWindows(int threadId, EnumThreadWndProc callback, intptr_t lp) { return 1; }

int GetClassName(intptr_t hWnd, char *buffer, int length)
{
    if (length > 0)
        buffer[0] = 0;
    return 0;
}
int GetClassNameA(intptr_t hWnd, char *buffer, int length) { return GetClassName(hWnd, buffer, length); }
int GetClassNameW(intptr_t hWnd, uint16_t *buffer, int length)
{
    if (length > 0)
        buffer[0] = 0;
    return 0;
}

typedef struct { int left, top, right, bottom; } RECT;

int GetWindowRect(intptr_t hWnd, RECT *rect)
{
    memset(rect, 0, sizeof(RECT));
    return 0;
}
