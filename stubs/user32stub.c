/* Stand-in for the Windows user32.dll functions the program calls, for running under Mono on Linux.
   Windows itself is not rebuilt: each function answers as a quiet success (or 96 dpi), which lets
   the program's code run. src/App.config maps "user32.dll" to this library with <dllmap>. */

int AddClipboardFormatListener(void *hwnd) { return 1; }
int RemoveClipboardFormatListener(void *hwnd) { return 1; }
unsigned int GetDpiForSystem(void) { return 96; }
