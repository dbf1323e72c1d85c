/*
 * Describes one PM procedure with its number, interval texts and estimated hours. EstHours is a
 * double here, while VMEquipment keeps it as text.
 */
namespace TALRIVIA.ViewModel
{
    public class VMPMProcedure
    {
        public int PMProcedureId { get; set; }
        public int ProcedureId { get; set; }
        public string ProcedureName { get; set; }
        public string ProcedureNo { get; set; }
        public string Interval { get; set; }
        public double EstHours { get; set; }
        public int MtSchedEqmFqID { get; set; }
        public string MInterval { get; set; }
    }
}
