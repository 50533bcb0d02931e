/* Stands in for the application's PermissionMgr.dll: SetServiceUserRWPermission, which gives the
   database service account read and write access to a company file or its folder. Here it grants
   nothing: it succeeds only when that account exists on this machine and its permission bits
   already let it read and write the path. *owner is left as it is. Built as libPermissionMgr.so. */
#include <pwd.h>
#include <sys/stat.h>
#include "winhost.h"

int SetServiceUserRWPermission(const char *path, const char *user, char **owner, int bufLen, int *errorOccurred)
{
    char p[PATH_MAX];
    struct passwd *pw = user ? getpwnam(user) : NULL;
    struct stat st;
    int ok = 0;
    if (pw && path && stat(local_path(path, p), &st) == 0) {
        if (pw->pw_uid == 0 || pw->pw_uid == st.st_uid)
            ok = pw->pw_uid == 0 || (st.st_mode & (S_IRUSR | S_IWUSR)) == (S_IRUSR | S_IWUSR);
        else if (pw->pw_gid == st.st_gid)
            ok = (st.st_mode & (S_IRGRP | S_IWGRP)) == (S_IRGRP | S_IWGRP);
        else
            ok = (st.st_mode & (S_IROTH | S_IWOTH)) == (S_IROTH | S_IWOTH);
    }
    *errorOccurred = !ok;
    return ok;
}
