/*
 * Builds test police cars from bare GameObjects laid out along z at a given x. It then advances
 * the stub engine in 0.05-second steps and prints a report once per simulated second. Each report
 * gives one car's position, its map-icon changes, the number of PatrolOfficer objects and whether
 * it is still in the scene, plus a second car's position.
 */
using System;
using UnityEngine;

public class Example
{
	/// <summary>
	/// Every helper object sits at the car's x with a small z offset, so positions stay measurable.
	/// The agent, obstacle, collider and Alert_Eyes start off, so any later enabling shows up in
	/// tests.
	/// </summary>
	public static PoliceVehicle_Behaviour Car (string name, PoliceVehicle_Behaviour.CarState state, float x)
	{
		var Body = Part (x, 0);
		Body.name = name;
		Body.AddComponent<NavMeshAgent> ().enabled = false;
		Body.AddComponent<NavMeshObstacle> ().enabled = false;
		Body.AddComponent<BoxCollider> ().enabled = false;
		Body.AddComponent<AudioSource> ();
		Body.AddComponent<hoMove> ();
		Body.AddComponent<MapMarker> ();
		var Car = Body.AddComponent<PoliceVehicle_Behaviour> ();
		Car.Car_State = state;
		Car.Alert_Eyes = Part (x, 0);
		Car.Alert_Eyes.SetActive (false);
		Car.Eyes = Part (x, 0);
		Car.Horse = Part (x, 1);
		Car.Horse.AddComponent<Animation> ();
		Car.Tyres = new [] { Part (x, -1), Part (x, 1) };
		Array.ForEach (Car.Tyres, T => T.AddComponent<Animator> ());
		Car.SittingEnemies = new [] { Part (x, 0) };
		Car.G_Pos = new [] { Part (x, -2), Part (x, 2), Part (x, 0) };
		Car.Guard = new GameObject ("Guard");
		Car.Guard.AddComponent<NavMeshAgent> ();
		Car.Guard.AddComponent<Enemy_Behaviour> ();
		// Taking Guard out of Engine.Scene keeps Engine.Step from ticking it and GameObject.Find
		// from returning it, while the car still holds the reference.
		Engine.Scene.Remove (Car.Guard);
		Car.C_Icon = new [] { new Sprite { name = "Red" }, new Sprite { name = "Blue" } };
		// Three waypoints forming a 6-unit square with the start point; for x = 40 they are
		// (40,6), (46,6) and (46,0).
		Car.MovementPos = new [] { Part (x, 6), Part (x + 6, 6), Part (x + 6, 0) };
		return Car;
	}
	static GameObject Part (float x, float z)
	{
		var P = new GameObject ("Part");
		P.transform.position = new Vector3 (x, 0, z);
		return P;
	}
	public static void Main ()
	{
		new GameObject ("Player");
		var Police = Car ("PoliceCar", PoliceVehicle_Behaviour.CarState.Stand_By, 9);
		var Patrol = Car ("PatrolCar", PoliceVehicle_Behaviour.CarState.Moving, 40);
		string Icons = "";
		// 400 steps of 0.05 s cover 20 simulated seconds, and every 20th step closes one reported
		// second.
		for (int i = 1; i <= 400; i++)
		{
			Engine.Step (0.05f);
			// A null sprite adds a lone space, and EndsWith skips a name already at the end, so
			// only changes are recorded.
			string Icon = " " + Police.GetComponent<MapMarker> ().markerSprite?.name;
			if (!Icons.EndsWith (Icon)) Icons += Icon;
			if (i % 20 == 0)
			{
				Console.WriteLine ($"{i / 20} s: police {Police.transform.position:0.0}, icon{Icons}, officers {Engine.Scene.FindAll (G => G.name == "PatrolOfficer").Count}, in scene {Engine.Scene.Contains (Police.gameObject)}; patrol {Patrol.transform.position:0.0}");
				// Restarting from the current icon makes the next report open with the icon
				// carried over.
				Icons = Icon;
			}
		}
	}
}
