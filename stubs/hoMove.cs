// Stand-in for hoMove, a bought path mover.
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public void Stop ()
	{
		StopAllCoroutines ();
	}
}
