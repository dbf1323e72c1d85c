/*
 * Plain containers for a stock-per-store reply: PartStocksResponse carries a list of store names
 * with stock counts, plus a status string.
 */
using System.Collections.Generic;

namespace TALRIVIA.Models
{
    public class PartStocks
    {
        public string StoreName { get; set; }
        public int Stock { get; set; }
    }
    public class PartStocksResponse
    {
        public List<PartStocks> StocksList { get; set; }

        public string Status { get; set; }
    }
}
