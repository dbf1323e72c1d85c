namespace TALRIVIA.Droid.TALRIVIA.Classes
{
    /// <summary>
    /// A PM task handed back by the task and inventory-part task dialogs through
    /// SaveTaskInterface / SaveInvPartsTaskInterface.
    /// </summary>
    public class VMTask
    {
    }
}
