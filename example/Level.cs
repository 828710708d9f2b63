// One level of the game, set up as a scene file would.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the whole level in its constructor; Run and the tests drive or inspect the objects it
/// keeps in these fields.
/// </summary>
public class Level {
	public LandingHelper[] helpers;
	public AirplaneController player;
	public GameObject world, smoke, fire, parachute;
	public BalloonSpawner spawner;
	public F18FollowPlayer escort;
	public F18Kamikaze kamikaze;
	public F18ParachuteMissile parachuteMissile;
	public MissileAttacker missileAttacker;
	public F18Attacker attacker;
	public F18Missile missile;
	public CameraController camera;
	public Material sky = new(), exploded = new();

	public Level ()
	{
		// Scene keeps its objects, invokes and clock in statics, so clearing first stops each new
		// Level, as in every test, from inheriting the last one's objects.
		Scene.Clear();
		// Ground: the 20000 by 20000 box centred at y -5 has its top at y 0, and being made first
		// it is the first BoxCollider FindObjectOfType returns.
		Make(new(0, -5, 0), null, new(20000, 10, 20000));
		// Helper i sits at (0, 700 - 100i, 1000i - 7000), except that helper 0 has x 200: helper 0
		// is (200, 700, -7000) and helper 7 is (0, 0, 0).
		helpers = Enumerable.Range(0, 8).Select(i => Make(new(i == 0 ? 200 : 0, 700 - 100 * i, 1000 * i - 7000)).AddComponent<LandingHelper>()).ToArray();
		world = Make();
		world.AddComponent<LandingGuide>().Set("_helpers", helpers);

		// The balloon prefab hangs under an inactive holder, so it is never activeInHierarchy and
		// Scene neither finds nor steps it.
		var balloon = Make(default, Make(active: false).transform, new(10, 10, 10));
		balloon.AddComponent<Renderer>();
		// FreezeAll makes Simulate zero its velocity each step; a burst shows as constraints going
		// back to 0, which Run's last event checks.
		balloon.AddComponent<Rigidbody>().Set("centerOfMass", new Vector3(0, 5, 0)).Set("constraints", RigidbodyConstraints.FreezeAll);
		balloon.AddComponent<BalloonSetUp>().Set("_materials", new[] { "red", "yellow", "blue" }.Select(n => new Material { name = n }).ToArray());
		// The mask's only set bit is 8, the layer the plane is given below.
		balloon.AddComponent<BallonBehaviour>().Set("_layer", new LayerMask { value = 1 << 8 }).movement = true;
		spawner = Make().AddComponent<BalloonSpawner>().Set("_balloonPrefab", balloon).Set("_amount", 10)
			.Set("_min", new Vector3(-20, -300, -100)).Set("_max", new Vector3(20, -300, 100));

		// The escort and the missile start within the airliner's box.
		var plane = Make(helpers[0].transform.position, null, new(150, 20, 150));
		// Smoke, fire, the jet and the missile are parented to this transform, so moving the plane
		// carries them by the same offset.
		var at = plane.transform;
		plane.layer = 8;
		player = plane.AddComponent<AirplaneController>();
		player.aerodynamics = new();
		smoke = Make(default, at);
		fire = Make(default, at, active: false);
		plane.AddComponent<FireOnTheCabin>().Set("_smoke", smoke.AddComponent<ParticleSystem>())
			.Set("_fire", fire.AddComponent<ParticleSystem>()).Set("_startFire", 30f);

		missileAttacker = Make(new(300, 250, -1500), null, new(20, 10, 20), true).AddComponent<MissileAttacker>();
		missileAttacker.gameObject.tag = "Target";
		missileAttacker.cinematic = Path(new(300, 400, -2000), new(300, 300, -1700));
		// The kamikaze, escort and parachute missile share this one jet; the kamikaze starts
		// disabled while the escort runs, and the tests expect the parachute event to swap them.
		kamikaze = Fighter<F18Kamikaze>(at.position + new Vector3(60, 10, 50), at).Set("_target", missileAttacker);
		kamikaze.enabled = false;
		var f18 = kamikaze.gameObject;
		escort = f18.AddComponent<F18FollowPlayer>().Set("_target", Make().transform).Set("_speed", 2f).Set("_sideOffset", 60f);
		parachute = Make(default, f18.transform, active: false);
		parachuteMissile = f18.AddComponent<F18ParachuteMissile>().Set("_followPlayer", escort).Set("_kamikaze", kamikaze)
			.Set("_missileAttacker", missileAttacker).Set("_parachute", parachute.AddComponent<ParachuteSetUp>());

		// At speed 150 and 0.02 s a step the group moves 3 units per step, as the attacker test
		// checks.
		var group = Make().AddComponent<GoToTartget>().Set("speed", 150f);
		attacker = Fighter<F18Attacker>(default, group.transform);
		attacker.gameObject.tag = "Target";
		var shot = Make(at.position + new Vector3(0, -10, 0), at, new(4, 4, 8), true);
		missile = shot.AddComponent<F18Missile>().Set("_target", attacker).Set("_particle", Make(default, shot.transform, active: false));
		missile._cinematic = Path(new(0, 800, -3000), new(0, 600, -2500));
		attacker.Set("_missile", missile);

		camera = world.AddComponent<CameraController>();
		// Select's index is cast to ParamType, so _Glow gets value 0 and _Tint value 1; the tests
		// read _Glow back as the float 0.4 and _Tint as white.
		world.AddComponent<ChangeMaterial>().Set("_settings", new[] { "_Glow", "_Tint" }.Select((param, type) => new ChangeMaterial.MaterialSetting()
			.Set("_material", sky).Set("_param", param).Set("_paramType", (ChangeMaterial.MaterialSetting.ParamType)type).Set("_floatValue", 0.4f)).ToArray());
		world.AddComponent<ChangeRenderSettings>();
		world.AddComponent<LightningAnim>();
		world.AddComponent<WaterAnim>();
	}

	public BallonBehaviour[] Spawn ()
	{
		spawner.gameObject.SendMessage("SpawnBalloons");
		return spawner.GetComponentsInChildren<BallonBehaviour>();
	}

	/// <summary>
	/// Each frame moves the plane 0.0003 of the way from helper 0 to helper 7, (-0.06, -0.21, 2.1),
	/// then steps 0.02 s; from z -7000 it passes z 0 after about 3334 frames, some 67 s.
	/// </summary>
	public void Run ()
	{
		var balloons = Spawn();
		var plane = player.transform;
		Func<string>[] events = [
			() => $"fog {RenderSettings.fog}, glow {sky.GetFloat("_Glow")}, turbulency {player.aerodynamics.turbulency}, balloons at {spawner.transform.position}: "
				+ string.Join(" ", balloons.Select(b => b.renderer.material.name)),
			() => Shader.GetGlobalFloat("_Brightness") is > 0 and var light ? $"lightning {light}" : null,
			() => fire.activeSelf ? $"fire, turbulency {player.aerodynamics.turbulency}" : null,
			() => missile.transform.parent == null ? $"missile shot, camera at {camera.transform.position}" : null,
			() => attacker.gameObject.activeInHierarchy ? null : "attacker exploded",
			() => parachute.activeSelf ? $"parachute out, escort at {escort.transform.position} turns kamikaze" : null,
			() => missileAttacker.gameObject.activeSelf ? null : "kamikaze hit its target",
			() => balloons.Any(b => b.rigidbody.constraints == 0) ? "balloon burst" : null
		];
		for (int frame = 1; plane.position.z < 0; frame++) {
			plane.position += (helpers[7].transform.position - helpers[0].transform.position) * 0.0003f;
			if (frame == 2500)
				parachuteMissile.PlayEvent();
			Scene.Step(0.02f);
			for (int i = 0; i < events.Length; i++)
				if (events[i]?.Invoke() is string text) {
					Console.WriteLine($"{frame / 50f,4:F1} s  {text}");
					// Nulling the entry makes each event print once; the ?. skips it on later
					// frames.
					events[i] = null;
				}
		}
		Console.WriteLine($"landed, water at {Shader.GetGlobalFloat("_TimeInput"):F2}");
	}

	static GameObject Make (Vector3 position = default, Transform parent = null, Vector3? box = null, bool trigger = false, bool active = true)
	{
		var gameObject = new GameObject { activeSelf = active };
		gameObject.transform.position = position;
		// Position goes in before the parent; this Transform keeps world positions, so attaching a
		// parent does not shift the object.
		gameObject.transform.parent = parent;
		if (box is { } size)
			gameObject.AddComponent<BoxCollider>().Set("size", size).Set("isTrigger", trigger);
		return gameObject;
	}

	T Fighter<T> (Vector3 position, Transform parent) where T : MonoBehaviour, new()
	{
		// Each fighter gets a 20x10x20 trigger box, a child Renderer as its body, which the tests
		// take as element 0, and an inactive explosion child.
		var f18 = Make(position, parent, new(20, 10, 20), true);
		return f18.AddComponent<T>().Set("_renderers", new[] { Make(default, f18.transform).AddComponent<Renderer>() })
			.Set("_explosion", Make(default, f18.transform, active: false)).Set("_explodedF18", exploded);
	}

	static CameraPath Path (params Vector3[] points) =>
		Make().AddComponent<CameraPath>().Set("points", points.Select(p => Make(p).transform).ToArray()).Set("time", 3f);
}
