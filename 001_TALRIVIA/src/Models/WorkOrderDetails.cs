/*
 * Groups the equipment, work-order type and procedure lists for a work order; each list is null
 * until set.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
	public class WorkOrderDetails
	{
		public List<EquipmentInventory> ControlNo { get; set; }
		public List<WOType> WorkOrderType { get; set; }
		public List<Procedure> Procedures { get; set; }
	}
}
