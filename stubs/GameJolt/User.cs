// Stand-in for the GameJolt API's user: signing in calls back at once, with no network; it succeeds only when both
// the name and the token are non-empty.
using System;

namespace GameJolt.API.Objects
{
	public class User
	{
		readonly string name;
		readonly string token;

		public User(string name, string token)
		{
			this.name = name;
			this.token = token;
		}

		public void SignIn(Action<bool> signedInCallback = null, Action<bool> userFetchedCallback = null, bool rememberMe = false)
		{
			bool signedIn = !string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(token);
			if (signedInCallback != null)
			{
				signedInCallback(signedIn);
			}
			if (userFetchedCallback != null)
			{
				userFetchedCallback(signedIn);
			}
		}
	}
}
