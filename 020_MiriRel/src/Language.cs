/*
 * Empty placeholder class in the MiriRel namespace with only a parameterless constructor.
 */
namespace MiriRel
{
    class Language
    {
        public Language()
        {
        }
    }
}
