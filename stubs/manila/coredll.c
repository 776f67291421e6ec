/* Stand-in for the device's coredll.dll (Windows CE): the two entry points the editor calls
   through P/Invoke, built into libcoredll.so. */
#include <stdio.h>

#define POWER_STATE_RESET 0x00800000u

/* Soft reset request: reports it instead of resetting, returns ERROR_SUCCESS. */
int SetSystemPowerState(const void *psState, unsigned int StateFlags, unsigned int Options)
{
    (void)psState;
    (void)Options;
    if (StateFlags & POWER_STATE_RESET)
        printf("coredll: soft reset requested (flags 0x%08x)\n", StateFlags);
    else
        printf("coredll: power state change requested (flags 0x%08x)\n", StateFlags);
    fflush(stdout);
    return 0;
}

/* Blending of the About picture: nothing to draw on here; reports success. The last argument
   is the 4-byte BLENDFUNCTION passed by value. */
int AlphaBlend(void *hdcDest, int xDest, int yDest, int wDest, int hDest,
               void *hdcSrc, int xSrc, int ySrc, int wSrc, int hSrc, unsigned int blendFunction)
{
    (void)hdcDest; (void)xDest; (void)yDest; (void)wDest; (void)hDest;
    (void)hdcSrc; (void)xSrc; (void)ySrc; (void)wSrc; (void)hSrc; (void)blendFunction;
    return 1;
}
