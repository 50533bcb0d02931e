/* A plain stand-in for the accounting application's native file-diagnosis engine (FileDiag.dll); not a database engine. */
/*
 * Built by FileDiag.targets as libFileDiag.so beside the assemblies, where Mono finds it for
 * DllImport("FileDiag.dll"). Only the entry points the managed code calls. Answers come from real
 * file properties: missing, no permission, empty, a transaction log (".tlg" in the name), otherwise
 * a valid company file. Paths may hold '\', which is read as '/'. Status callbacks are called before
 * returning and never kept; the kill and log callbacks are kept (the managed side holds them).
 *
 * Test convention of this stand-in only, NOT the application's file format: a file whose first line
 * is "#FDSTUB" may follow it with key=value lines up to the first blank line, to reach the other
 * branches. Keys: kind (invalid|tlg), offset, user, password, pwdchanged, pwdneeded, assert, dbvalid,
 * padding (codes returned in turn, e.g. 1,2,0), normalrecovery, issues_fixed, issues_unfixed,
 * err6130 (one more issue, fixed only when the caller forces the 6130 fix), fixable, dupsfixed,
 * activefixed, publications, flavour, version, release, guid, dbversion, older2010, stepfail.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <limits.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <unistd.h>
#include "FileDiagCodes.h"

typedef void (*msg_cb)(const char *);

static char cur[PATH_MAX], db[PATH_MAX], recovered[PATH_MAX], refused[PATH_MAX], instdir[PATH_MAX], padfile[PATH_MAX];
static char problem[512], solution[512], summary[1024];
static const char *why = "";
static int state, nfixed, nunfixed, fixstate, padpos;
static msg_cb infolog, errlog;
static void (*tracklog)(const char *, const char *);
static void (*killdb)(void);

static void say(const char *fmt, ...)
{
    char b[1200];
    va_list a;
    va_start(a, fmt);
    vsnprintf(b, sizeof b, fmt, a);
    va_end(a);
    if (infolog)
        infolog(b);
}

static char *norm(const char *in, char *out)
{
    size_t i = 0;
    for (; in && in[i] && i < PATH_MAX - 1; i++)
        out[i] = in[i] == '\\' ? '/' : in[i];
    out[i] = 0;
    return out;
}

/* Value of key in the file's #FDSTUB header: 1 and val filled, or 0 and val "". */
static int hdr(const char *path, const char *key, char *val, size_t n)
{
    char b[4097], *p;
    size_t k = strlen(key), len;
    FILE *f = fopen(path, "rb");
    val[0] = 0;
    if (!f)
        return 0;
    len = fread(b, 1, 4096, f);
    fclose(f);
    b[len] = 0;
    if (strncmp(b, "#FDSTUB", 7))
        return 0;
    for (p = strchr(b, '\n'); p && *++p && *p != '\n' && *p != '\r'; p = strchr(p, '\n'))
        if (!strncmp(p, key, k) && p[k] == '=') {
            snprintf(val, n, "%.*s", (int)strcspn(p + k + 1, "\r\n"), p + k + 1);
            return 1;
        }
    return 0;
}

static int hnum(const char *path, const char *key, int def)
{
    char v[32];
    return hdr(path, key, v, sizeof v) ? atoi(v) : def;
}

static int classify(const char *p)
{
    struct stat st;
    char v[16];
    const char *base = strrchr(p, '/');
    int fd = open(p, O_RDONLY), err = errno;
    if (fd < 0) {
        why = err == ENOENT ? "file not found" : "no permission to read the file";
        return (err == EACCES || err == EPERM) ? QBW_FILE_PERMISSION_DENIED : INVALID_QBW_FILE;
    }
    fstat(fd, &st);
    close(fd);
    hdr(p, "kind", v, sizeof v);
    if (!S_ISREG(st.st_mode) || st.st_size == 0 || !strcmp(v, "invalid")) {
        why = "empty or damaged company file";
        return INVALID_QBW_FILE;
    }
    if (strcasestr(base ? base : p, ".tlg") || !strcmp(v, "tlg")) {
        why = "the file is a transaction log";
        return QBW_TLG_FILE;
    }
    why = "no problem found";
    return VALIDE_QBW_FILE;
}

static int rw(const char *p)
{
    struct stat st;
    int ok, fd = open(p, O_RDWR);
    if (fd < 0)
        return 0;
    ok = !fstat(fd, &st) && S_ISREG(st.st_mode);
    close(fd);
    return ok;
}

static int usable(const char *p) { return classify(p) == VALIDE_QBW_FILE && rw(p); }

/* The file's log offset: header "offset", else its size; never empty for an existing file. */
static void offset_of(const char *p, char *out, size_t n)
{
    struct stat st;
    if (!hdr(p, "offset", out, n) && !stat(p, &st))
        snprintf(out, n, "%lld", (long long)st.st_size);
}

static int report(const char *entry, const char *p, int st)
{
    state = st;
    snprintf(problem, sizeof problem, "%s", why);
    snprintf(solution, sizeof solution, "%s", st == VALIDE_QBW_FILE ? "no action needed"
             : st == QBW_TLG_FILE ? "choose the company file, not its transaction log"
             : st == QBW_FILE_PERMISSION_DENIED ? "give the user read and write permission on the file"
             : "restore the company file from a backup");
    snprintf(summary, sizeof summary, "%s file=%s state=%d problem=%s fixstate=%d fixed=%d unfixed=%d",
             entry, p, st, why, fixstate, nfixed, nunfixed);
    say("FileDiag stand-in: %s", summary);
    if ((st == INVALID_QBW_FILE || st == QBW_FILE_PERMISSION_DENIED) && errlog)
        errlog(summary);
    return st;
}

static int copyfile(const char *from, const char *to)
{
    char b[8192];
    size_t n;
    int ok = 1;
    FILE *in = fopen(from, "rb"), *out = in ? fopen(to, "wb") : NULL;
    if (!out) {
        if (in)
            fclose(in);
        return 0;
    }
    while ((n = fread(b, 1, sizeof b, in)) > 0)
        ok &= fwrite(b, 1, n, out) == n;
    fclose(in);
    return !fclose(out) && ok;
}

static char *tempdir(char *out, size_t n)
{
    const char *e = getenv("FILEDIAG_TEMP"), *t = getenv("TMPDIR");
    if (e && *e)
        snprintf(out, n, "%s", e);
    else
        snprintf(out, n, "%s/FileDiagStub", t && *t ? t : "/tmp");
    return out;
}

void SetFileDiagInfoLogCallBack(msg_cb f) { infolog = f; }
void SetFileDiagErrorLogCallBack(msg_cb f) { errlog = f; }
void SetFileDiagTrackInfoCallBack(void (*f)(const char *, const char *)) { tracklog = f; }
void SetTerminateDbProc(void (*f)(void)) { killdb = f; }

void Init(const char *file, const char *uid, const char *pwd, msg_cb status)
{
    if (status)
        status("Opening the company file...");
    report("Init", norm(file, cur), classify(cur));
}

int DiagnoseProblem(const char *file)
{
    return report("DiagnoseProblem", norm(file, cur), classify(cur)) == VALIDE_QBW_FILE;
}

void GetErrorStatus(int *code, char *sqlMsg, char *fdMsg)
{
    *code = state;
    snprintf(sqlMsg, 4096, "%s", problem);
    snprintf(fdMsg, 4096, "%s", solution);
}

void GetErrorStatusString(char *out) { snprintf(out, 3072, "%s", summary); }

void GetCompanyFileInfo(char *ver, char *rel)
{
    if (!hdr(cur, "version", ver, 256) || !*ver)
        strcpy(ver, "0");
    if (!hdr(cur, "release", rel, 256) || !*rel)
        strcpy(rel, "0");
}

void GetQBFlavour(char *out) { hdr(cur, "flavour", out, 256); }

void GetFileGUIDAndDBVersion(char *guid, char *dbver)
{
    hdr(cur, "guid", guid, 256);
    hdr(cur, "dbversion", dbver, 256);
}

void SetColumnReorderRequiredStatus(int s) { say("FileDiag stand-in: column reorder %d", s); }

int ValidateUserIdPassword(msg_cb status, const char *file, const char *user, const char *pwd)
{
    char u[256], w[256];
    int r = 0, st = classify(norm(file, cur));
    snprintf(db, sizeof db, "%s", cur); /* the database the login opens, which ValidateDataBase checks */
    if (status)
        status("Checking the user name and password...");
    if (st == VALIDE_QBW_FILE && !rw(cur))
        why = "the file cannot be opened for reading and writing";
    else if (st == VALIDE_QBW_FILE) {
        if (hnum(cur, "pwdchanged", 0))
            r = LS_RET_PWD_INFO_CHANGED;
        else
            r = (!hdr(cur, "user", u, sizeof u) || !strcasecmp(u, user ? user : ""))
                && (hdr(cur, "password", w, sizeof w), !strcmp(w, pwd ? pwd : ""));
        if (r != 1)
            why = r ? "the password information has changed" : "the user name or password is wrong";
    }
    snprintf(refused, sizeof refused, "%s", r == 1 ? "" : cur);
    report("ValidateUserIdPassword", cur, st);
    return r;
}

int IsQBNotFound(void)
{
    DIR *d = opendir(*instdir ? instdir : ".");
    struct dirent *e;
    int found = 0;
    while (d && (e = readdir(d)))
        found |= !strncasecmp(e->d_name, "dblib", 5) && strcasestr(e->d_name, ".dll");
    if (d)
        closedir(d);
    return !found;
}

int RepairDatabaseFile(int loginRepair, int force6130) { return usable(cur); }
const char *GetColumnOrderFixStatus(void) { return ""; }
const char *GetColumnOrderFixErrorMessage(void) { return ""; }
const char *GetNameInfoDetail(void) { return ""; }
int IsFixableError(void) { return hnum(cur, "fixable", 0); }
int IsDupsInNameListFixed(void) { return hnum(cur, "dupsfixed", 0); }
int IsAllActiveNamesFixed(void) { return hnum(cur, "activefixed", 0); }
int GetNumberOfPublications(void) { return hnum(cur, "publications", 0); }

int ValidateAndRepaireDbFile(msg_cb status, const char *file)
{
    char p[PATH_MAX];
    if (status)
        status("Checking the company file...");
    return usable(norm(file, p));
}

int GetDbFileStatus(const char *file, char *off)
{
    int st = report("GetDbFileStatus", norm(file, cur), classify(cur));
    off[0] = 0;
    if (st != INVALID_QBW_FILE)
        offset_of(cur, off, 260);
    return st;
}

int GetDBFileErrorInfo(const char *file)
{
    say("FileDiag stand-in: GetDBFileErrorInfo %s", file);
    return 0;
}

/* Opening in F mode leaves a fresh <file>.TLG beside the file. */
int RunDbinFMode(const char *file)
{
    char p[PATH_MAX], t[PATH_MAX + 8], off[260] = "";
    struct stat st;
    FILE *f;
    if (stat(norm(file, p), &st) || !S_ISREG(st.st_mode))
        return 0;
    offset_of(p, off, sizeof off);
    snprintf(t, sizeof t, "%s.TLG", p);
    if (!(f = fopen(t, "w")))
        return 0;
    fprintf(f, "#FDSTUB\nkind=tlg\noffset=%s\n\n", off);
    fclose(f);
    say("FileDiag stand-in: created %s", t);
    return 1;
}

void RunDbinMmode(const char *file) { say("FileDiag stand-in: RunDbinMmode %s", file); }

/* The header's padding codes in turn, per file, until a 0 (or the list's end) restarts the list:
   never -1 without end. */
int ApplyPaddingOffeset(const char *file)
{
    char p[PATH_MAX], v[256], *s = v;
    int i;
    if (strcmp(norm(file, p), padfile)) {
        strcpy(padfile, p);
        padpos = 0;
    }
    hdr(p, "padding", v, sizeof v);
    for (i = 0; i < padpos && s; i++)
        if ((s = strchr(s, ',')))
            s++;
    i = s && *s ? atoi(s) : 0;
    padpos = i ? padpos + 1 : 0;
    return i;
}

void UpdateFileCorruptionFixState(int s) { fixstate = s; }

int RunRecoveryDbOptionsUsingTlgFile(const char *qbw, const char *tlg)
{
    char q[PATH_MAX], t[PATH_MAX], a[260], b[260];
    norm(qbw, q);
    norm(tlg, t);
    return usable(q) && classify(t) == QBW_TLG_FILE
           && (!hdr(q, "offset", a, sizeof a) || !hdr(t, "offset", b, sizeof b) || !strcmp(a, b));
}

void Clean(void)
{
    if (*recovered)
        unlink(recovered);
    recovered[0] = 0;
}

void SetDBVersion(int dbver, const char *path) { norm(path, instdir); }
int InvokeNonPrivilageFDProc(void) { return 0; }
int IsCurrentUserLocalAdministrator(void) { return geteuid() == 0; }

int CheckForDbAssertion(const char *file)
{
    char p[PATH_MAX];
    return hnum(norm(file, p), "assert", classify(p) == VALIDE_QBW_FILE ? 0 : 2);
}

/* The "repair" is a copy of the file into the stand-in's temp folder, reported as recovered. */
uint64_t DiagnoseAndRepairFileProblems(const char *file, int force6130, int forceUR, int16_t stepUpgrade)
{
    char dir[PATH_MAX], v[32];
    int st = classify(norm(file, cur));
    uint64_t r;
    recovered[0] = 0;
    nfixed = hnum(cur, "issues_fixed", 0);
    nunfixed = hnum(cur, "issues_unfixed", 0);
    say("FileDiag stand-in: repair force6130=%d forceUR=%d", force6130, forceUR);
    if (st != VALIDE_QBW_FILE)
        r = DF_GFS_INVALID_FILE | INVALID_DB;
    else if (stepUpgrade && hnum(cur, "stepfail", 0))
        r = QB_STEP_UPGRADE_FAILED, why = "the step upgrade failed";
    else if (hnum(cur, "pwdneeded", 0) || !strcmp(cur, refused))
        r = DF_GFS_PWD_NEEDED, why = "a valid user name and password are needed";
    else {
        if (hnum(cur, "err6130", 0))
            force6130 ? nfixed++ : nunfixed++;
        r = nfixed || nunfixed ? DB_ISSUE_FOUND | (nfixed ? DB_ISSUE_FIXED : 0) : DB_ISSUE_NONE;
        if (forceUR)
            r |= UNLOAD_RELOAD_SUCESS;
        if (rw(cur)) {
            mkdir(tempdir(dir, sizeof dir), 0777);
            snprintf(recovered, sizeof recovered, "%s/%s", dir, strrchr(cur, '/') ? strrchr(cur, '/') + 1 : cur);
            if (!copyfile(cur, recovered))
                recovered[0] = 0;
        }
    }
    snprintf(v, sizeof v, "0x%llx", (unsigned long long)r);
    if (tracklog)
        tracklog("FileDiagResult", v);
    report("DiagnoseAndRepairFileProblems", cur, st);
    return r;
}

void GetRecoveredFileFullPath(char *out) { snprintf(out, 512, "%s", recovered); }
void SetTLGFileName(const char *file) { say("FileDiag stand-in: log of %s", file); }

int TryWithNormalRecovery(const char *file)
{
    char p[PATH_MAX];
    return usable(norm(file, p)) && hnum(p, "normalrecovery", 1);
}

int GetTempFileDir(char *out) { return (int)strlen(tempdir(out, 512)); }
void StopRunningFDServer(void) { say("FileDiag stand-in: StopRunningFDServer"); }
int ValidateDataBase(void) { return classify(db) == VALIDE_QBW_FILE && hnum(db, "dbvalid", 1); }

int isFileAccessible(const char *file, const char *eng, const char *ip, const char *port)
{
    char p[PATH_MAX];
    return rw(norm(file, p));
}

/* The conversion drops the enterprise "flavour" line from the header and rewrites the file; a
   file that cannot be opened for reading and writing is not done, a failed rewrite returns 0. */
int DBDowngradeESToProPrem(const char *file)
{
    char p[PATH_MAX], *b, *line, *end;
    size_t n;
    int ok;
    FILE *f;
    if (!usable(norm(file, p)) || !(f = fopen(p, "rb")))
        return ES_EDITION_FILE_NOT_DONE;
    fseek(f, 0, SEEK_END);
    n = (size_t)ftell(f);
    rewind(f);
    b = malloc(n + 1);
    ok = b && fread(b, 1, n, f) == n;
    fclose(f);
    if (ok) {
        b[n] = 0;
        end = strstr(b, "\n\n");
        if ((line = strstr(b, "\nflavour=")) && !strncmp(b, "#FDSTUB", 7) && (!end || line < end)) {
            if (!(end = strchr(line + 1, '\n')))
                end = b + n;
            memmove(line, end, n - (size_t)(end - b));
            n -= (size_t)(end - line);
        }
        ok = (f = fopen(p, "wb")) && fwrite(b, 1, n, f) == n;
        ok = f && !fclose(f) && ok;
    }
    free(b);
    say("FileDiag stand-in: DBDowngradeESToProPrem %s %s", p, ok ? "converted" : "failed");
    return ok ? ES_EDITION_FILE_DONE : 0;
}

int GetNumberIssueFixedCount(void) { return nfixed; }
int GetNumberNonFixedissueCount(void) { return nunfixed; }

int16_t isDataBaseOlderThan2010(const char *file)
{
    char p[PATH_MAX];
    return (int16_t)hnum(norm(file, p), "older2010", 0);
}

/* Runs on a worker thread: counts the other processes holding the file open; no shared state. */
int GetNumberOfUserConnectedInfo(const char *file, const char *ip, const char *port, const char *server)
{
    char p[PATH_MAX], real[PATH_MAX], fds[64], fd[384], link[PATH_MAX];
    DIR *proc, *d;
    struct dirent *e, *f;
    int n = 0, pid, hit;
    ssize_t k;
    if (!realpath(norm(file, p), real) || !(proc = opendir("/proc")))
        return 0;
    while ((e = readdir(proc))) {
        if ((pid = atoi(e->d_name)) <= 0 || pid == getpid())
            continue;
        snprintf(fds, sizeof fds, "/proc/%d/fd", pid);
        if (!(d = opendir(fds)))
            continue;
        for (hit = 0; !hit && (f = readdir(d));) {
            snprintf(fd, sizeof fd, "%s/%s", fds, f->d_name);
            if ((k = readlink(fd, link, sizeof link - 1)) > 0)
                link[k] = 0, hit = !strcmp(link, real);
        }
        closedir(d);
        n += hit;
    }
    closedir(proc);
    return n;
}

void StopRunningDB(const char *file, const char *eng, const char *guid)
{
    say("FileDiag stand-in: StopRunningDB %s", file);
    if (killdb)
        killdb();
}

void StopRunningPersonalServer(const char *eng)
{
    say("FileDiag stand-in: StopRunningPersonalServer %s", eng);
    if (killdb)
        killdb();
}

void StopRunningRemoteServer(const char *ip, const char *port, const char *server)
{
    say("FileDiag stand-in: StopRunningRemoteServer %s:%s", ip, port);
}
