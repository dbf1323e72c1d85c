/*
 * Carries the result of accepting a work order, with an untyped payload in Data.
 */
namespace TALRIVIA.ViewModel
{
    public class VMAcceptWorkOrder
    {
        public bool IsAccepted { get; set; }
        public bool IsOnline { get; set; }
        public string Message { get; set; }
        public object Data { get; set; }
    }
}
