/*
 * Declares a callback that returns a chosen status by name and id.
 */
namespace TALRIVIA.Droid.TALRIVIA.Interfaces
{
    internal interface ISetClosedStatus
    {
        void SelectedStatusCallback(string name, int id);
    }
}
