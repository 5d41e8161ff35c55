// Stand-in for Photon's ExitGames.Client.Photon namespace: the project names it only in `using` lines
// and aliases its Utility type (nothing of Utility is called).
namespace ExitGames.Client.Photon
{
	public static class Utility
	{
	}
}
