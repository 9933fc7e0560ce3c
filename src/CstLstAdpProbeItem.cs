/*
 * Holds the texts, the utilization string and the radio state shown in one CstLstAdpProbe row. The
 * constructor sets each property, and all of them stay writable.
 */
namespace DpBoxReader
{
    public class CstLstAdpProbeItem
    {
        public string MainText { get; set; }
        public string SecondaryText { get; set; }        
        public string Utilization { get; set; }
        public bool RadioValue { get; set; }

        public CstLstAdpProbeItem(string mainText, string secondayText, string Utiliz, bool radioValue)
        {
            MainText = mainText;
            SecondaryText = secondayText;
            Utilization = Utiliz;
            RadioValue = radioValue;
        }
    }
}
