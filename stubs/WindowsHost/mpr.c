/* Stands in for mpr.dll, Windows networking. A path on a mounted SMB share (cifs, smb3) is on a
   "mapped drive": WNetGetUniversalName gives its UNC path (\\server\share\...). Any other path is
   local, and it answers ERROR_NOT_CONNECTED as Windows does for a local drive. WNetAddConnection2A
   succeeds when the remote share is mounted here, and cannot connect one otherwise. Built as libmpr.so. */
#include <mntent.h>
#include "winhost.h"

#define NO_ERROR 0
#define ERROR_BAD_NET_NAME 67
#define ERROR_MORE_DATA 234
#define ERROR_NOT_CONNECTED 2250

typedef struct { int scope, type, displayType, usage; char *local, *remote, *comment, *provider; } NETRESOURCEA;

/* Whether path is dir or below it (on the name only). */
static int below(const char *path, const char *dir, int nocase)
{
    size_t len = strlen(dir);
    while (len > 1 && dir[len - 1] == '/')
        len--;
    return (nocase ? strncasecmp(path, dir, len) : strncmp(path, dir, len)) == 0 && (path[len] == 0 || path[len] == '/');
}

/* Finds the SMB mount whose folder (mnt_dir) or share (mnt_fsname, "//server/share") holds path.
   Copies the share, returns the length of the matched part, -1 when none. */
static int smb_mount(const char *path, int by_share, char *share)
{
    struct mntent *m;
    int best = -1;
    FILE *f = setmntent("/proc/self/mounts", "r");
    while (f && (m = getmntent(f))) {
        const char *at = by_share ? m->mnt_fsname : m->mnt_dir;
        if ((!strcmp(m->mnt_type, "cifs") || !strcmp(m->mnt_type, "smb3")) && below(path, at, by_share) && (int)strlen(at) > best) {
            best = (int)strlen(at);
            snprintf(share, PATH_MAX, "%s", m->mnt_fsname);
        }
    }
    if (f)
        endmntent(f);
    return best;
}

/* Fills a UNIVERSAL_NAME_INFO: a pointer to the name, and the name after it in the caller's buffer. */
int WNetGetUniversalName(const char *local, int level, void *buf, int *size)
{
    char p[PATH_MAX], share[PATH_MAX], unc[2 * PATH_MAX];
    int len, need;
    if (!local || (len = smb_mount(local_path(local, p), 0, share)) < 0)
        return ERROR_NOT_CONNECTED;
    snprintf(unc, sizeof unc, "%s%s", share, p + len);
    for (char *c = unc; *c; c++)
        if (*c == '/')
            *c = '\\';
    need = (int)(sizeof(char *) + strlen(unc) + 1);
    if (*size < need) {
        *size = need;
        return ERROR_MORE_DATA;
    }
    strcpy((char *)buf + sizeof(char *), unc);
    *(char **)buf = (char *)buf + sizeof(char *);
    return NO_ERROR;
}

int WNetAddConnection2A(NETRESOURCEA *res, const char *password, const char *user, int flags)
{
    char p[PATH_MAX], share[PATH_MAX];
    if (!res || !res->remote || smb_mount(local_path(res->remote, p), 1, share) < 0)
        return ERROR_BAD_NET_NAME;
    return NO_ERROR;
}
