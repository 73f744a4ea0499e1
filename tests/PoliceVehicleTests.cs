/*
 * xUnit tests that build cars with Example.Car and advance the stub engine in fixed 0.05-second
 * steps, checking visible outcomes. The constructor runs before every test and clears the static
 * scene. It also turns sound back on and recreates the Player at the origin, because Engine.Scene
 * and Constants.SoundOn keep their values between tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static PoliceVehicle_Behaviour.CarState;

public class PoliceVehicleTests
{
	public PoliceVehicleTests ()
	{
		Engine.Scene.Clear ();
		Constants.SoundOn = true;
		new GameObject ("Player");
	}
	static void Run (float seconds)
	{
		// Float rounding of t may add one extra step, so Run gives roughly, not exactly, the
		// requested time.
		for (float t = 0; t < seconds; t += 0.05f) Engine.Step (0.05f);
	}

	[Fact]
	public void Standing_By ()
	{
		var Car = Example.Car ("Car", Stand_By, 5);
		Run (1);
		Constants.SoundOn = false;
		var Quiet = Example.Car ("Car", Stand_By, -5);
		Run (1);
		// A standing-by car should have speed 0, its first tyre's Animator off and its sound
		// playing. The car built after sound was switched off should stay silent.
		Assert.Equal ((0f, false, true, false), (Car.GetComponent<NavMeshAgent> ().speed, Car.Tyres[0].GetComponent<Animator> ().enabled, Car.GetComponent<AudioSource> ().isPlaying, Quiet.GetComponent<AudioSource> ().isPlaying));
	}

	[Fact]
	public void Patrol ()
	{
		var Car = Example.Car ("Car", Moving, 20);
		string Seen = "";
		// Run(0.05f) in the increment does one step per iteration, so the loop covers 15 s. Seen
		// records each newly reached waypoint index without repeats, and it must begin 0,1,2,0,1.
		for (int i = 0; i < 300; i++, Run (0.05f))
		{
			int Near = System.Array.FindIndex (Car.MovementPos, P => Vector3.Distance (P.transform.position, Car.transform.position) < 1);
			if (Near >= 0 && !Seen.EndsWith ("" + Near)) Seen += Near;
		}
		Assert.StartsWith ("01201", Seen);
	}

	[Fact]
	public void Detection ()
	{
		// Only the police car at x = 9.9 near the Player should raise Alert_Eyes. The one at -10
		// and the non-police car at 5 should not.
		var Cars = new[] { Example.Car ("PoliceCar", Stand_By, 9.9f), Example.Car ("PoliceCar", Stand_By, -10), Example.Car ("Car", Stand_By, 5) };
		Run (1);
		Assert.Equal (new[] { true, false, false }, Cars.Select (C => C.Alert_Eyes.activeSelf));
	}

	[Fact]
	public void Chase_And_Arrival ()
	{
		var Car = Example.Car ("PoliceCar", Stand_By, 9);
		var Marker = Car.GetComponent<MapMarker> ();
		// The first icon must show at 0.7 s and the second by 0.95 s.
		Run (0.7f);
		Assert.Same (Car.C_Icon[0], Marker.markerSprite);
		Run (0.25f);
		Assert.Same (Car.C_Icon[1], Marker.markerSprite);
		// Waits up to 2 s for the collider to come on before taking the stopped position.
		for (int i = 0; i < 40 && !Car.GetComponent<BoxCollider> ().enabled; i++) Run (0.05f);
		var Stopped = Car.transform.position;
		var Officers = Engine.Scene.FindAll (G => G.name == "PatrolOfficer");
		Assert.Equal (Car.G_Pos.Select (P => P.transform.position), Officers.Select (G => G.transform.position));
		Run (0.3f);
		var Icon = Marker.markerSprite;
		Run (1);
		// The car must have stopped within 4 units of the origin and stayed put. It must also have
		// kept its icon, lowered Alert_Eyes and have the horse playing horse_sniff.
		Assert.Equal ((true, Stopped, Icon, false, true), (Stopped.Length () < 4, Car.transform.position, Marker.markerSprite, Car.Alert_Eyes.activeSelf, Car.Horse.GetComponent<Animation> ().IsPlaying ("horse_sniff")));
		Assert.All (Officers, G => Assert.True (G.transform.position.Length () < 7));
		// The car must still be in the scene about 15.8 s later and gone one second after that.
		Run (13.5f);
		Assert.Contains (Car.gameObject, Engine.Scene);
		Run (1);
		Assert.DoesNotContain (Car.gameObject, Engine.Scene);
	}
}
