/*
 * Stand-in for the Windows advapi32.dll token and registry functions that the product's own code P/Invokes, for
 * running under Mono on Linux. Mapped in by a <dllmap dll="advapi32.dll" target="libadvapi32.so"/> in the assembly's
 * .config.
 * Linux has no split (UAC) tokens: a process is elevated when it runs as root, and only root holds the
 * privileges (such as shutting the machine down) that a token can enable.
 */
#include <errno.h>
#include <string.h>
#include <unistd.h>

#define TOKEN_ELEVATION_TYPE_CLASS 18
#define TOKEN_ELEVATION_CLASS 20
#define TOKEN_ELEVATION_TYPE_DEFAULT 1
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_INVALID_PARAMETER 87
#define ERROR_NOT_ALL_ASSIGNED 1300

/* OpenProcessToken: the token of the calling process is the pseudo handle -2. */
int OpenProcessToken(void *process, unsigned int desiredAccess, void **token)
{
    (void)process;
    (void)desiredAccess;
    *token = (void *)-2;
    return 1;
}

/* GetTokenInformation: the elevation type (always the default, unsplit token) and whether it is elevated. */
int GetTokenInformation(void *token, int informationClass, void *information, unsigned int length,
    unsigned int *returnLength)
{
    int value;

    (void)token;
    if (informationClass == TOKEN_ELEVATION_TYPE_CLASS)
        value = TOKEN_ELEVATION_TYPE_DEFAULT;
    else if (informationClass == TOKEN_ELEVATION_CLASS)
        value = geteuid() == 0;
    else
    {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }

    *returnLength = sizeof(value);
    if (length < sizeof(value))
    {
        errno = ERROR_INSUFFICIENT_BUFFER;
        return 0;
    }
    memcpy(information, &value, sizeof(value));
    return 1;
}

/* LookupPrivilegeValueW: every privilege name gets a locally unique id; the name itself is not checked. */
int LookupPrivilegeValueW(const unsigned short *systemName, const unsigned short *name, unsigned int luid[2])
{
    (void)systemName;
    (void)name;
    luid[0] = 1;
    luid[1] = 0;
    return 1;
}

/* AdjustTokenPrivileges: succeeds as on Windows, with ERROR_NOT_ALL_ASSIGNED as the last error when the process
 * does not hold the privilege, that is, when it does not run as root. */
int AdjustTokenPrivileges(void *token, int disableAll, void *newState, unsigned int bufferLength, void *previousState,
    unsigned int *returnLength)
{
    (void)token;
    (void)disableAll;
    (void)newState;
    (void)bufferLength;
    (void)previousState;
    if (returnLength != NULL)
        *returnLength = 0;
    errno = geteuid() == 0 ? 0 : ERROR_NOT_ALL_ASSIGNED;
    return 1;
}

/* RegOpenKeyExW: Mono keeps its emulated registry to itself, so no key can be opened through this library. */
int RegOpenKeyExW(void *key, const unsigned short *subKey, unsigned int options, unsigned int samDesired, void **result)
{
    (void)key;
    (void)subKey;
    (void)options;
    (void)samDesired;
    (void)result;
    return ERROR_FILE_NOT_FOUND;
}
