/*
 * Empty internal class with only a parameterless constructor.
 */
namespace ZentaDex
{
  class DictXMLReader
  {
    public DictXMLReader(){}
  }
}
