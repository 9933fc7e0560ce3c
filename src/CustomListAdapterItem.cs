/*
 * Pairs a title with an image resource ID; the constructor takes the title first.
 */
namespace DpBoxReader
{
    public class CustomListAdapterItem
    {
        public int Image { get; set; }
        public string Title { get; set; }

        public CustomListAdapterItem(string title, int image)
        {
            Image = image;
            Title = title;
        }

    }
}
