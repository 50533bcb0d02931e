/* Stands in for the application's native network helper NetworkRepairUtil.dll: the logger hook,
   the privilege checks of this process, the database port asked of the port-finder service (TCP
   port 8019) and the reachability of the database service (the port the caller passes), by
   connecting to them. Built as libNetworkRepairUtil.so.
   The port finder is asked in a plain protocol of these stand-ins' own, shared with the
   port-finder stand-in (services.py beside the "sc" stand-in): the request is the major version
   in decimal and a newline; the answer is the database port of that version in decimal and a
   newline (0 when it knows none); then the port finder closes the connection. */
#include <fcntl.h>
#include <netdb.h>
#include <poll.h>
#include <stdarg.h>
#include <sys/socket.h>
#include <unistd.h>
#include "winhost.h"

#define PORT_FINDER_PORT 8019
#define CONNECT_TIMEOUT_MS 3000

static void (*logger)(const char *);

static void say(const char *fmt, ...)
{
    char msg[1024];
    va_list ap;
    va_start(ap, fmt);
    vsnprintf(msg, sizeof msg, fmt, ap);
    va_end(ap);
    if (logger)
        logger(msg);
}

/* A TCP connection to host:port opened within the timeout (blocking, its reads time out too), or -1. */
static int connect_to(const char *host, int port)
{
    struct addrinfo hints = {0}, *list, *a;
    struct timeval timeout = {CONNECT_TIMEOUT_MS / 1000, 0};
    char service[16];
    int fd = -1;
    hints.ai_socktype = SOCK_STREAM;
    snprintf(service, sizeof service, "%d", port);
    if (!host || port <= 0 || getaddrinfo(host, service, &hints, &list) != 0)
        return -1;
    for (a = list; a && fd < 0; a = a->ai_next) {
        int s = socket(a->ai_family, a->ai_socktype, a->ai_protocol), err = 0, ok = 0;
        socklen_t len = sizeof err;
        struct pollfd pfd = {s, POLLOUT, 0};
        if (s < 0)
            continue;
        fcntl(s, F_SETFL, O_NONBLOCK);
        if (connect(s, a->ai_addr, a->ai_addrlen) == 0)
            ok = 1;
        else if (poll(&pfd, 1, CONNECT_TIMEOUT_MS) == 1 && getsockopt(s, SOL_SOCKET, SO_ERROR, &err, &len) == 0)
            ok = err == 0;
        if (ok)
            fd = s;
        else
            close(s);
    }
    freeaddrinfo(list);
    say("NetworkRepairUtil: %s:%d is %s", host, port, fd >= 0 ? "reachable" : "not reachable");
    if (fd >= 0) {
        fcntl(fd, F_SETFL, 0);
        setsockopt(fd, SOL_SOCKET, SO_RCVTIMEO, &timeout, sizeof timeout);
    }
    return fd;
}

/* 1 when a TCP connection to host:port opens within the timeout. */
static int reachable(const char *host, int port)
{
    int s = connect_to(host, port);
    if (s >= 0)
        close(s);
    return s >= 0;
}

int InitializeCatLogger(void (*log)(const char *))
{
    logger = log;
    say("NetworkRepairUtil: logger attached");
    return 1;
}

int IsRunningWithAdminPrivileges(const char *installPath)
{
    return geteuid() == 0;
}

/* Elevation is needed when this process may not write to the install folder. */
int IsElevatedPrivilegesRequiredForAdminAccess(const char *installPath)
{
    char p[PATH_MAX];
    return access(local_path(installPath, p), W_OK) != 0;
}

/* Reachable when the port finder accepts the connection; the port is set only from an answer. */
void GetServerPort(int majorVersion, const char *ipAddress, int *port, int *isPortFinderReachable)
{
    char request[16], reply[16] = "";
    int s = connect_to(ipAddress, PORT_FINDER_PORT), len = 0, n;
    *isPortFinderReachable = s >= 0;
    if (s < 0)
        return;
    n = snprintf(request, sizeof request, "%d\n", majorVersion);
    if (send(s, request, n, MSG_NOSIGNAL) == n)
        while (len < (int)sizeof reply - 1 && !strchr(reply, '\n') && (n = read(s, reply + len, sizeof reply - 1 - len)) > 0)
            len += n;
    close(s);
    if (strchr(reply, '\n') && sscanf(reply, "%d", port) == 1)
        say("NetworkRepairUtil: the port finder at %s answers port %d for version %d", ipAddress, *port, majorVersion);
}

void DBServerPing(const char *server, const char *ipAddress, const char *installPath, int majorVersion, int dbPort, int *isServerReachable)
{
    *isServerReachable = reachable(ipAddress && *ipAddress ? ipAddress : server, dbPort);
}
