// Stand-in for Steamworks.NET's SteamFriends: with no Steam client here, asking it anything fails as Steamworks
// does when it is not initialized.
using System;

namespace Steamworks
{
	public static class SteamFriends
	{
		public static string GetPersonaName()
		{
			throw new InvalidOperationException("Steamworks is not initialized.");
		}
	}
}
