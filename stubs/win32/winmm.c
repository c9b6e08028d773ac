/*
 * Stand-in for the Windows winmm.dll, for TelmeDor.Sound under Mono: PlaySound succeeds and
 * plays nothing.
 */
#include <stdint.h>

int PlaySound(const void *sound, void *module, unsigned flags) { return 1; }
