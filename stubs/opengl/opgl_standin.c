/*
 * Stand-in for VELRETOROpGL.dll, the native OpenGL solid-simulation renderer that 021_PelnoZo
 * (Solid/SolidGraphics.cs, Solid/SolidGraphCtrl.cs) calls. Built as libVELRETOROpGL.so, which Mono
 * finds for DllImport("VELRETOROpGL.dll"). Nothing is drawn: there is no OpenGL window, every call
 * succeeds and returns zero, callbacks are accepted but never called, timers and measures read zero.
 * C `int` stands for the default-marshalled .NET bool (4 bytes).
 */
#include <stdint.h>

typedef struct { float v[17]; } Stock_Struct; /* SolidGraphics.Stock_Struct: 17 floats */

int SetViewExp(int viewCode, int changePos, int x, int y, int z, int zoom, int lap) { return 0; }
int SetOutSourceStock(const uint16_t *filename, int fileFormat, int param) { return 0; }
int Draw_NoSolidStock(int primType, Stock_Struct stock) { return 0; }
int GetWorkStock(const uint16_t *filename, int param) { return 0; }
int BasicControlSolid(int changeLS, int basicSetupSolid, int stlAndGChange, int stlLoadFromCS) { return 0; }
int InitGraphics(void *hwnd, int hwndIndex, int locX, int locY, int toolOffsetInitNumber, int controlType,
                 unsigned rotDir1, unsigned rotDir2, int bTOL, int bTOM, int chIndex, int loadSolidModule,
                 int fullSizeX, int fullSizeY, int sizeX, int sizeY) { return 0; }
int UpdateGraphics(void *hwnd, int hwndIndex, int sizeX, int sizeY, int locX, int locY, int disableIdrw,
                   int fullSizeX, int fullSizeY) { return 0; }
void openwindow(int winEnaActGraphPos) {}
void ExitGL(void) {}
int Hqdrwtime(int viewTool) { return 0; }
int GetSolidResolution(void) { return 0; }
int Pdiagtooldata(int toolResolution) { return 0; }

/* callback registrations: accepted, never called */
unsigned char regGetGraphVectorLine(void *f) { return 0; }
unsigned char regGetActGraphVectorLine(void *f) { return 0; }
unsigned char regGetToolAndWork(void *f) { return 0; }
unsigned char regGetToolSolidMill(void *type, void *noseRad) { return 0; }
unsigned char regGetAllData(void *allData, void *all) { return 0; }
unsigned char regGetToolSolidLathe(void *type) { return 0; }
unsigned char regGetAllDataLathe(void *allData) { return 0; }
unsigned char regGetAllTurnDataFirst(void *allData) { return 0; }
unsigned char regGetAllDataLatheHolder(void *allData) { return 0; }
unsigned char reg_Get_All_Tool_Data_Uni(void *f) { return 0; }
int regMouseFuncData(void *f) { return 0; }
int regSendMessageToHMI(void *f) { return 0; }
int regStockDataToHMI(void *f) { return 0; }
int regGPUDATAToHMI(void *f) { return 0; }

void ClearTimers(void) {}
void GetTimers(uint64_t *min, uint64_t *max, uint64_t *avg, uint64_t *last, int piece)
{ *min = *max = *avg = *last = 0; }
void GetMeass(double *x, double *y, double *deg, double *len, double *lenX, double *lenY, int piece, int *disable)
{ *x = *y = *deg = *len = *lenX = *lenY = 0; }
float MeasDataSend(int state) { return 0; }
int ClearGraphics(int method) { return 1; }
void *GL_WndProc(void *hwnd, int msg, void *wParam, void *lParam) { return 0; }
int ZoomFact(int fact, int value) { return 0; }
int Set_Extra_Zoom_Val(int func, int plane) { return 1; }
void SendMousefunctionState(int state) {}
int DisEdge_Auto_Ena_Setup(int coordOn, int coordOff, int delayEnaMs) { return 0; }
int Draw_Extra_Zoom_Frame(int enabled, float x, float y, float x1, float y1) { return 1; }
int Reserve_Drawpath(void) { return 1; }

/* SolidGraphCtrl setup */
int PdiagMcSwitchSetup(int mcSwitch, int piece) { return 0; }
void PdiagMCDataSetup(int sectionSplitterNum, float mcThresholdAngle, float minMove, float atomicNum,
                      float maxError, float user1, float resolution, float transparent) {}
void PdiagSetcolor(int cutR, int cutG, int cutB, int cutIndex, int holderR, int holderG, int holderB,
                   int shankR, int shankG, int shankB, int cutLenR, int cutLenG, int cutLenB,
                   int backR, int backG, int backB) {}
int PdiagSetlight(float dirX, float dirY, float dirZ, float autoLHChangeTime, float basicContrast,
                  float materialExponent, float hqDrawTimeout) { return 0; }
void PdiagSetcheck(int shock, int tool, int lines, int baseArea, int dent, int invX, int invY, int invZ,
                   int changeXY, int octreeSolid) {}
