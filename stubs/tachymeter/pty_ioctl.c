/*
 * Stand-in helper for the total station's stand-in (stubs/tachymeter), not part of the program.
 * Mono's SerialPort sets and reads the modem-control lines, which a pseudo-terminal refuses with
 * "Inappropriate ioctl for device". Loaded with LD_PRELOAD, this answers those four requests
 * (TIOCMGET, TIOCMSET, TIOCMBIS, TIOCMBIC) with success where the device refuses them, and passes
 * every other call on unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*echtes_ioctl)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    int res;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!echtes_ioctl)
        echtes_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");

    res = echtes_ioctl(fd, request, arg);
    if (res == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return res;
}
