/*
 * Base enemy component declaring the State enum of enemy kinds, with a single value.
 */
using UnityEngine;

public class EnemyCommonBehaviour : MonoBehaviour 
{
	public enum State
	{
		Knife_Or_Rod
	};
}
