/* Plain stand-in for shell32.dll, for running the Elrevia.Vcl library on machines without
   Win32: there is no notification area, so tray icons are accepted and shown nowhere. */
#include "win32.h"
EXPORT BOOL Shell_NotifyIcon(DWORD msg, const void *data) { return TRUE; }
