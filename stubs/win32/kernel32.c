/* Plain stand-in for kernel32.dll, for running the Elrevia.Vcl library on machines without
   Win32: thread and process ids, tick count, modules (the stand-in libraries beside this one),
   events and threads as waitable handles, MulDiv, startup information. */
#define _GNU_SOURCE
#include "win32.h"
#include <dlfcn.h>
#include <stdio.h>
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <ctype.h>
#include <time.h>
#include <unistd.h>
#include <sys/syscall.h>

EXPORT DWORD GetCurrentThreadId(void) { return (DWORD)syscall(SYS_gettid); }
EXPORT DWORD GetCurrentProcessId(void) { return (DWORD)getpid(); }

EXPORT DWORD GetTickCount(void)
{
  struct timespec t;
  clock_gettime(CLOCK_MONOTONIC, &t);
  return (DWORD)(t.tv_sec * 1000 + t.tv_nsec / 1000000);
}

/* Windows 5.1, build 2600: major version in the low byte, minor in the next */
EXPORT DWORD GetVersion(void) { return 0x0A280105; }

/* rounds half away from zero; -1 when the divisor is zero */
EXPORT int MulDiv(int a, int b, int c)
{
  if (c == 0) return -1;
  int64_t p = (int64_t)a * b, q = (llabs(p) + llabs((int64_t)c) / 2) / llabs((int64_t)c);
  return (int)(((p < 0) != (c < 0)) ? -q : q);
}

static UINT error_mode;
EXPORT UINT SetErrorMode(UINT mode) { UINT old = error_mode; error_mode = mode; return old; }

/* the program was started without show-window information */
typedef struct {
  DWORD cb; char *lpReserved, *lpDesktop, *lpTitle;
  DWORD dwX, dwY, dwXSize, dwYSize, dwXCountChars, dwYCountChars, dwFillAttribute, dwFlags;
  uint16_t wShowWindow, cbReserved2; void *lpReserved2; HANDLE hStdInput, hStdOutput, hStdError;
} STARTUPINFO;
EXPORT void GetStartupInfo(STARTUPINFO *si) { memset(si, 0, sizeof *si); si->cb = sizeof *si; }

/* "user32.dll" names libuser32.so, looked for beside this library */
static void lib_path(const char *name, char *out, size_t n)
{
  Dl_info info; char base[256]; size_t i = 0;
  const char *s = strrchr(name, '/') ? strrchr(name, '/') + 1 : name;
  for (; s[i] && s[i] != '.' && i < sizeof base - 1; i++) base[i] = (char)tolower((unsigned char)s[i]);
  base[i] = 0;
  const char *dir = ".", *slash = NULL;
  if (dladdr((void *)lib_path, &info) && info.dli_fname) { dir = info.dli_fname; slash = strrchr(dir, '/'); }
  if (slash) snprintf(out, n, "%.*s/lib%s.so", (int)(slash - dir), dir, base);
  else snprintf(out, n, "lib%s.so", base);
}

#define EXE_MODULE ((HINSTANCE)0x400000)
EXPORT HINSTANCE GetModuleHandle(const char *name)
{
  char p[1024];
  if (!name) return EXE_MODULE;
  lib_path(name, p, sizeof p);
  return (HINSTANCE)dlopen(p, RTLD_LAZY | RTLD_NOLOAD);
}
EXPORT HINSTANCE LoadLibrary(const char *name)
{
  char p[1024];
  lib_path(name, p, sizeof p);
  return (HINSTANCE)dlopen(p, RTLD_LAZY);
}
EXPORT BOOL FreeLibrary(HINSTANCE h) { return h && h != EXE_MODULE && dlclose((void *)h) == 0; }
EXPORT void *GetProcAddress(HINSTANCE h, const char *name)
{
  return (!h || h == EXE_MODULE) ? NULL : dlsym((void *)h, name);
}

/* Waitable handles: events and threads. One lock and one condition for all of them. */
enum { K_EVENT = 1, K_THREAD };
typedef struct { int type, signaled, manual; DWORD tid, (*start)(void *); void *param; } KObj;
static pthread_mutex_t klock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t kcond = PTHREAD_COND_INITIALIZER;

EXPORT HANDLE CreateEvent(void *sa, BOOL manual, BOOL initial, const char *name)
{
  KObj *k = calloc(1, sizeof *k);
  k->type = K_EVENT; k->manual = manual; k->signaled = initial != 0;
  return k;
}
EXPORT BOOL SetEvent(HANDLE h)
{
  KObj *k = h;
  if (!k || k->type != K_EVENT) return FALSE;
  pthread_mutex_lock(&klock); k->signaled = 1; pthread_cond_broadcast(&kcond); pthread_mutex_unlock(&klock);
  return TRUE;
}

static void *thread_main(void *arg)
{
  KObj *k = arg;
  pthread_mutex_lock(&klock); k->tid = GetCurrentThreadId(); pthread_cond_broadcast(&kcond); pthread_mutex_unlock(&klock);
  k->start(k->param);
  pthread_mutex_lock(&klock); k->signaled = 1; pthread_cond_broadcast(&kcond); pthread_mutex_unlock(&klock);
  return NULL;
}
EXPORT HANDLE CreateThread(void *sa, size_t stack, DWORD (*start)(void *), void *param, DWORD flags, DWORD *tid)
{
  KObj *k = calloc(1, sizeof *k);
  pthread_t t;
  k->type = K_THREAD; k->manual = 1; k->start = start; k->param = param;
  if (pthread_create(&t, NULL, thread_main, k)) { free(k); return NULL; }
  pthread_detach(t);
  pthread_mutex_lock(&klock);
  while (!k->tid) pthread_cond_wait(&kcond, &klock);
  pthread_mutex_unlock(&klock);
  if (tid) *tid = k->tid;
  return k;
}
/* handles stay allocated: a thread may still signal its own after the caller closed it */
EXPORT BOOL CloseHandle(HANDLE h) { return h != NULL; }

#define WAIT_TIMEOUT 258u
#define WAIT_FAILED 0xFFFFFFFFu
EXPORT DWORD WaitForMultipleObjectsEx(DWORD n, HANDLE *hs, BOOL all, DWORD ms, BOOL alertable)
{
  struct timespec until;
  DWORD i, r = WAIT_TIMEOUT;
  clock_gettime(CLOCK_REALTIME, &until);
  until.tv_sec += ms / 1000; until.tv_nsec += (long)(ms % 1000) * 1000000;
  if (until.tv_nsec >= 1000000000) { until.tv_sec++; until.tv_nsec -= 1000000000; }
  for (i = 0; i < n; i++) if (!hs[i]) return WAIT_FAILED;
  pthread_mutex_lock(&klock);
  for (;;) {
    DWORD got = 0, first = n;
    for (i = 0; i < n; i++) if (((KObj *)hs[i])->signaled) { got++; if (first == n) first = i; }
    if (all ? got == n : got > 0) {
      for (i = 0; i < n; i++) {
        KObj *k = hs[i];
        if ((all || i == first) && !k->manual) k->signaled = 0;
      }
      r = all ? 0 : first;
      break;
    }
    if (ms == 0 || (ms != 0xFFFFFFFFu ? pthread_cond_timedwait(&kcond, &klock, &until) : pthread_cond_wait(&kcond, &klock)) != 0) break;
  }
  pthread_mutex_unlock(&klock);
  return r;
}
EXPORT DWORD WaitForSingleObject(HANDLE h, DWORD ms) { return WaitForMultipleObjectsEx(1, &h, TRUE, ms, FALSE); }
