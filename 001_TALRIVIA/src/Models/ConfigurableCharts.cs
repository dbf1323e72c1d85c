/*
 * Stores a chart name and an on/off flag in conf_charts. It has no JSON mapping.
 */
using SQLite;

namespace TALRIVIA.Models
{
    [Table("conf_charts")]
    public class ConfigurableCharts
    {
        /// <summary>
        /// SQLite assigns the id on insert.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        [Column("conf_charts_id")]
        public int ConfChartsID { get; set; }

        [Column("chart")]
        public string ChartName { get; set; }
        
        [Column("IsOn")]
        public bool IsOn { get; set; }
    }
}
