/*
 * Stand-in for the FineReader Engine's native library FREngine.dll, which EngineLoader loads with
 * LoadLibrary from the folder of the registered viewer. Not the engine: GetEngineObject hands back
 * no engine, as an engine without a licence does, so EngineLoader ends in its LicenseClose error.
 * Built with gcc into bin/native/FREngine.dll (see build.sh).
 */
#include <stddef.h>

#define E_FAIL ((int)0x80004005)

int GetEngineObject(const void *developerSN, const void *reserved1, const void *reserved2, void **engine)
{
    (void)developerSN; (void)reserved1; (void)reserved2;
    if (engine) *engine = NULL;
    return E_FAIL;
}

int DeinitializeEngine(void)
{
    return 0;
}

int DllCanUnloadNow(void)
{
    return 0;
}
