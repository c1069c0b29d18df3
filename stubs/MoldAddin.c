/* Stand-in for the add-in's native MoldAddin.dll: exports the two registration entry points
   that MoldDesignRegInfo calls, each printing its name and reporting success. */
#include <stdio.h>

int DllRegisterServer(void)
{
    puts("DllRegisterServer");
    fflush(stdout);
    return 0;
}

int DllUnregisterServer(void)
{
    puts("DllUnregisterServer");
    fflush(stdout);
    return 0;
}
