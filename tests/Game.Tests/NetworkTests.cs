using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The client's own NetworkManager against the stand-in server: the rule behind the jobs that no job test reaches, the server's
	// clock going on with the frames between two looks at the server (the job tests move it on the server and look again).
	[Collection("Player")]
	public class NetworkTests : GameTest
	{
		public NetworkTests() : base(new GameServerHost()) { }

		[Fact]
		public void ServerTimeAdvancesWithTheFrames()
		{
			// The client syncs with the server once; after that, only the frames move its clock
			// on.
			GameServerHost.Wait<bool>(cb => NetworkManager.UpdateNetworkSystem(cb));
			DateTime before = NetworkManager.GetNetworkDateTime();

			Player.Run(30f);

			// Thirty seconds of frames must give thirty seconds of server time, compared to the
			// whole second.
			Assert.Equal(30, (NetworkManager.GetNetworkDateTime() - before).TotalSeconds, 0);
		}
	}
}
