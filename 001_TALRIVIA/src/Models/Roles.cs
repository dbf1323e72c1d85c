/*
 * Maps the Roles table, a single column of role names with no declared key.
 */
using System;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("Roles")]
    public class Roles
    {
        public String RoleName
        {
            get; set;
        }
    }
}
