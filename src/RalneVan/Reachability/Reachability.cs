/*
 * Declares checks of network availability and of reaching hosts, plus an empty ping response.
 */
namespace RalneVan.Reachability
{
	public interface IReachabilityManager
	{
		bool IsNetworkAvailable();

		bool IsBratetorReachable();

		bool IsHostReachable(string url);
	}

	public interface IPingResponse
	{
	}
}
