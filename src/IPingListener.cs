/*
 * Ping callbacks: a reachability response on success, or an error message.
 */
using RalneVan.Reachability;

namespace RalneVan.Android
{
	public interface IPingListener {

		void OnPingSucceeded(IPingResponse response);

		void OnPingFailed(string errorMessage);

	}
}
