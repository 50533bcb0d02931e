/* Stand-in for Windows' wininet.dll (InternetGetConnectedState only), built as libwininet.so.
 * Answers from this machine's state: connected when the kernel's routing table has a default
 * route. */
#include <stdio.h>
#include <string.h>

#define INTERNET_CONNECTION_LAN 0x02

int InternetGetConnectedState(int *description, int reserved)
{
    char line[256], iface[64];
    unsigned long destination;
    int connected = 0;
    FILE *routes = fopen("/proc/net/route", "r");
    (void)reserved;
    if (routes != NULL) {
        if (fgets(line, sizeof line, routes) != NULL) { /* header line */
            while (fgets(line, sizeof line, routes) != NULL) {
                if (sscanf(line, "%63s %lx", iface, &destination) == 2 && destination == 0 && strcmp(iface, "lo") != 0) {
                    connected = 1;
                    break;
                }
            }
        }
        fclose(routes);
    }
    if (description != NULL)
        *description = connected ? INTERNET_CONNECTION_LAN : 0;
    return connected;
}
