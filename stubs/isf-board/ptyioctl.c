/*
 * Part of the ISF board stand-in's serial line (stubs/isf-board). Mono's SerialPort reads and sets
 * the modem lines (DTR, RTS) when it opens a port, and a pseudo-terminal answers those ioctls with
 * ENOTTY, so Open fails with "Inappropriate ioctl for device". Preloaded into Mono (LD_PRELOAD),
 * this answers TIOCMGET, TIOCMSET, TIOCMBIS and TIOCMBIC with success where the kernel says ENOTTY
 * and leaves every other call alone. A real USB serial port does not need it.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
