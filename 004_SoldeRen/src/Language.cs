/*
 * Holds an empty internal Language class with only a parameterless constructor.
 */
namespace SoldeRen
{
    internal class Language
    {
        public Language()
        {
        }
    }
}
