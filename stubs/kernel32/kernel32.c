/*
 * Stand-in for the Windows kernel32.dll functions that the product's own code P/Invokes, for running under Mono
 * on Linux. Mapped in by a <dllmap dll="kernel32.dll" target="libkernel32.so"/> in the assembly's .config.
 */

/* A Linux process already writes to the terminal of the shell that started it: nothing to attach. */
int AttachConsole(int dwProcessId)
{
    (void)dwProcessId;
    return 1;
}
