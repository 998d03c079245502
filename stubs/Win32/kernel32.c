/*
 * Stand-in for the Windows kernel32.dll entry points that CallaRex declares through RaltaLia.Win32:
 * the Toolhelp process snapshot and the volume queries. Built as libkernel32.so for Mono on Linux.
 * The snapshot lists the real processes of /proc; a Mono process is listed under the name of the
 * .exe it runs, as Windows lists a .NET program.
 */
#include <ctype.h>
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define MAX_PATH 260
#define SNAPSHOT_MAGIC 0x54483332u

/* Same layout as the PROCESSENTRY32 that RaltaLia.Win32 marshals (ANSI, 64-bit heap id). */
typedef struct
{
	uint32_t dwSize;
	uint32_t cntUsage;
	uint32_t th32ProcessID;
	uintptr_t th32DefaultHeapID;
	uint32_t th32ModuleID;
	uint32_t cntThreads;
	uint32_t th32ParentProcessID;
	int32_t pcPriClassBase;
	uint32_t dwFlags;
	char szExeFile[MAX_PATH];
} PROCESSENTRY32;

typedef struct
{
	uint32_t magic;
	int count;
	int next;
	PROCESSENTRY32 *entries;
} Snapshot;

static const char *BaseName(const char *path)
{
	const char *slash = strrchr(path, '/');
	return slash ? slash + 1 : path;
}

static int EndsWithExe(const char *s)
{
	size_t n = strlen(s);
	return n > 4 && strcasecmp(s + n - 4, ".exe") == 0;
}

/* The name Windows would show: argv[0]'s file name, or for Mono the .exe it runs. */
static void ReadName(const char *pid, char *name)
{
	char path[64], buf[4096];
	FILE *f;
	size_t n, i;

	name[0] = 0;
	snprintf(path, sizeof path, "/proc/%s/cmdline", pid);
	f = fopen(path, "rb");
	if (f)
	{
		n = fread(buf, 1, sizeof buf - 1, f);
		fclose(f);
		buf[n] = 0;
		if (n > 0)
		{
			snprintf(name, MAX_PATH, "%s", BaseName(buf));
			if (strncmp(name, "mono", 4) == 0 || strcmp(name, "cli") == 0)
			{
				for (i = strlen(buf) + 1; i < n; i += strlen(buf + i) + 1)
				{
					if (EndsWithExe(buf + i))
					{
						snprintf(name, MAX_PATH, "%s", BaseName(buf + i));
						break;
					}
				}
			}
		}
	}
	if (name[0] == 0)
	{
		/* Kernel threads have no command line: their name is in comm. */
		snprintf(path, sizeof path, "/proc/%s/comm", pid);
		f = fopen(path, "r");
		if (f)
		{
			if (fgets(name, MAX_PATH, f))
				name[strcspn(name, "\n")] = 0;
			fclose(f);
		}
	}
}

/* Parent id and thread count from /proc/<pid>/stat (the name field may hold spaces). */
static void ReadStat(const char *pid, PROCESSENTRY32 *pe)
{
	char path[64], buf[1024], *p;
	FILE *f;
	unsigned ppid = 0;
	long threads = 0;

	snprintf(path, sizeof path, "/proc/%s/stat", pid);
	f = fopen(path, "r");
	if (!f)
		return;
	if (fgets(buf, sizeof buf, f) && (p = strrchr(buf, ')')) != NULL)
	{
		sscanf(p + 2, "%*c %u %*d %*d %*d %*d %*u %*u %*u %*u %*u %*u %*u %*d %*d %*d %*d %ld",
			&ppid, &threads);
	}
	fclose(f);
	pe->th32ParentProcessID = ppid;
	pe->cntThreads = (uint32_t)threads;
}

void *CreateToolhelp32Snapshot(uint32_t flags, uint32_t processId)
{
	Snapshot *snap;
	DIR *dir;
	struct dirent *de;
	int capacity = 256;

	(void)flags;
	(void)processId;
	snap = calloc(1, sizeof *snap);
	if (!snap)
		return (void *)-1;
	snap->magic = SNAPSHOT_MAGIC;
	snap->entries = malloc(capacity * sizeof *snap->entries);
	dir = opendir("/proc");
	if (!dir || !snap->entries)
	{
		if (dir)
			closedir(dir);
		free(snap->entries);
		free(snap);
		return (void *)-1;
	}
	while ((de = readdir(dir)) != NULL)
	{
		PROCESSENTRY32 *pe;
		if (!isdigit((unsigned char)de->d_name[0]))
			continue;
		if (snap->count == capacity)
		{
			PROCESSENTRY32 *more = realloc(snap->entries, 2 * capacity * sizeof *more);
			if (!more)
				break;
			snap->entries = more;
			capacity *= 2;
		}
		pe = &snap->entries[snap->count++];
		memset(pe, 0, sizeof *pe);
		pe->dwSize = sizeof *pe;
		pe->cntUsage = 1;
		pe->th32ProcessID = (uint32_t)strtoul(de->d_name, NULL, 10);
		ReadStat(de->d_name, pe);
		ReadName(de->d_name, pe->szExeFile);
	}
	closedir(dir);
	return snap;
}

static int CopyEntry(Snapshot *snap, PROCESSENTRY32 *pe)
{
	uint32_t size;

	if (!snap || snap->magic != SNAPSHOT_MAGIC || snap->next >= snap->count)
		return 0;
	/* Keep the caller's dwSize, as Windows does. */
	size = pe->dwSize;
	*pe = snap->entries[snap->next++];
	pe->dwSize = size;
	return 1;
}

int Process32First(void *handle, PROCESSENTRY32 *pe)
{
	Snapshot *snap = handle;

	if (snap && snap->magic == SNAPSHOT_MAGIC)
		snap->next = 0;
	return CopyEntry(snap, pe);
}

int Process32Next(void *handle, PROCESSENTRY32 *pe)
{
	return CopyEntry(handle, pe);
}

int CloseHandle(void *handle)
{
	Snapshot *snap = handle;

	if (snap && snap != (void *)-1 && snap->magic == SNAPSHOT_MAGIC)
	{
		snap->magic = 0;
		free(snap->entries);
		free(snap);
	}
	return 1;
}

/* Drive types as Windows numbers them. */
enum { DRIVE_UNKNOWN = 0, DRIVE_NO_ROOT_DIR = 1, DRIVE_FIXED = 3, DRIVE_REMOTE = 4, DRIVE_CDROM = 5, DRIVE_RAMDISK = 6 };

/* Finds the mount whose mount point is rootPath (trailing slash ignored); returns its fs type. */
static int FindMount(const char *rootPath, char *fsType, size_t fsTypeSize)
{
	char want[MAX_PATH], dev[MAX_PATH], dir[MAX_PATH], type[64];
	size_t n;
	int found = 0;
	FILE *f;

	snprintf(want, sizeof want, "%s", rootPath ? rootPath : "/");
	n = strlen(want);
	while (n > 1 && want[n - 1] == '/')
		want[--n] = 0;
	f = fopen("/proc/mounts", "r");
	if (!f)
		return 0;
	while (fscanf(f, "%259s %259s %63s %*[^\n]", dev, dir, type) == 3)
	{
		if (strcmp(dir, want) == 0)
		{
			snprintf(fsType, fsTypeSize, "%s", type);
			found = 1;
		}
	}
	fclose(f);
	return found;
}

uint32_t GetDriveType(const char *rootPath)
{
	char type[64];

	if (!FindMount(rootPath, type, sizeof type))
		return DRIVE_NO_ROOT_DIR;
	if (strcmp(type, "iso9660") == 0 || strcmp(type, "udf") == 0)
		return DRIVE_CDROM;
	if (strcmp(type, "tmpfs") == 0 || strcmp(type, "ramfs") == 0)
		return DRIVE_RAMDISK;
	if (strncmp(type, "nfs", 3) == 0 || strcmp(type, "cifs") == 0 || strcmp(type, "smb3") == 0)
		return DRIVE_REMOTE;
	return DRIVE_FIXED;
}

/* Label and serial number are not known here: the label is empty and the serial 0. */
int GetVolumeInformation(const char *rootPath, char *volumeName, uint32_t volumeNameSize,
	uint32_t *serialNumber, uint32_t *maxComponentLength, uint32_t *fileSystemFlags,
	char *fileSystemName, uint32_t fileSystemNameSize)
{
	char type[64];

	if (!FindMount(rootPath, type, sizeof type))
		return 0;
	if (volumeName && volumeNameSize > 0)
		volumeName[0] = 0;
	if (serialNumber)
		*serialNumber = 0;
	if (maxComponentLength)
		*maxComponentLength = 255;
	if (fileSystemFlags)
		*fileSystemFlags = 3; /* case-sensitive search, case-preserved names */
	if (fileSystemName && fileSystemNameSize > 0)
		snprintf(fileSystemName, fileSystemNameSize, "%s", type);
	return 1;
}
