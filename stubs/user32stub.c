/* Stand-in for the Windows user32.dll functions the program imports, for running under Mono on Linux.
   Windows itself is not rebuilt: each function answers as a quiet success (or 96 dpi), which lets
   the program's code run. src/App.config maps "user32.dll" to this library with <dllmap>. */
#include <stdint.h>

int AddClipboardFormatListener(void *hwnd) { return 1; }
int RemoveClipboardFormatListener(void *hwnd) { return 1; }
unsigned int GetDpiForSystem(void) { return 96; }
intptr_t SendMessage(void *hwnd, int msg, int wparam, int lparam) { return 0; }
int ReleaseCapture(void) { return 1; }
int GetWindowLong(void *hwnd, int index) { return 0; }
int SetWindowLong(void *hwnd, int index, int value) { return 0; }
int SetWindowPos(void *hwnd, void *after, int x, int y, int cx, int cy, unsigned int flags) { return 1; }
