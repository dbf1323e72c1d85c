/*
 * Plain in-memory model combining a task's name, limits, reading and outcome with its procedure
 * name and number and the work order ids it belongs to. It has no SQLite or JSON attributes, so
 * any mapping uses the property names.
 */
namespace TALRIVIA.Models
{
    public class PmTask
    {
        public int Mtask_id { get; set; }
        public int Corp_id { get; set; }
        public string Mttasknam { get; set; }
        public string MttaskDescription { get; set; }
        public int Tasknum { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
        public string Reading { get; set; }
        public int Outcome { get; set; }
        public string OutcomeDescription { get; set; }
        public int TaskWoId { get; set; }
        public int Sequence { get; set; }
        public int FailureWOCount { get; set; }
        public int TaskLocalWoId { get; set; }
        public double EstHours { get; set; }
        public string MProcName { get; set; }
        public string MProcNum { get; set; }
        public bool IsDescription { get; set; }
    }
}
