/*
 * Stand-in for the ICMP functions of the Windows Iphlpapi.dll (IcmpCreateFile, IcmpSendEcho2, IcmpParseReplies,
 * IcmpCloseHandle and their IPv6 forms) and for WSAStartup/WSACleanup of ws2_32.dll, for running ValteMex.Net.ICMP
 * under Mono on Linux. The echo is real: it goes out through an unprivileged ICMP socket (SOCK_DGRAM, IPPROTO_ICMP),
 * so the process's group must lie inside net.ipv4.ping_group_range. Windows error and IP status codes are handed
 * back as the last error that Marshal.GetLastWin32Error() reads.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <netinet/in.h>
#include <poll.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <stdio.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/utsname.h>
#include <time.h>
#include <unistd.h>

#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_HANDLE 6
#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_IO_PENDING 997
#define IP_SUCCESS 0
#define IP_BUF_TOO_SMALL 11001
#define IP_DEST_NET_UNREACHABLE 11002
#define IP_DEST_HOST_UNREACHABLE 11003
#define IP_PACKET_TOO_BIG 11009
#define IP_REQ_TIMED_OUT 11010
#define IP_GENERAL_FAILURE 11050

/* ICMP_ECHO_REPLY32 (ipexport.h): Address, Status, RoundTripTime, DataSize, Reserved, Data, Options (8 bytes) */
#define V4_REPLY_SIZE 28
/* ICMPV6_ECHO_REPLY: IPV6_ADDRESS_EX (packed: port, flow info, address, scope id), Status, RoundTripTime */
#define V6_REPLY_SIZE 36
/* Room Windows asks for beside the reply and the echoed data: one ICMP error message */
#define ICMP_ERROR_SIZE 8

struct echo
{
    int family;
    struct sockaddr_in6 source;
    union { struct sockaddr_in v4; struct sockaddr_in6 v6; } dest;
    unsigned char ttl;
    unsigned char tos;
    const void *data;
    unsigned short size;
    unsigned char *reply;
    unsigned int timeout;
    void *event;
};

/*
 * SetLastError: Mono saves errno as the last error after P/Invoke calls marked SetLastError, but not after calls
 * through delegates made from function pointers (as ValteMex.Net.ICMP makes them), so the runtime's own saver is
 * called here.
 */
static void set_last_error(uint32_t code)
{
    static void (*save)(void);

    if (save == NULL)
        save = (void (*)(void))dlsym(RTLD_DEFAULT, "mono_marshal_set_last_error");
    errno = (int)code;
    if (save != NULL)
        save();
    errno = (int)code;
}

static uint32_t elapsed_ms(const struct timespec *start)
{
    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    return (uint32_t)((now.tv_sec - start->tv_sec) * 1000 + (now.tv_nsec - start->tv_nsec) / 1000000);
}

static uint32_t send_error(int err)
{
    switch (err)
    {
    case EMSGSIZE: return IP_PACKET_TOO_BIG;
    case ENETUNREACH: return IP_DEST_NET_UNREACHABLE;
    case EHOSTUNREACH: return IP_DEST_HOST_UNREACHABLE;
    default: return IP_GENERAL_FAILURE;
    }
}

static void write_reply(const struct echo *e, uint32_t status, uint32_t rtt, const void *from, const void *data, uint16_t size)
{
    if (e->family == AF_INET)
    {
        memset(e->reply, 0, V4_REPLY_SIZE);
        memcpy(e->reply, from, 4);
        memcpy(e->reply + 4, &status, 4);
        memcpy(e->reply + 8, &rtt, 4);
        memcpy(e->reply + 12, &size, 2);
        /* The 32-bit Data and OptionsData pointers stay 0 (a 64-bit address does not fit); the data follows. */
        memcpy(e->reply + V4_REPLY_SIZE, data, size);
    }
    else
    {
        memset(e->reply, 0, V6_REPLY_SIZE);
        memcpy(e->reply + 6, from, 16);
        memcpy(e->reply + 28, &status, 4);
        memcpy(e->reply + 32, &rtt, 4);
    }
}

/* Sends one echo request and waits up to the timeout for its reply; returns the IP status. */
static uint32_t do_echo(const struct echo *e)
{
    unsigned char packet[8 + 65535], answer[8 + 65535];
    const void *to_address = e->family == AF_INET ? (const void *)&e->dest.v4.sin_addr : (const void *)&e->dest.v6.sin6_addr;
    struct timespec start;
    uint16_t seq = (uint16_t)rand();
    uint32_t status;
    int fd = socket(e->family, SOCK_DGRAM, e->family == AF_INET ? IPPROTO_ICMP : IPPROTO_ICMPV6);

    if (fd < 0)
    {
        status = errno == EACCES || errno == EPERM ? ERROR_ACCESS_DENIED : IP_GENERAL_FAILURE;
        write_reply(e, status, 0, to_address, NULL, 0);
        return status;
    }
    if (e->family == AF_INET)
    {
        int ttl = e->ttl, tos = e->tos;
        setsockopt(fd, IPPROTO_IP, IP_TTL, &ttl, sizeof(ttl));
        setsockopt(fd, IPPROTO_IP, IP_TOS, &tos, sizeof(tos));
    }
    else
    {
        int hops = e->ttl, tclass = e->tos;
        setsockopt(fd, IPPROTO_IPV6, IPV6_UNICAST_HOPS, &hops, sizeof(hops));
        setsockopt(fd, IPPROTO_IPV6, IPV6_TCLASS, &tclass, sizeof(tclass));
        if (!IN6_IS_ADDR_UNSPECIFIED(&e->source.sin6_addr))
            bind(fd, (const struct sockaddr *)&e->source, sizeof(e->source));
    }

    /* type, code, checksum, identifier, sequence: the kernel fills in the checksum and the identifier */
    memset(packet, 0, 8);
    packet[0] = e->family == AF_INET ? 8 : 128;
    memcpy(packet + 6, &seq, 2);
    memcpy(packet + 8, e->data, e->size);

    clock_gettime(CLOCK_MONOTONIC, &start);
    if (sendto(fd, packet, 8 + e->size, 0, (const struct sockaddr *)&e->dest,
               e->family == AF_INET ? sizeof(e->dest.v4) : sizeof(e->dest.v6)) < 0)
    {
        status = send_error(errno);
        close(fd);
        write_reply(e, status, 0, to_address, NULL, 0);
        return status;
    }

    for (;;)
    {
        union { struct sockaddr_in v4; struct sockaddr_in6 v6; } from;
        socklen_t fromlen = sizeof(from);
        struct pollfd pfd = { fd, POLLIN, 0 };
        uint32_t spent = elapsed_ms(&start);
        ssize_t got;

        if (spent >= e->timeout || poll(&pfd, 1, (int)(e->timeout - spent)) <= 0)
        {
            status = IP_REQ_TIMED_OUT;
            write_reply(e, status, 0, to_address, NULL, 0);
            break;
        }
        got = recvfrom(fd, answer, sizeof(answer), 0, (struct sockaddr *)&from, &fromlen);
        if (got >= 8 && answer[0] == (e->family == AF_INET ? 0 : 129) && memcmp(answer + 6, &seq, 2) == 0)
        {
            status = IP_SUCCESS;
            write_reply(e, status, elapsed_ms(&start),
                        e->family == AF_INET ? (const void *)&from.v4.sin_addr : (const void *)&from.v6.sin6_addr,
                        answer + 8, (uint16_t)(got - 8));
            break;
        }
    }
    close(fd);
    return status;
}

/*
 * The caller's event is a Mono wait handle (a ManualResetEvent's SafeWaitHandle): it is set the way Mono's own
 * EventWaitHandle.Set does, through System.Threading.NativeEventCalls.SetEvent_internal, by way of the runtime's
 * embedding API.
 */
static void set_event(void *event)
{
    void *(*get_root_domain)(void) = dlsym(RTLD_DEFAULT, "mono_get_root_domain");
    void *(*thread_attach)(void *) = dlsym(RTLD_DEFAULT, "mono_thread_attach");
    void (*thread_detach)(void *) = dlsym(RTLD_DEFAULT, "mono_thread_detach");
    void *(*get_corlib)(void) = dlsym(RTLD_DEFAULT, "mono_get_corlib");
    void *(*class_from_name)(void *, const char *, const char *) = dlsym(RTLD_DEFAULT, "mono_class_from_name");
    void *(*method_from_name)(void *, const char *, int) = dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
    void *(*runtime_invoke)(void *, void *, void **, void **) = dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    void *thread, *method, *exc = NULL, *args[1] = { &event };

    if (!get_root_domain || !thread_attach || !thread_detach || !get_corlib || !class_from_name || !method_from_name || !runtime_invoke)
    {
        fprintf(stderr, "iphlpapi stand-in: not running under Mono, cannot signal the echo event\n");
        return;
    }
    thread = thread_attach(get_root_domain());
    method = method_from_name(class_from_name(get_corlib(), "System.Threading", "NativeEventCalls"), "SetEvent_internal", 1);
    runtime_invoke(method, NULL, args, &exc);
    thread_detach(thread);
}

static void *echo_thread(void *arg)
{
    struct echo *e = arg;
    do_echo(e);
    set_event(e->event);
    free(e);
    return NULL;
}

/* Runs the echo at once, or with an event in the background: then it returns 0 with ERROR_IO_PENDING. */
static uint32_t send_echo(void *handle, struct echo *e, uint32_t reply_size)
{
    uint32_t status;
    pthread_t thread;
    struct echo *copy;

    if (handle == NULL || handle == (void *)-1)
    {
        set_last_error(ERROR_INVALID_HANDLE);
        return 0;
    }
    if (reply_size < (uint32_t)((e->family == AF_INET ? V4_REPLY_SIZE : V6_REPLY_SIZE) + e->size + ICMP_ERROR_SIZE))
    {
        set_last_error(IP_BUF_TOO_SMALL);
        return 0;
    }
    if (e->event == NULL)
    {
        status = do_echo(e);
        set_last_error(status);
        return status == IP_SUCCESS ? 1 : 0;
    }
    copy = malloc(sizeof(*copy));
    if (copy == NULL)
    {
        set_last_error(ERROR_NOT_ENOUGH_MEMORY);
        return 0;
    }
    *copy = *e;
    if (pthread_create(&thread, NULL, echo_thread, copy) != 0)
    {
        free(copy);
        set_last_error(ERROR_NOT_ENOUGH_MEMORY);
        return 0;
    }
    pthread_detach(thread);
    set_last_error(ERROR_IO_PENDING);
    return 0;
}

/* IP_OPTION_INFORMATION32: Ttl, Tos, Flags, OptionsSize, OptionsData */
static void read_options(struct echo *e, const unsigned char *options)
{
    e->ttl = options ? options[0] : 128;
    e->tos = options ? options[1] : 0;
}

/* The handle marks an open ICMP session; each echo opens its own socket. */
void *IcmpCreateFile(void)
{
    void *handle = malloc(1);
    if (handle == NULL)
    {
        set_last_error(ERROR_NOT_ENOUGH_MEMORY);
        return (void *)-1;
    }
    return handle;
}

void *Icmp6CreateFile(void)
{
    return IcmpCreateFile();
}

int IcmpCloseHandle(void *handle)
{
    if (handle == NULL || handle == (void *)-1)
    {
        set_last_error(ERROR_INVALID_HANDLE);
        return 0;
    }
    free(handle);
    return 1;
}

uint32_t IcmpSendEcho2(void *handle, void *event, void *apc_routine, void *apc_context, uint32_t destination,
                       const void *request_data, uint16_t request_size, const unsigned char *request_options,
                       void *reply_buffer, uint32_t reply_size, uint32_t timeout)
{
    struct echo e;
    (void)apc_routine;
    (void)apc_context;
    memset(&e, 0, sizeof(e));
    e.family = AF_INET;
    e.dest.v4.sin_family = AF_INET;
    e.dest.v4.sin_addr.s_addr = destination;
    e.data = request_data;
    e.size = request_size;
    e.reply = reply_buffer;
    e.timeout = timeout;
    e.event = event;
    read_options(&e, request_options);
    return send_echo(handle, &e, reply_size);
}

/* Windows sockaddr_in6: family, port, flow info at 4, address at 8, scope id at 24 */
static void read_sockaddr_in6(struct sockaddr_in6 *to, const unsigned char *from)
{
    to->sin6_family = AF_INET6;
    if (from != NULL)
    {
        memcpy(&to->sin6_addr, from + 8, 16);
        memcpy(&to->sin6_scope_id, from + 24, 4);
    }
}

uint32_t Icmp6SendEcho2(void *handle, void *event, void *apc_routine, void *apc_context,
                        const unsigned char *source_address, const unsigned char *destination_address,
                        const void *request_data, uint16_t request_size, const unsigned char *request_options,
                        void *reply_buffer, uint32_t reply_size, uint32_t timeout)
{
    struct echo e;
    (void)apc_routine;
    (void)apc_context;
    memset(&e, 0, sizeof(e));
    e.family = AF_INET6;
    read_sockaddr_in6(&e.source, source_address);
    read_sockaddr_in6(&e.dest.v6, destination_address);
    e.data = request_data;
    e.size = request_size;
    e.reply = reply_buffer;
    e.timeout = timeout;
    e.event = event;
    read_options(&e, request_options);
    return send_echo(handle, &e, reply_size);
}

static uint32_t parse_replies(const unsigned char *reply_buffer, int status_offset)
{
    uint32_t status;
    memcpy(&status, reply_buffer + status_offset, 4);
    set_last_error(status);
    return status == IP_SUCCESS ? 1 : 0;
}

uint32_t IcmpParseReplies(void *reply_buffer, uint32_t reply_size)
{
    (void)reply_size;
    return parse_replies(reply_buffer, 4);
}

uint32_t Icmp6ParseReplies(void *reply_buffer, uint32_t reply_size)
{
    (void)reply_size;
    return parse_replies(reply_buffer, 28);
}

/* WSADATA as ValteMex.Net.ICMP lays it out: versions, description, status, limits, vendor info */
struct wsadata
{
    uint16_t version;
    uint16_t high_version;
    char description[257];
    char system_status[129];
    uint16_t max_sockets;
    uint16_t max_udp_datagram;
    char *vendor_info;
};

int WSAStartup(uint16_t version_requested, struct wsadata *data)
{
    struct utsname host;
    memset(data, 0, sizeof(*data));
    data->version = version_requested;
    data->high_version = 0x0202;
    uname(&host);
    snprintf(data->description, sizeof(data->description), "%s %s sockets", host.sysname, host.release);
    snprintf(data->system_status, sizeof(data->system_status), "Running");
    data->max_udp_datagram = 65507;
    return 0;
}

int WSACleanup(void)
{
    return 0;
}
