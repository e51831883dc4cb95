// Stand-in for Unity (UnityEngine): Social, the platform's sign-in and achievements (Game Center / Google Play games). No platform
// service is here: the local user's sign-in always answers "not signed in", and the achievements screen shows nothing.
using System;

namespace UnityEngine
{
	public static class Social
	{
		public static readonly LocalUser localUser = new LocalUser();

		public static void ShowAchievementsUI()
		{
		}
	}

	public sealed class LocalUser
	{
		public bool authenticated => false;

		public void Authenticate(Action<bool> callback)
		{
			callback(false);
		}
	}
}
