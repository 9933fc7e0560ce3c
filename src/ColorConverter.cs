/*
 * Declares an empty class whose only member is a parameterless constructor that does nothing.
 */
namespace DpBoxReader
{
    class ColorConverter
    {
        public ColorConverter()
        {
        }
    }
}
