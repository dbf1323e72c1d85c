/*
 * Pairs an equipment type and a manufacturer, each by id and name, with a model name.
 */
namespace TALRIVIA.ViewModel
{
    public class VMEQModelReference
    {
        public string EQTypeName { get; set; }
        public string ManufaturerName { get; set; }
        public int EQTypeId { get; set; }
        public int ManufaturerId { get; set; }
        public string EqModelName { get; set; }
    }
}
