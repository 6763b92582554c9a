/*
 * Stand-in for Windows' wininet.dll, which can't be had here (Linux, Mono).
 * It holds only the two functions that General.GeneralFunctions calls.
 * The machine counts as connected when a network interface other than
 * loopback is up and running. Nothing is dialled.
 * Built into libwininet.so by src/General.csproj.
 */
#include <stddef.h>
#include <ifaddrs.h>
#include <net/if.h>

#define INTERNET_CONNECTION_LAN 0x2
#define INTERNET_CONNECTION_OFFLINE 0x20
#define ERROR_NOT_CONNECTED 2250

static int interface_up(void)
{
	struct ifaddrs *list, *item;
	int up = 0;

	if (getifaddrs(&list) != 0)
		return 0;
	for (item = list; item != NULL; item = item->ifa_next)
	{
		unsigned int flags = item->ifa_flags;
		if ((flags & IFF_UP) && (flags & IFF_RUNNING) && !(flags & IFF_LOOPBACK))
		{
			up = 1;
			break;
		}
	}
	freeifaddrs(list);
	return up;
}

int InternetGetConnectedState(int *lpdwFlags, int dwReserved)
{
	int up = interface_up();

	(void)dwReserved;
	*lpdwFlags = up ? INTERNET_CONNECTION_LAN : INTERNET_CONNECTION_OFFLINE;
	return up;
}

int InternetDial(void *hwndParent, const char *strConnection, int dwFlags, int *dwConnection, int dwReserved)
{
	(void)hwndParent;
	(void)strConnection;
	(void)dwFlags;
	(void)dwConnection;
	(void)dwReserved;
	return interface_up() ? 0 : ERROR_NOT_CONNECTED;
}
