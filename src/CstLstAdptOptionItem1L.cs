/*
 * Holds a file name and a radio state for one CstLstAdptOption1L row.
 */
namespace DpBoxReader
{
    class CstLstAdptOptionItem1L
    {
        public string FileName { get; set; }        
        public bool RadioValue { get; set; }

        public CstLstAdptOptionItem1L(string filename, bool radioValue)
        {
            FileName = filename;
            RadioValue = radioValue;
        }
    }
}
