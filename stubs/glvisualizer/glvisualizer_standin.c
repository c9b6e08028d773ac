/*
 * Stand-in for the native 3D visualizer (the OpenGL renderer behind 010_GLVisualizerNET).
 * GLVisualizerNET keeps the scene itself (nodes, transformations, joints, view points) and calls
 * these entry points for memory blocks and for what the renderer draws. Here nothing is drawn:
 * there is no OpenGL window, every drawing call succeeds and does nothing, and the collision
 * engine finds no colliding pairs (as an idle, empty renderer would).
 */
#include <stdlib.h>

void *glv_new(unsigned long long size) { return calloc(1, size ? size : 1); }
void glv_delete(void *p, unsigned long long size) { (void)size; free(p); }

int glv_InitOGLContext(void *hwnd) { (void)hwnd; return 1; }
void glv_CloseOGLContext(void) {}
void glv_CloseWindow(void) {}
void glv_RunOne(void) {}
void glv_FitWindow(void) {}
void glv_SetManipMode(int mode) { (void)mode; }
void glv_SelectViewPoint(unsigned int id) { (void)id; }

int glv_ChangeSTLGraphTrans(int shapeID, double transparency) { (void)shapeID; (void)transparency; return 1; }
int glv_ChangeSTLGraphColor(int shapeID, int argb) { (void)shapeID; (void)argb; return 1; }

/* The collision scene is rebuilt over nodeCount nodes; nothing collides. */
int glv_RebuildCollisionScene(int nodeCount) { (void)nodeCount; return 0; }
int glv_GetCollisionPairs(int *pairs, int maxPairs) { (void)pairs; (void)maxPairs; return 0; }
