using System.Runtime.ConstrainedExecution;

namespace DpBoxReader
{
    /// <summary>
    /// One chart point as an x/y pair of doubles. Both values stay settable after construction.
    /// </summary>
    public class ChartDataItem
    {
        public ChartDataItem(double x, double y)
        {
            this.xValue = x;
            this.yValue = y;
        }

        /// <summary>
        /// Gets or sets value of xValue
        /// </summary>
        public double xValue { get; set; }

        /// <summary>
        /// Gets or sets value of yValue
        /// </summary>
        public double yValue { get; set; }

    }
}
