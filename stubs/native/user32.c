/* Stands in for the Windows user32 window functions called by MIVENOR.Windows.WindowsAPI and by
 * NavCreator's ListViewHelper and NavigatorBuilder. Under Mono's own Windows Forms there is no
 * Windows window manager behind a handle: every call leaves the window as it is and answers 0
 * (false), so a hit test finds nothing and its LVHITTESTINFO comes back untouched. */
#include <stdint.h>

intptr_t SendMessage(void *hWnd, uint32_t msg, intptr_t wParam, intptr_t lParam) { return 0; }

intptr_t SetWindowPos(void *hWnd, intptr_t hWndInsertAfter, int x, int y, int cx, int cy, uint32_t flags) { return 0; }

int ShowWindow(void *hWnd, int nCmdShow) { return 0; }

int SetForegroundWindow(void *hWnd) { return 0; }

int GetSystemMetrics(int nIndex) { return 0; }
