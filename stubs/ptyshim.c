/*
 * Stand-in for a real serial port's modem-control lines (DTR, RTS, CTS, DSR, CD).
 *
 * A pseudo-terminal has no such lines and answers their ioctls with ENOTTY, while Mono's
 * SerialPort sets DTR and RTS when it opens a port and fails there. Loaded with LD_PRELOAD
 * (stubs/with-shim does that), this lets those calls succeed on a pseudo-terminal: setting a line
 * does nothing and reading them reports DSR, CTS and CD up. Every other ioctl goes through as is.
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
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = TIOCM_DSR | TIOCM_CTS | TIOCM_CD;
        errno = 0;
        return 0;
    }
    return result;
}
