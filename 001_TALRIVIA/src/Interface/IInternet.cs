/*
 * Declares an awaitable check whose boolean result implementers decide; how connectivity is
 * detected is left entirely to them.
 */
using System.Threading.Tasks;

namespace TALRIVIA.Interface {
	public interface IInternet {
		Task<bool> CheckConnectivity();
	}
}
