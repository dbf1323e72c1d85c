/*
 * Stores a URL under a caller-chosen Id in a SQLite table named WebUrl after the class.
 */
using SQLite;

namespace TALRIVIA.Models
{
    public class WebUrl
    {
        public string Url
        {
            get;set;
        }
        [PrimaryKey]
        public int Id
        {
            get; set;
        }
    }
}
