/*
 * Enemy whose Alert_Me coroutine re-aims its NavMeshAgent at the Player object's current position
 * every frame, without end.
 */
using UnityEngine;
using System.Collections;

public class Enemy_Behaviour : EnemyCommonBehaviour 
{
	public State EnemyType;
	IEnumerator Alert_Me()
	{
		GameObject Player = GameObject.Find ("Player");
		while (true)
		{
			this.gameObject.GetComponent<NavMeshAgent> ().SetDestination (Player.transform.position);
			yield return null;
		}
	}
}
