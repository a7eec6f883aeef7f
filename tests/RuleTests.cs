/*
 * Checks the rules the jobs rest on: spawning, flicks and fingers. Each test starts without the
 * tutorial, goes to the game and watches pucks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on: spawning, flicking, fingers.
public class RuleTests : Play
{
	[Fact]
	public void SpawnerPicksByWeightAndKeepsEachTypeUnderItsCap()
	{
		Start(iTutorial: false);
		// With the plain puck's chance at 0, only flaming pucks spawn.
		game.ballSpawnerPhone.SetLocalChance("Puck", 0.0f);
		ToGame();
		Wait(5.0f);
		Assert.Equal("FlamingPuck", Pucks.Single().tag);
	}

	[Fact]
	public void SpawnPointsAreFarFromPucksAndTheIntervalMovesToTheFinal()
	{
		Start(iTutorial: false);
		ToGame();
		Wait(2.5f);
		Assert.Equal(2, Pucks.Length);
		Wait(8.0f);
		// After 8 s more, three pucks sit at x -1.5, 0 and 1.5.
		Assert.Equal(new[] { -1.5f, 0.0f, 1.5f }, Pucks.Select(p => p.transform.position.x).OrderBy(x => x));
		Start(iTutorial: false);
		// With no time to the final interval, a third puck appears by 2.5 s.
		game.ballSpawnerPhone.initialToFinalTime = 0.0f;
		ToGame();
		Wait(2.5f);
		Assert.Equal(3, Pucks.Length);
	}

	[Fact]
	public void FlickCountsOnlyTheLastTenthOfASecond()
	{
		Start(iTutorial: false);
		ToGame();
		Host.Touch(1, 170, 480);
		Wait(0.1f);
		Host.Touch(1, 170, 560);
		// The drag is followed by 0.3 s without movement before the lift, so the flick gives the
		// puck no speed.
		Wait(0.3f);
		Host.Lift(1);
		Wait(1.0f / 60.0f);
		Assert.Equal(0.0f, Pucks.Single().GetComponent<Rigidbody>().velocity.magnitude, 3);
	}

	[Fact]
	public void FingersFromIdFiveOnAreIgnored()
	{
		Start(iTutorial: false);
		ToGame();
		// A finger with id 5 neither moves the puck nor shows a glow.
		Host.Touch(5, 170, 480);
		Wait(0.1f);
		Host.Touch(5, 170, 700);
		Wait(0.1f);
		Assert.Equal(0.0f, Pucks.Single().transform.position.z);
		Assert.Empty(GameObject.FindGameObjectsWithTag("FingerGlow"));
	}
}
