/*
 * Holds the two texts and the radio state for one row of CstLstAdpOption2L, all set by the
 * constructor.
 */
namespace DpBoxReader
{
    public class CstLstAdpOptionItem2L
    {
        public string MainText { get; set; }
        public string SecondaryText { get; set; }
        public bool RadioValue { get; set; }

        public CstLstAdpOptionItem2L(string mainText, string secondayText, bool radioValue)
        {
            MainText = mainText;
            SecondaryText = secondayText;
            RadioValue = radioValue;
        }
    }
}
