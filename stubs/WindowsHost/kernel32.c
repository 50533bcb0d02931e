/* Stands in for the two kernel32.dll calls the parts make: GetPrivateProfileString (reads the
   "[NetConnect] FilePath" of a company file's .ND file) and GetLongPathName (this file system has
   no short names, so an existing path is its own long name). Built as libkernel32.so. */
#include <sys/stat.h>
#include "winhost.h"

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *out, int size, const char *file)
{
    char value[4096];
    if (size <= 0)
        return 0;
    if (!ini_get(file, section, key, value, sizeof value))
        snprintf(value, sizeof value, "%s", def ? def : "");
    snprintf(out, size, "%s", value);
    return (int)strlen(out);
}

/* Returns the length copied, the size needed when the buffer is too small, 0 when the path does not exist. */
int GetLongPathName(const char *path, char *out, int size)
{
    char p[PATH_MAX];
    struct stat st;
    int len;
    if (!path || stat(local_path(path, p), &st) != 0)
        return 0;
    len = (int)strlen(path);
    if (len >= size)
        return len + 1;
    memcpy(out, path, len + 1);
    return len;
}
