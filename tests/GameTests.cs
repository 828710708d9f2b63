/*
 * Plays short stretches of the Scene at 0.02 s a step and checks each behaviour through the fields
 * Level exposes. Inheriting Level means xUnit's fresh instance per test rebuilds the scene. The
 * tests force events directly, by moving the player, writing private fields with Set, toggling
 * components or calling SendMessage, instead of flying the whole approach.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays a new level.
public class GameTests : Level {

	static void Play (float seconds = 0.02f)
	{
		// Play() is exactly one step; Play(n) steps until the float sum reaches n, about n / 0.02
		// steps.
		for (var t = 0f; t < seconds; t += 0.02f) Scene.Step(0.02f);
	}

	static void Near (Vector3 expected, Vector3 actual, float tolerance = 0.01f) =>
		Assert.True((expected - actual).magnitude < tolerance);

	[Fact]
	public void BalloonsDriftOnlyWithMovement ()
	{
		var balloons = Spawn();
		foreach (var b in balloons) b.rigidbody.constraints = 0;
		balloons[1].movement = false;
		Play();
		Assert.NotEqual(Vector3.zero, balloons[0].rigidbody.velocity);
		Assert.Equal(Vector3.zero, balloons[1].rigidbody.velocity);
	}

	[Fact]
	public void BalloonBurstsOnlyWhenHitFromItsLayers ()
	{
		var balloon = Spawn()[0];
		Play();
		// At the origin the balloon overlaps only the ground box, whose layer 0 is outside the
		// mask, so it must stay frozen; the plane, on layer 8, bursts it.
		balloon.transform.position = Vector3.zero;
		Play();
		Assert.Equal(RigidbodyConstraints.FreezeAll, balloon.rigidbody.constraints);
		player.transform.position = Vector3.zero;
		Play();
		Assert.True(balloon.rigidbody.constraints == 0 && balloon.rigidbody.velocity.y > 5);
	}

	[Fact]
	public void BalloonTakesOneOfItsColours ()
	{
		var balloons = Spawn();
		Play();
		var colours = balloons.Select(b => b.renderer.material.name).ToHashSet();
		Assert.True(colours.Count > 1 && colours.All(c => "red yellow blue".Contains(c)));
	}

	[Fact]
	public void SpawnReplacesTheBalloonsOnTheGround ()
	{
		// The first BoxCollider is the ground; raising its top to y 50 should put the balloons at
		// -300 + 50, and a second Spawn must still yield exactly ten.
		Object.FindObjectOfType<BoxCollider>().transform.position += Vector3.up * 50;
		Spawn();
		Assert.Equal(10, Spawn().Count(b => b.transform.parent == spawner.transform && b.transform.position.y == -250));
	}

	[Fact]
	public void BalloonFieldStands300AboveTheSeventhHelper ()
	{
		Play();
		// helpers[6] is (0, 100, -1000), so the field should stand at (0, 400, -1000).
		Assert.Equal(helpers[6].transform.position + Vector3.up * 300, spawner.transform.position);
	}

	[Fact]
	public void MaterialSettingsApplyAtStartAndFromTheMenu ()
	{
		Play();
		Assert.Equal(Color.white, sky.GetColor("_Tint"));
		sky.SetFloat("_Glow", 0);
		world.SendMessage("Apply");
		Assert.Equal(0.4f, sky.GetFloat("_Glow"));
	}

	[Fact]
	public void FogFollowsLevelFogWhilePlaying ()
	{
		App.Quality.LevelFog = false;
		Play();
		App.Quality.LevelFog = true;
		Assert.False(RenderSettings.fog);
		world.SendMessage("Apply");
		Assert.True(RenderSettings.fog);
	}

	[Fact]
	public void AttackerFliesAtThePlayerAndLeadsIt ()
	{
		Play();
		var group = Object.FindObjectOfType<GoToTartget>();
		var toPlayer = (player.transform.position - new Vector3(1000, 600, 5000)).normalized;
		// Speed 150 times 0.02 s gives 3 units from the start point toward the player.
		Near(new Vector3(1000, 600, 5000) + toPlayer * 3, group.transform.position);
		Near(group.transform.position + toPlayer * 200, group.InterceptPosition(2));
	}

	[Fact]
	public void MissileEventExplodesTheAttackerOnce ()
	{
		var body = attacker.GetComponentsInChildren<Renderer>()[0];
		Play(1);
		// With the player 1500 behind the attacker, at 0.7 s the missile must still be on the
		// plane and the attacker alive.
		player.transform.position = attacker.transform.position + new Vector3(0, 0, -1500);
		Play(0.7f);
		Assert.True(missile.transform.parent != null && attacker.gameObject.activeInHierarchy);
		Play(5.1f);
		Near(new(0, 600, -2500), camera.transform.position);
		Assert.False(attacker.gameObject.activeInHierarchy || missile.gameObject.activeSelf);
		Assert.True(body.material == exploded && body.rigidbody.velocity.magnitude > 0);
		attacker.Explode();
		// A second Explode must not add another Rigidbody to the body.
		Assert.Single(body.GetComponentsInChildren<Rigidbody>());
	}

	[Fact]
	public void EscortHoldsItsOffsetsFromThePlayersPointOnTheGuidesNextLine ()
	{
		var a = helpers[1].transform.position;
		var b = helpers[2].transform.position;
		// Helpers 1 and 2 meet midway at (0, 550, -5500); the player is 100 to the side and the
		// escort should settle 60 to the side.
		player.transform.position = (a + b) * 0.5f + new Vector3(100, 0, 0);
		Play(10);
		Near((a + b) * 0.5f + new Vector3(60, 0, 0), escort.transform.position, 0.1f);
	}

	[Fact]
	public void ParachuteEventHandsTheEscortToTheKamikaze ()
	{
		Play();
		parachuteMissile.PlayEvent();
		Play(2.2f);
		Assert.True(escort.enabled && !parachute.activeSelf);
		Play(1.2f);
		Assert.True(!escort.enabled && kamikaze.enabled && parachute.activeSelf);
		Near(new(300, 300, -1700), camera.transform.position);
	}

	[Fact]
	public void KamikazeExplodesOnlyItsTargetOnce ()
	{
		var body = kamikaze.GetComponentsInChildren<Renderer>()[0];
		Play();
		Assert.True(missileAttacker.gameObject.activeSelf);
		escort.enabled = false;
		kamikaze.enabled = true;
		Play(3);
		Assert.True(!missileAttacker.gameObject.activeSelf && body.material == exploded);
		kamikaze.Explode();
		Assert.Single(body.GetComponentsInChildren<Rigidbody>());
	}

	[Fact]
	public void FireStartsOnTheCabinAfterItsTime ()
	{
		Play(29.9f);
		Assert.True(smoke.activeSelf && !fire.activeSelf && player.aerodynamics.turbulency == 0.25f);
		Play(0.2f);
		Assert.True(!smoke.activeSelf && fire.activeSelf && player.aerodynamics.turbulency == 1);
	}

	[Fact]
	public void LightningBlinksAfterItsDelay ()
	{
		Shader.SetGlobalFloat("_Brightness", 0);
		// With a fixed 1 s delay and 0.2 s blink, the readings at 0.9, 1.1 and 1.3 s fall before,
		// inside and after the flash.
		world.GetComponent<LightningAnim>().Set("_minDelay", 1f).Set("_maxDelay", 1f).Set("_minBlink", 0.2f).Set("_maxBlink", 0.2f);
		Play(0.9f);
		Assert.Equal(0, Shader.GetGlobalFloat("_Brightness"));
		Play(0.2f);
		Assert.Equal(0.5f, Shader.GetGlobalFloat("_Brightness"));
		Play(0.2f);
		Assert.Equal(0, Shader.GetGlobalFloat("_Brightness"));
	}

	[Fact]
	public void WaterTimeRunsAndWrapsPastOne ()
	{
		// At 0.5 per second the value nears 1 by 1.9 s and wraps to about 0.05 by 2.1 s.
		world.GetComponent<WaterAnim>().Set("_speed", 0.5f);
		Play(1.9f);
		Assert.InRange(Shader.GetGlobalFloat("_TimeInput"), 0.9f, 1);
		Play(0.2f);
		Assert.InRange(Shader.GetGlobalFloat("_TimeInput"), 0, 0.1f);
	}

	[Fact]
	public void CameraPlaysTheQueuedPathsInTurn ()
	{
		CameraController.Enqueue(missile._cinematic);
		CameraController.Enqueue(missileAttacker.cinematic);
		Play(1.5f);
		// Each path takes 3 s, so 1.5 s is midway on the first and 4.5 s midway on the second; the
		// tolerance of 8 allows for step timing.
		Near(new(0, 700, -2750), camera.transform.position, 8);
		Play(3);
		Near(new(300, 350, -1850), camera.transform.position, 8);
	}
}
