/*
 * HID host stand-in: a small working replacement, for Mono on Linux, of the entry points of
 * Windows' hid.dll, setupapi.dll and kernel32.dll that the program calls. The Makefile builds it
 * three times, as bin/libhid.so, bin/libsetupapi.so and bin/libkernel32.so.
 *
 * Each device is a text file in the folder that the variable HID_DEVICES names, and its path is
 * the device path. The file holds one "key value" pair a line (values in decimal or 0x hex):
 * vendor, product, version, usage_page, usage, feature_length and memory (its size in bytes).
 * The device's memory lives in the file beside it whose name ends in ".mem"; it is read as zeros
 * until written. Feature reports are report id 0, then 1 to write or 2 to read, the offset low and
 * high, the count and, to write, the bytes; after a read request the feature report holds the
 * report id and then the bytes. A report that reaches past the memory is refused.
 * Errors are given as Windows error codes through errno, which Mono hands on as the last error.
 */
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_DATA 13
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_NO_MORE_ITEMS 259
#define HIDP_STATUS_SUCCESS 0x110000
#define HIDP_STATUS_INVALID_PREPARSED_DATA 0xC0110001

enum { VENDOR, PRODUCT, VERSION, USAGE_PAGE, USAGE, FEATURE_LENGTH, MEMORY, KEYS };
static const char *const keys[KEYS] = {
    "vendor", "product", "version", "usage_page", "usage", "feature_length", "memory"
};

/* A handle points at one of these; the same path always gives the same record. */
struct device {
    struct device *next;
    int reading;
    long read_offset, read_count;
    char path[];
};

struct device_set {
    int count;
    char **paths;
};

/* SP_DEVICE_INTERFACE_DATA; reserved keeps the member's index. */
struct interface_data {
    uint32_t size;
    unsigned char guid[16];
    uint32_t flags;
    uintptr_t reserved;
};

struct attributes {
    uint32_t size;
    uint16_t vendor, product, version;
};

/* Reads the device file; it must open for reading and writing and name every key. */
static int read_device(const char *path, long values[KEYS])
{
    char key[32];
    long value;
    int seen = 0;
    FILE *file = fopen(path, "r+");
    if (!file) {
        errno = ERROR_FILE_NOT_FOUND;
        return 0;
    }
    while (fscanf(file, "%31s %li", key, &value) == 2)
        for (int i = 0; i < KEYS; i++)
            if (!strcmp(key, keys[i])) {
                values[i] = value;
                seen |= 1 << i;
            }
    fclose(file);
    errno = ERROR_INVALID_DATA;
    return seen == (1 << KEYS) - 1;
}

static int open_memory(const struct device *device, int flags)
{
    char path[4096];
    snprintf(path, sizeof path, "%s.mem", device->path);
    return open(path, flags, 0644);
}

void *CreateFile(const char *name, unsigned access, unsigned share, void *security,
                 unsigned disposition, unsigned flags, void *template_file)
{
    static struct device *devices;
    struct device *device;
    long values[KEYS];
    if (!read_device(name, values))
        return (void *)-1;
    for (device = devices; device; device = device->next)
        if (!strcmp(device->path, name))
            return device;
    device = calloc(1, sizeof *device + strlen(name) + 1);
    strcpy(device->path, name);
    device->next = devices;
    return devices = device;
}

void HidD_GetHidGuid(unsigned char guid[16])
{
    static const unsigned char hid_guid[16] = {
        0xB2, 0x55, 0x1E, 0x4D, 0x6F, 0xF1, 0xCF, 0x11, 0x88, 0xCB, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30
    };
    memcpy(guid, hid_guid, sizeof hid_guid);
}

int HidD_GetAttributes(struct device *device, struct attributes *attributes)
{
    long values[KEYS];
    if (!read_device(device->path, values))
        return 0;
    attributes->vendor = values[VENDOR];
    attributes->product = values[PRODUCT];
    attributes->version = values[VERSION];
    return 1;
}

/* The preparsed data is the HIDP_CAPS itself: 32 ushorts, of which the first five are set. */
int HidD_GetPreparsedData(struct device *device, uint16_t **data)
{
    long values[KEYS];
    if (!read_device(device->path, values))
        return 0;
    *data = calloc(32, sizeof **data);
    (*data)[0] = values[USAGE];
    (*data)[1] = values[USAGE_PAGE];
    (*data)[4] = values[FEATURE_LENGTH];
    return 1;
}

int HidP_GetCaps(const uint16_t *data, uint16_t *caps)
{
    if (!data)
        return HIDP_STATUS_INVALID_PREPARSED_DATA;
    memcpy(caps, data, 32 * sizeof *caps);
    return HIDP_STATUS_SUCCESS;
}

int HidD_FreePreparsedData(uint16_t *data)
{
    free(data);
    return 1;
}

int HidD_SetFeature(struct device *device, const unsigned char *report, int length)
{
    long values[KEYS], offset, count;
    int memory, done;
    if (!read_device(device->path, values))
        return 0;
    offset = report[2] | report[3] << 8;
    count = report[4];
    errno = ERROR_INVALID_PARAMETER;
    if (length != values[FEATURE_LENGTH] || report[0] != 0 || offset + count > values[MEMORY])
        return 0;
    if (report[1] == 2) {
        device->reading = 1;
        device->read_offset = offset;
        device->read_count = count;
        return count < length;
    }
    if (report[1] != 1 || count > length - 5 || (memory = open_memory(device, O_RDWR | O_CREAT)) < 0)
        return 0;
    done = lseek(memory, 0, SEEK_END) >= values[MEMORY] || ftruncate(memory, values[MEMORY]) == 0;
    done = done && pwrite(memory, report + 5, count, offset) == count;
    close(memory);
    return done;
}

int HidD_GetFeature(struct device *device, unsigned char *report, int length)
{
    int memory;
    if (!device->reading || length < 1 + device->read_count) {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    memset(report, 0, length);
    if ((memory = open_memory(device, O_RDONLY)) >= 0) {
        if (pread(memory, report + 1, device->read_count, device->read_offset) < 0)
            memset(report, 0, length);
        close(memory);
    }
    device->reading = 0;
    return 1;
}

static int by_path(const void *left, const void *right)
{
    return strcmp(*(char *const *)left, *(char *const *)right);
}

/* Lists the folder's device files, in order of their paths. */
void *SetupDiGetClassDevs(const void *guid, const char *enumerator, void *parent, unsigned flags)
{
    const char *folder = getenv("HID_DEVICES");
    DIR *dir = folder ? opendir(folder) : NULL;
    struct dirent *entry;
    struct device_set *set;
    if (!dir) {
        errno = ERROR_FILE_NOT_FOUND;
        return (void *)-1;
    }
    set = calloc(1, sizeof *set);
    while ((entry = readdir(dir))) {
        size_t length = strlen(entry->d_name);
        if (entry->d_name[0] == '.' || (length > 4 && !strcmp(entry->d_name + length - 4, ".mem")))
            continue;
        set->paths = realloc(set->paths, (set->count + 1) * sizeof *set->paths);
        set->paths[set->count] = malloc(strlen(folder) + length + 2);
        sprintf(set->paths[set->count++], "%s/%s", folder, entry->d_name);
    }
    closedir(dir);
    qsort(set->paths, set->count, sizeof *set->paths, by_path);
    return set;
}

int SetupDiEnumDeviceInterfaces(struct device_set *set, void *info, const unsigned char guid[16],
                                int index, struct interface_data *data)
{
    if (index < 0 || index >= set->count) {
        errno = ERROR_NO_MORE_ITEMS;
        return 0;
    }
    memcpy(data->guid, guid, sizeof data->guid);
    data->reserved = index;
    return 1;
}

/* The detail is the structure's size in four bytes, then the device path. */
int SetupDiGetDeviceInterfaceDetail(struct device_set *set, const struct interface_data *data,
                                    char *detail, int size, int *required, void *info)
{
    const char *path = set->paths[data->reserved];
    int need = 4 + strlen(path) + 1;
    if (required)
        *required = need;
    if (!detail || size < need) {
        errno = ERROR_INSUFFICIENT_BUFFER;
        return 0;
    }
    strcpy(detail + 4, path);
    return 1;
}

int SetupDiDestroyDeviceInfoList(struct device_set *set)
{
    for (int i = 0; i < set->count; i++)
        free(set->paths[i]);
    free(set->paths);
    free(set);
    return 1;
}
