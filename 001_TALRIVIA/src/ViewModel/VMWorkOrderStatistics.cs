/*
 * Holds one statistic: a label, a count as a double and a total count as an int.
 */
namespace TALRIVIA.ViewModel
{
    public class VMWorkOrderStatistics
    {
        public string LabelName { get; set; }
		public double LabelCount { get; set; }
		public int LabelTotalCount { get; set; }
    }
}
