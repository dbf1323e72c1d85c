/*
 * Maps a store name and stock count from JSON. ErrorMessage has no JSON name, so it binds by
 * property name.
 */
using Newtonsoft.Json;

namespace TALRIVIA.ViewModel
{
    public class VMOnlineStocks
    {
        [JsonProperty("storename")]
        public string StoreName { get; set; }
        [JsonProperty("stocks")]
        public int Stock { get; set; }
        public string ErrorMessage { get; set; }
    }
}
