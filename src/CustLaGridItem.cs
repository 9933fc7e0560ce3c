/*
 * Wraps a single cell string in the CellValue property.
 */
namespace DpBoxReader
{
    class CustLaGridItem
    {
        public string CellValue { get; set; }

        public CustLaGridItem(string cellValue)
        {
            CellValue = cellValue;
        }
    }

}
