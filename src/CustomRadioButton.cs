/*
 * Declares an empty class with a parameterless constructor that does nothing.
 */
namespace DpBoxReader
{
    class CustomRadioButton
    {
        public CustomRadioButton()
        {
        }
    }
}
