/* Stands in for shell32.dll SHGetFolderPath: the machine's shared folders, where Windows keeps
   them in %ProgramData%, %LOCALAPPDATA% and %CommonProgramFiles%. When those variables are unset
   it answers this system's places for them (the first as Mono's CommonApplicationData). Built as
   libshell32.so. */
#include <stdio.h>
#include <stdlib.h>

#define CSIDL_LOCAL_APPDATA 0x1c
#define CSIDL_COMMON_APPDATA 0x23
#define CSIDL_PROGRAM_FILES_COMMON 0x2b
#define MAX_PATH 260
#define E_INVALIDARG 0x80070057

static const char *env(const char *name)
{
    const char *v = getenv(name);
    return v && *v ? v : NULL;
}

int SHGetFolderPath(void *hwnd, int csidl, void *token, unsigned flags, char *out)
{
    const char *dir = NULL, *home = env("HOME");
    char local[MAX_PATH];
    switch (csidl & 0xff) {
    case CSIDL_COMMON_APPDATA:
        dir = env("PROGRAMDATA") ? env("PROGRAMDATA") : "/usr/share";
        break;
    case CSIDL_LOCAL_APPDATA:
        if (!(dir = env("LOCALAPPDATA")) && !(dir = env("XDG_DATA_HOME")) && home)
            snprintf(local, sizeof local, "%s/.local/share", home), dir = local;
        break;
    case CSIDL_PROGRAM_FILES_COMMON:
        dir = env("COMMONPROGRAMFILES") ? env("COMMONPROGRAMFILES") : "/usr/lib";
        break;
    }
    out[0] = 0;
    if (!dir)
        return (int)E_INVALIDARG;
    snprintf(out, MAX_PATH, "%s", dir);
    return 0;
}
