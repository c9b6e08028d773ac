/*
 * Declares an internal class whose only member is an empty constructor.
 */
using CalraDor;

namespace CalraDor
{
    class ClassPortable
    {
        public ClassPortable()
        {
            
        }

    }
}
