/*
 * Part of the 91017 trainer stand-in (not the real device): lets Mono open the stand-in's
 * pseudo-terminal as a serial port. SerialPort.Open sets RTS (and DTR) through the TIOCMGET and
 * TIOCMSET ioctls, which a pseudo-terminal refuses (ENOTTY, or EINVAL on older kernels), so Mono
 * throws. Preloaded into the editor (LD_PRELOAD=<absolute path>/bin/libptyserial.so), this makes
 * those modem-line requests succeed with no line raised; every other ioctl is passed through.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, void *);
	va_list args;
	void *arg;
	int result;

	va_start(args, request);
	arg = va_arg(args, void *);
	va_end(args);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
	result = real_ioctl(fd, request, arg);
	if (result == -1 && (errno == ENOTTY || errno == EINVAL) &&
		(request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
	{
		if (request == TIOCMGET && arg)
			*(int *)arg = 0;
		result = 0;
	}
	return result;
}
