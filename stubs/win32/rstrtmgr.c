/*
 * Stand-in for the Windows Restart Manager (rstrtmgr.dll) on systems without Windows, built
 * with gcc into librstrtmgr.so. Sessions open and close, and no process holds a file.
 */
#include <stdint.h>

#define ERROR_SUCCESS 0

static uint32_t lastSession;

int RmStartSession(uint32_t *sessionHandle, int flags, void *sessionKey)
{
    *sessionHandle = ++lastSession;
    return ERROR_SUCCESS;
}

int RmRegisterResources(uint32_t session, uint32_t nFiles, void *files, uint32_t nApplications,
                        void *applications, uint32_t nServices, void *services)
{
    return ERROR_SUCCESS;
}

int RmGetList(uint32_t session, uint32_t *procInfoNeeded, uint32_t *procInfo, void *affectedApps,
              uint32_t *rebootReasons)
{
    *procInfoNeeded = 0;
    *procInfo = 0;
    *rebootReasons = 0;
    return ERROR_SUCCESS;
}

int RmEndSession(uint32_t session) { return ERROR_SUCCESS; }
