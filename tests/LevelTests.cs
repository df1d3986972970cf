/*
 * Checks the buttons of the small Help and Error levels, the seat panel layout reached through
 * Error's retry, and the fireball component's flight and explosion.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Game
{
	[Fact]
	public void HelpCancelLoadsHome()
	{
		Load("Help");
		Run(0.1);
		Tap("btnCancel");
		Until(() => Loaded("Home"));
	}

	[Fact]
	public void ErrorRetryLoadsPokerAndCancelLoadsWelcome()
	{
		Load("Error");
		Run(0.1);
		Tap("btnRetry");
		Until(() => Loaded("Poker"));
		GameObject seat = ((scenePoker)GameObject.Find("Poker").GetComponent("scenePoker")).playerPanel[8];
		Assert.Equal("pnlPlayer8", seat.name);
		Assert.Equal("btnSit8", seat.transform.parent.name);
		Load("Error");
		Run(0.1);
		Tap("btnCancel");
		Until(() => Loaded("Welcome"));
	}

	[Fact]
	public void FireballFliesAndExplodesOnATrigger()
	{
		Load("Welcome");
		GameObject explosion = new GameObject("explosion");
		fireball ball = new GameObject("fireball").AddComponent<fireball>();
		ball.explosion = explosion.transform;
		Run(0.5);
		Assert.InRange(ball.transform.position.z, -3.3f, -2.7f);
		Assert.Equal(0f, ball.transform.position.x);
		// The trigger places a copy of the explosion at the ball's z. The ball is gone after one
		// more frame, while the copy outlasts one second and is gone by 1.4 seconds.
		ball.OnTriggerEnter(null);
		GameObject copy = GameObject.Find("explosion(Clone)");
		Assert.Equal(ball.transform.position.z, copy.transform.position.z);
		Host.Frame();
		Assert.False(ball.gameObject.activeInHierarchy);
		Run(1.0);
		Assert.True(copy.activeInHierarchy);
		Run(0.4);
		Assert.False(copy.activeInHierarchy);
	}
}
