/*
 * Holds a work-order decline: a reason id, a free-text comment, the engineer and the group work
 * order.
 */
namespace TALRIVIA.ViewModel
{
    public class VMDeclineReason
    {
        public string AdditionalComment { get; set; }
        public int ReasonId { get; set; }
        public int AssignEngineerId { get; set; }
        public int GroupWoId { get; set; }
    }
}
