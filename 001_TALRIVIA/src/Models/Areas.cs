/*
 * Holds one selectable area. It has no Table, Column or JsonProperty attributes, so sqlite-net and
 * Json.NET use the class and property names as they are.
 */
namespace TALRIVIA.Models
{
    public class Areas
    {
        [SQLite.PrimaryKeyAttribute]
        public int Id { get; set; }
        public int DefaultServiceArea { get; set; }
        public string AreaName { get; set; }
        public bool IsSelected { get; set; }
    }
}
