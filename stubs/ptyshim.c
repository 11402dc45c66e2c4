/*
 * ptyshim: a small LD_PRELOAD library that lets Mono's SerialPort open a
 * pseudo-terminal, such as the one stubs/er825sim.py serves. A pty has no
 * modem lines, so the modem-line ioctls that SerialPort.Open() makes
 * (TIOCMGET, TIOCMSET, TIOCMBIS, TIOCMBIC) fail there with ENOTTY; this
 * library makes them succeed, with no line set, and passes on every other call.
 *
 *     gcc -shared -fPIC -o stubs/ptyshim.so stubs/ptyshim.c -ldl
 *     LD_PRELOAD=$PWD/stubs/ptyshim.so mono ...
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    int r;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");

    r = real_ioctl(fd, request, arg);
    if (r == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return r;
}
