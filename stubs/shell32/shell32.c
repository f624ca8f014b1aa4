/*
 * Stand-in for the Windows shell32.dll function that the WiX bootstrapper core P/Invokes to split the bundle's
 * command line, for running under Mono on Linux. Mapped in by a <dllmap dll="shell32.dll" target="libshell32.so"/>
 * in the assembly's .config. The block it returns is freed with LocalFree of the kernel32 stand-in (free).
 */
#include <stdlib.h>

typedef unsigned short wchar;

static int is_blank(wchar c)
{
    return c == ' ' || c == '\t';
}

/* Windows' rules: blanks separate arguments outside double quotes; 2n backslashes before a quote give n
 * backslashes and the quote opens or closes quoting, 2n+1 give n backslashes and a literal quote; other
 * backslashes stay as they are. */
wchar **CommandLineToArgvW(const wchar *commandLine, int *numArgs)
{
    size_t length = 0, count = 0, i;
    const wchar *p;

    for (p = commandLine; *p != 0; p++)
        length++;
    /* every argument needs at least one character and its terminator */
    wchar **argv = malloc((length / 2 + 2) * sizeof(wchar *) + (length + 1) * 2 * sizeof(wchar));
    if (argv == NULL)
        return NULL;
    wchar *out = (wchar *)(argv + length / 2 + 2);

    p = commandLine;
    for (;;)
    {
        int quoted = 0;
        while (is_blank(*p))
            p++;
        if (*p == 0)
            break;
        argv[count++] = out;
        while (*p != 0 && (quoted || !is_blank(*p)))
        {
            size_t backslashes = 0;
            while (*p == '\\')
            {
                backslashes++;
                p++;
            }
            if (*p == '"')
            {
                for (i = 0; i < backslashes / 2; i++)
                    *out++ = '\\';
                if (backslashes % 2 == 1)
                    *out++ = '"';
                else
                    quoted = !quoted;
                p++;
            }
            else
            {
                for (i = 0; i < backslashes; i++)
                    *out++ = '\\';
                if (*p != 0 && (quoted || !is_blank(*p)))
                    *out++ = *p++;
            }
        }
        *out++ = 0;
    }
    argv[count] = NULL;
    *numArgs = (int)count;
    return argv;
}
