/* Shared by the native stand-ins of this folder: paths as the managed code gives them, and INI files. */
#include <ctype.h>
#include <limits.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

/* A path as the managed code gives it, with '\' read as '/'. */
static inline const char *local_path(const char *path, char *buf)
{
    snprintf(buf, PATH_MAX, "%s", path);
    for (char *c = buf; *c; c++)
        if (*c == '\\')
            *c = '/';
    return buf;
}

static inline char *trim(char *s)
{
    char *e = s + strlen(s);
    while (isspace((unsigned char)*s))
        s++;
    while (e > s && isspace((unsigned char)e[-1]))
        *--e = 0;
    return s;
}

/* As GetPrivateProfileString reads: "[section]" and "key=value" lines, names compared without case,
   blanks around names and values dropped, a value in matching quotes unquoted, ';' (and "//") lines
   ignored. Copies the value (at most n-1 chars) and returns 1 when the key is found. */
static inline int ini_get(const char *file, const char *section, const char *key, char *out, size_t n)
{
    char path[PATH_MAX], line[4096];
    int in_section = 0, found = 0;
    FILE *f;
    if (!file || !section || !key || !(f = fopen(local_path(file, path), "r")))
        return 0;
    while (!found && fgets(line, sizeof line, f)) {
        char *l = trim(line[0] == '\xEF' && line[1] == '\xBB' && line[2] == '\xBF' ? line + 3 : line), *eq;
        if (*l == ';' || (l[0] == '/' && l[1] == '/'))
            continue;
        if (*l == '[') {
            char *end = strchr(l, ']');
            if (end)
                *end = 0;
            in_section = strcasecmp(trim(l + 1), section) == 0;
        } else if (in_section && (eq = strchr(l, '='))) {
            *eq = 0;
            if (strcasecmp(trim(l), key) == 0) {
                char *v = trim(eq + 1);
                size_t len = strlen(v);
                if (len >= 2 && (v[0] == '"' || v[0] == '\'') && v[len - 1] == v[0])
                    v[len - 1] = 0, v++;
                snprintf(out, n, "%s", v);
                found = 1;
            }
        }
    }
    fclose(f);
    return found;
}
