/*
 * Stand-in for kernel32.dll on systems without Windows, built with gcc into libkernel32.so.
 * Mono maps kernel32 itself, so the program's .exe.config points it here.
 */
#define _GNU_SOURCE
#include <unistd.h>
#include <sys/syscall.h>

int GetCurrentThreadId(void) { return (int)syscall(SYS_gettid); }
