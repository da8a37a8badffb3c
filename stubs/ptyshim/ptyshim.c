/* Stands in for the modem-control lines of a real serial port (RS-232 DTR/RTS and the lines read
 * back) when a serial port is a pseudo-terminal (socat pty pair). Mono's SerialPort.Open() sets
 * DTR/RTS with ioctl(TIOCMBIS/TIOCMBIC/TIOCMSET) and reads them with TIOCMGET, which a pty refuses
 * ("Inappropriate ioctl for device"). Loaded with LD_PRELOAD, this keeps those lines per descriptor
 * for a pty so the calls succeed; every other ioctl goes to the C library unchanged. A pty also
 * drops the parity bit that tcsetattr() asks for (odd parity here), and the C library then reports
 * EINVAL although the settings were applied: on a pty that counts as success, as no parity bit
 * travels over it.
 * Build: gcc -shared -fPIC -o ptyshim.so ptyshim.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stdlib.h>
#include <sys/ioctl.h>
#include <sys/sysmacros.h>
#include <sys/stat.h>
#include <termios.h>

static int lines[4096];

static int is_pty(int fd)
{
    struct stat st;
    /* Unix 98 pty slaves are char majors 136-143; the master is /dev/ptmx (major 5, minor 2). */
    return fd >= 0 && fd < 4096 && fstat(fd, &st) == 0 && S_ISCHR(st.st_mode) &&
           ((major(st.st_rdev) >= 136 && major(st.st_rdev) <= 143) ||
            (major(st.st_rdev) == 5 && minor(st.st_rdev) == 2));
}

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    int rc = real_ioctl(fd, request, arg);
    if (rc == 0 || (errno != ENOTTY && errno != EINVAL) || !is_pty(fd))
        return rc;
    switch (request) {
    case TIOCMGET: *(int *)arg = lines[fd]; return 0;
    case TIOCMSET: lines[fd] = *(int *)arg; return 0;
    case TIOCMBIS: lines[fd] |= *(int *)arg; return 0;
    case TIOCMBIC: lines[fd] &= ~*(int *)arg; return 0;
    }
    return rc;
}

int tcsetattr(int fd, int action, const struct termios *t)
{
    static int (*real_tcsetattr)(int, int, const struct termios *);
    if (!real_tcsetattr)
        real_tcsetattr = (int (*)(int, int, const struct termios *))dlsym(RTLD_NEXT, "tcsetattr");
    int rc = real_tcsetattr(fd, action, t);
    return rc != 0 && errno == EINVAL && is_pty(fd) ? 0 : rc;
}
