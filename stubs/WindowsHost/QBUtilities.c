/* Stands in for the application's utility library QBUtilities.DLL: its two INI readers. Their
   C++-decorated entry names are mapped to these plain names by the <dllmap> in
   NetworkRepairCore.dll.config. The last two arguments (caller's source file and line) only serve
   the original's diagnostics. Built as libQBUtilities.so. */
#include <stdlib.h>
#include "winhost.h"

unsigned UtilGetPrivateProfileInt(const char *section, const char *key, int def, const char *file, const char *src, int line)
{
    char value[4096];
    long n;
    if (!ini_get(file, section, key, value, sizeof value))
        return (unsigned)def;
    n = strtol(value, NULL, 10);
    return n < 0 ? 0 : (unsigned)n;
}

unsigned UtilGetPrivateProfileString(const char *section, const char *key, const char *def, char *out, unsigned size,
                                     const char *file, const char *src, int line)
{
    char value[4096];
    if (size == 0)
        return 0;
    if (!ini_get(file, section, key, value, sizeof value))
        snprintf(value, sizeof value, "%s", def ? def : "");
    snprintf(out, size, "%s", value);
    return (unsigned)strlen(out);
}
