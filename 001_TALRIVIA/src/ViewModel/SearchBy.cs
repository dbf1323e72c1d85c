/*
 * Lists search scopes with fixed numeric values; All is zero, so an unset SearchBy is All.
 */
namespace TALRIVIA.ViewModel {
	public enum SearchBy {
		All = 0,
		Location = 1,
		Campus = 2,
		Building = 3,
		Wings = 4,
		Floor = 5,
		Room = 6,
		Space = 7
	}
}
