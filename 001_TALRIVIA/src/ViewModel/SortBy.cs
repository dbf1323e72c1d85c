/*
 * Lists sort choices with fixed numeric values; All is zero, so an unset SortBy is All.
 */
namespace TALRIVIA.ViewModel {
	public enum SortBy {
		All = 0,
		Accepted = 1,
		Assigned = 2,
		Completed = 3,
		Closed = 4
	}
}
