/*
 * Stand-in for the Windows kernel32.dll functions that the product's own code P/Invokes, for running under Mono
 * on Linux. Mapped in by a <dllmap dll="kernel32.dll" target="libkernel32.so"/> in the assembly's .config.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* A Linux process already writes to the terminal of the shell that started it: nothing to attach. */
int AttachConsole(int dwProcessId)
{
    (void)dwProcessId;
    return 1;
}

/* LoadLibraryW: a path that exists is opened as it is; a Windows DLL path (such as
 * C:\...\libeay32.dll) opens the Linux stand-in of the same name that lies beside this library
 * (libeay32.so), which the assemblies' <dllmap> entries also point at. */
void *LoadLibraryW(const unsigned short *fileName)
{
    char path[PATH_MAX], dir[PATH_MAX], *name, *dot;
    Dl_info self;
    size_t i;

    for (i = 0; fileName[i] != 0 && i < sizeof(path) - 1; i++)
        path[i] = (char)fileName[i];
    path[i] = 0;

    void *module = dlopen(path, RTLD_NOW);
    if (module != NULL || dladdr((void *)LoadLibraryW, &self) == 0)
        return module;

    name = path;
    for (i = 0; path[i] != 0; i++)
        if (path[i] == '\\' || path[i] == '/')
            name = path + i + 1;
    if ((dot = strrchr(name, '.')) != NULL)
        *dot = 0;

    strncpy(dir, self.dli_fname, sizeof(dir) - 1);
    dir[sizeof(dir) - 1] = 0;
    char *slash = strrchr(dir, '/');
    if (slash != NULL)
        *slash = 0;
    else
        strcpy(dir, ".");

    char stand_in[PATH_MAX];
    snprintf(stand_in, sizeof(stand_in), "%s/%s.so", dir, name);
    return dlopen(stand_in, RTLD_NOW);
}

int FreeLibrary(void *module)
{
    return dlclose(module) == 0;
}

/* LoadLibrary (ANSI name): found the same way as by LoadLibraryW. */
void *LoadLibrary(const char *fileName)
{
    unsigned short wide[PATH_MAX];
    size_t i;

    for (i = 0; fileName[i] != 0 && i < PATH_MAX - 1; i++)
        wide[i] = (unsigned char)fileName[i];
    wide[i] = 0;
    return LoadLibraryW(wide);
}

void *GetProcAddress(void *module, const char *procName)
{
    return dlsym(module, procName);
}

/* GetCurrentProcess: the pseudo handle (-1) that stands for the calling process, as on Windows. */
void *GetCurrentProcess(void)
{
    return (void *)-1;
}

/* CloseHandle: the handles handed out by these stand-ins (process and token pseudo handles) hold nothing. */
int CloseHandle(void *handle)
{
    (void)handle;
    return 1;
}

/* LocalFree: the blocks that these stand-ins hand out (such as CommandLineToArgvW's) come from malloc. */
void *LocalFree(void *memory)
{
    free(memory);
    return NULL;
}
