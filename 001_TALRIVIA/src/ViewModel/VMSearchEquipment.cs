/*
 * Holds an equipment search text and the service area id to search in.
 */
namespace TALRIVIA.ViewModel
{
    public class VMSearchEquipment
    {
        public string SearchText { get; set; }
        public int ServiceArea { get; set; }
    }
}
