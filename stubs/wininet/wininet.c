/* Stands in for wininet.dll's InternetGetConnectedState, which 187 ElsaVo's clsData.IsConnected calls before each
 * top-up request: connected (INTERNET_CONNECTION_LAN) when a network interface other than loopback is up, as Windows
 * answers for a machine on a LAN. Built as libwininet.dll.so for Mono. */
#include <ifaddrs.h>
#include <net/if.h>

#define INTERNET_CONNECTION_LAN 0x02

int InternetGetConnectedState(int *description, int reserved)
{
    struct ifaddrs *list, *i;
    int up = 0;
    if (getifaddrs(&list) != 0) { if (description) *description = 0; return 0; }
    for (i = list; i; i = i->ifa_next)
        if ((i->ifa_flags & IFF_UP) && (i->ifa_flags & IFF_RUNNING) && !(i->ifa_flags & IFF_LOOPBACK)) up = 1;
    freeifaddrs(list);
    if (description) *description = up ? INTERNET_CONNECTION_LAN : 0;
    return up;
}
