/*
 * Stand-in for GetAdaptersInfo of iphlpapi.dll (the IP Helper API of Windows). It lists this
 * machine's real IPv4 interfaces, read with getifaddrs, one adapter per interface with each of
 * its addresses and masks, its hardware address, and its default gateway from /proc/net/route.
 * The records follow the IP_ADAPTER_INFO layout that EMail.cs declares. As on Windows, a buffer
 * that is missing or too small gives ERROR_BUFFER_OVERFLOW with the size needed, and a machine
 * without IPv4 interfaces gives ERROR_NO_DATA. Built as libiphlpapi.so, which Mono loads for
 * DllImport("iphlpapi.dll").
 */
#include <arpa/inet.h>
#include <ifaddrs.h>
#include <net/if.h>
#include <netinet/in.h>
#include <netpacket/packet.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define ERROR_SUCCESS 0
#define ERROR_INVALID_PARAMETER 87
#define ERROR_BUFFER_OVERFLOW 111
#define ERROR_NO_DATA 232
#define MIB_IF_TYPE_ETHERNET 6
#define MIB_IF_TYPE_LOOPBACK 24

typedef struct { char String[16]; } IP_ADDRESS_STRING;

typedef struct IP_ADDR_STRING {
	struct IP_ADDR_STRING *Next;
	IP_ADDRESS_STRING IpAddress, IpMask;
	int32_t Context;
} IP_ADDR_STRING;

typedef struct IP_ADAPTER_INFO {
	struct IP_ADAPTER_INFO *Next;
	int32_t ComboIndex;
	char AdapterName[260];
	char Description[132];
	uint32_t AddressLength;
	unsigned char Address[8];
	int32_t Index;
	uint32_t Type;
	uint32_t DhcpEnabled;
	IP_ADDR_STRING *CurrentIpAddress;
	IP_ADDR_STRING IpAddressList, GatewayList, DhcpServer;
	int32_t HaveWins;
	IP_ADDR_STRING PrimaryWinsServer, SecondaryWinsServer;
	int32_t LeaseObtained, LeaseExpires;
} IP_ADAPTER_INFO;

static void setAddress(IP_ADDRESS_STRING *to, const struct sockaddr *from)
{
	if (from == NULL || !inet_ntop(AF_INET, &((const struct sockaddr_in *)from)->sin_addr, to->String, sizeof to->String))
		strcpy(to->String, "0.0.0.0");
}

/* The interface's default gateway from the kernel's routing table, or 0.0.0.0. */
static void setGateway(IP_ADDRESS_STRING *to, const char *name)
{
	char line[256], iface[64];
	unsigned int destination, gateway;
	struct in_addr address = { 0 };
	FILE *routes = fopen("/proc/net/route", "r");
	while (routes != NULL && fgets(line, sizeof line, routes))
		if (sscanf(line, "%63s %x %x", iface, &destination, &gateway) == 3 && destination == 0 && strcmp(iface, name) == 0) {
			address.s_addr = gateway;
			break;
		}
	if (routes != NULL) fclose(routes);
	inet_ntop(AF_INET, &address, to->String, sizeof to->String);
}

static IP_ADAPTER_INFO *findAdapter(IP_ADAPTER_INFO *list, int count, const char *name)
{
	for (int i = 0; i < count; i++)
		if (strcmp(list[i].AdapterName, name) == 0) return &list[i];
	return NULL;
}

static int isIPv4(const struct ifaddrs *a)
{
	return a->ifa_addr != NULL && a->ifa_addr->sa_family == AF_INET;
}

uint32_t GetAdaptersInfo(IP_ADAPTER_INFO *adapterInfo, uint32_t *bufOutLen)
{
	struct ifaddrs *all, *a;
	int adapters = 0, addresses = 0;
	if (bufOutLen == NULL) return ERROR_INVALID_PARAMETER;
	if (getifaddrs(&all) != 0) return ERROR_NO_DATA;

	/* First count: one record per interface, and a further address node for each address after
	   an interface's first. */
	for (a = all; a != NULL; a = a->ifa_next) {
		if (!isIPv4(a)) continue;
		struct ifaddrs *b = all;
		while (b != a && !(isIPv4(b) && strcmp(b->ifa_name, a->ifa_name) == 0)) b = b->ifa_next;
		if (b != a) addresses++; else adapters++;
	}
	uint32_t needed = adapters * sizeof(IP_ADAPTER_INFO) + addresses * sizeof(IP_ADDR_STRING);
	if (adapters == 0 || adapterInfo == NULL || *bufOutLen < needed) {
		freeifaddrs(all);
		*bufOutLen = needed;
		return adapters == 0 ? ERROR_NO_DATA : ERROR_BUFFER_OVERFLOW;
	}

	memset(adapterInfo, 0, needed);
	IP_ADDR_STRING *extra = (IP_ADDR_STRING *)(adapterInfo + adapters);
	int made = 0;
	for (a = all; a != NULL; a = a->ifa_next) {
		if (!isIPv4(a)) continue;
		IP_ADAPTER_INFO *info = findAdapter(adapterInfo, made, a->ifa_name);
		if (info == NULL) {
			info = &adapterInfo[made];
			if (made > 0) adapterInfo[made - 1].Next = info;
			made++;
			snprintf(info->AdapterName, sizeof info->AdapterName, "%s", a->ifa_name);
			snprintf(info->Description, sizeof info->Description, "%s", a->ifa_name);
			info->Index = info->ComboIndex = if_nametoindex(a->ifa_name);
			info->Type = (a->ifa_flags & IFF_LOOPBACK) ? MIB_IF_TYPE_LOOPBACK : MIB_IF_TYPE_ETHERNET;
			info->CurrentIpAddress = &info->IpAddressList;
			setAddress(&info->IpAddressList.IpAddress, a->ifa_addr);
			setAddress(&info->IpAddressList.IpMask, a->ifa_netmask);
			setGateway(&info->GatewayList.IpAddress, a->ifa_name);
			setAddress(&info->GatewayList.IpMask, NULL);
			setAddress(&info->DhcpServer.IpAddress, NULL);
			setAddress(&info->DhcpServer.IpMask, NULL);
			setAddress(&info->PrimaryWinsServer.IpAddress, NULL);
			setAddress(&info->PrimaryWinsServer.IpMask, NULL);
			setAddress(&info->SecondaryWinsServer.IpAddress, NULL);
			setAddress(&info->SecondaryWinsServer.IpMask, NULL);
		} else {
			IP_ADDR_STRING *node = &info->IpAddressList;
			while (node->Next != NULL) node = node->Next;
			node->Next = extra;
			setAddress(&extra->IpAddress, a->ifa_addr);
			setAddress(&extra->IpMask, a->ifa_netmask);
			extra++;
		}
	}

	/* The hardware addresses come with the interfaces' packet entries. */
	for (a = all; a != NULL; a = a->ifa_next) {
		IP_ADAPTER_INFO *info;
		if (a->ifa_addr == NULL || a->ifa_addr->sa_family != AF_PACKET || (info = findAdapter(adapterInfo, made, a->ifa_name)) == NULL) continue;
		struct sockaddr_ll *link = (struct sockaddr_ll *)a->ifa_addr;
		info->AddressLength = link->sll_halen < 8 ? link->sll_halen : 8;
		memcpy(info->Address, link->sll_addr, info->AddressLength);
	}
	freeifaddrs(all);
	return ERROR_SUCCESS;
}
