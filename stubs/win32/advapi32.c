/* Plain stand-in for advapi32.dll, for running the Elrevia.Vcl library on machines without
   Win32: there is no registry, so every key is missing (ERROR_FILE_NOT_FOUND). */
#include "win32.h"
EXPORT LONG RegOpenKeyEx(intptr_t key, const char *sub, DWORD opt, DWORD sam, intptr_t *out) { if (out) *out = 0; return 2; }
EXPORT LONG RegQueryValueEx(intptr_t key, const char *name, DWORD *res, DWORD *type, void *data, DWORD *size) { return 2; }
EXPORT LONG RegCloseKey(intptr_t key) { return 6; /* ERROR_INVALID_HANDLE: nothing was opened */ }
