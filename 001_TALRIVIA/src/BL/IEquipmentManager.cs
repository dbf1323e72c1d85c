using TALRIVIA.ViewModel;
using System.Collections.Generic;

namespace TALRIVIA.BL
{
    /// <summary>
    /// The equipment business layer as the equipment list screen sees it.
    /// </summary>
    public interface IEquipmentManager
    {
        List<VMEquipmentListing> GetEquipmentList(VMFilterCriteria filterCriteria);
    }
}
