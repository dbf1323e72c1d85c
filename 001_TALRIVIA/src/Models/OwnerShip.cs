/*
 * Maps the local ownership table. With no JsonProperty attributes, Newtonsoft uses the C# property
 * names, not the column names, for any JSON.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
        [Table("ownership")]
        public class OwnerShip
        {
            [PrimaryKey]
            [AutoIncrement]
            [Column("ownership_id")]
            public int OwnerShipId { get; set; }

            [Column("ownership_descr")]
            public string OwnerShipDescription { get; set; }
            [Column("corp_id")]
            public int ServiceAreaId { get; set; }
       
            [Column("active")]
            public bool IsActive { get; set; }
        }
    
}
