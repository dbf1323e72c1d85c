/*
 * Integer-backed choices for search scope, status filters and sort direction; in SortingBy,
 * Priority is declared first but holds value 2.
 */
namespace TALRIVIA.Droid.TALRIVIA.Classes
{
    public enum SearchBy
    {
        All = 0,
        Location = 1,
        Campus = 2,
        Building = 3,
        Wings = 4,
        Floor = 5,
        Room = 6,
        Space = 7
    }

    public enum SortBy
    {
        All = 0,
        Accepted = 1,
        Assigned = 2,
        Completed = 3,
        Closed = 4
    }

    public enum SortingBy
    {
        Priority = 2,
        Asecnding = 0,
        Descending = 1
    }
}
