/*
 * Declares an empty class whose only constructor sets no state.
 */
using Microsoft.Win32;
using TelmeDor;

namespace WelvoNia
{
    class Language
    {
      
        public Language()
        {
           
        }
    }
}
