/* Plain stand-in for ole32.dll, for running the Elrevia.Vcl library on machines without Win32:
   OLE initialisation succeeds; there is no COM behind it. */
#include "win32.h"
EXPORT int32_t OleInitialize(void *reserved) { return 0; }
EXPORT void OleUninitialize(void) {}
