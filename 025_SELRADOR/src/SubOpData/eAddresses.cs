/*
 * Defines one field address, SubprogramFile, at 0.
 */
namespace SELRADOR.SubOpData
{
    enum eAddresses
    { 
        SubprogramFile = 0
    }
}
