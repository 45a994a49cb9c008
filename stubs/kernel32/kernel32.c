/* Stands in for the two Windows kernel32.dll calls that 016 Draberix.Functions.Files.InUse makes (CreateFileA,
 * CloseHandle) to see whether a file is still open elsewhere: a POSIX open, with share mode 0 asking for an
 * exclusive non-blocking lock. Built as libkernel32.dll.so for Mono. */
#include <fcntl.h>
#include <unistd.h>
#include <sys/file.h>

#define GENERIC_WRITE 0x40000000u
#define INVALID_HANDLE_VALUE 0xFFFFFFFFu

unsigned int CreateFileA(const char *name, unsigned int access, unsigned int share, unsigned int security,
                         unsigned int disposition, unsigned int flags, unsigned int template_file)
{
    int fd = open(name, (access & GENERIC_WRITE) ? O_RDWR : O_RDONLY);
    if (fd < 0) return INVALID_HANDLE_VALUE;
    if (share == 0 && flock(fd, LOCK_EX | LOCK_NB) != 0) { close(fd); return INVALID_HANDLE_VALUE; }
    return (unsigned int)fd;
}

int CloseHandle(unsigned int handle)
{
    return close((int)handle) == 0;
}
