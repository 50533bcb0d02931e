/* Stands in for the application's native network helper NetworkRepairUtil.dll: the logger hook,
   the privilege checks of this process, and the reachability of the port-finder service (its TCP
   port 8019) and of the database service (the port the caller passes), by connecting to them.
   The port finder's reply protocol is not known here, so GetServerPort leaves the remote database
   port as the caller set it. Built as libNetworkRepairUtil.so. */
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

/* 1 when a TCP connection to host:port opens within the timeout. */
static int reachable(const char *host, int port)
{
    struct addrinfo hints = {0}, *list, *a;
    char service[16];
    int ok = 0;
    hints.ai_socktype = SOCK_STREAM;
    snprintf(service, sizeof service, "%d", port);
    if (!host || port <= 0 || getaddrinfo(host, service, &hints, &list) != 0)
        return 0;
    for (a = list; a && !ok; a = a->ai_next) {
        int s = socket(a->ai_family, a->ai_socktype, a->ai_protocol), err = 0;
        socklen_t len = sizeof err;
        struct pollfd pfd = {s, POLLOUT, 0};
        if (s < 0)
            continue;
        fcntl(s, F_SETFL, O_NONBLOCK);
        if (connect(s, a->ai_addr, a->ai_addrlen) == 0)
            ok = 1;
        else if (poll(&pfd, 1, CONNECT_TIMEOUT_MS) == 1 && getsockopt(s, SOL_SOCKET, SO_ERROR, &err, &len) == 0)
            ok = err == 0;
        close(s);
    }
    freeaddrinfo(list);
    say("NetworkRepairUtil: %s:%d is %s", host, port, ok ? "reachable" : "not reachable");
    return ok;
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

void GetServerPort(int majorVersion, const char *ipAddress, int *port, int *isPortFinderReachable)
{
    *isPortFinderReachable = reachable(ipAddress, PORT_FINDER_PORT);
}

void DBServerPing(const char *server, const char *ipAddress, const char *installPath, int majorVersion, int dbPort, int *isServerReachable)
{
    *isServerReachable = reachable(ipAddress && *ipAddress ? ipAddress : server, dbPort);
}
