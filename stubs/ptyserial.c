/*
 * Stand-in helper, not part of the program: a library for LD_PRELOAD that lets Mono's
 * SerialPort open a pseudo-terminal. Mono sets DTR and RTS with TIOCMBIS/TIOCMBIC (and reads
 * them with TIOCMGET), which a pty refuses with ENOTTY. Only those three requests, and only when
 * the real ioctl fails with ENOTTY, are answered with success (and 0 bits for TIOCMGET).
 *
 * Build: gcc -shared -fPIC -o stubs/ptyserial.so stubs/ptyserial.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...) = 0;
    va_list ap;
    void *arg;
    int ret;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    ret = real_ioctl(fd, request, arg);
    if (ret == -1 && errno == ENOTTY &&
        (request == TIOCMBIS || request == TIOCMBIC || request == TIOCMGET))
    {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        errno = 0;
        return 0;
    }
    return ret;
}
