/*
 * Drives a police car that either idles or loops through waypoints on the nav mesh until the
 * player comes near, then chases, parks and releases foot guards. Start sets up the NavMeshAgent
 * and tyre animations from Car_State, and only for an object named "PoliceCar" starts the
 * half-second player poll. Alert hands movement from hoMove to the agent and sets IsAlert 0.55
 * seconds later. From then on, Update steers toward the player until within 4 units. It then turns
 * the car into a carving obstacle, spawns guards and destroys the car after 15 seconds.
 */
using UnityEngine;
using System.Collections;

public class PoliceVehicle_Behaviour : MonoBehaviour 
{
	public enum CarState
	{
		Stand_By,Moving
	};
	NavMeshAgent CarNav = null; 
	bool IsAlert = false;
	public GameObject Player;
	/// <summary>
	/// Set once the car parks beside the player; it ends the chase branch in Update and the marker
	/// flashing loop.
	/// </summary>
	bool Reached=false;
	public GameObject Alert_Eyes;
	public GameObject Guard;
	public GameObject Eyes;
	public GameObject Horse;
	public GameObject[] MovementPos;
	public GameObject[] G_Pos;
	public GameObject[] Tyres;
	public GameObject[] SittingEnemies;
	public Sprite[] C_Icon;
	/// <summary>
	/// Makes the tyre re-enabling run only on the first chase frame outside parking range.
	/// </summary>
	bool Once=false;
	private GameObject[] Guards;
	/// <summary>
	/// Index into MovementPos of the waypoint the agent is heading to.
	/// </summary>
	private int Num=0;
	public AudioClip Siren;
	public CarState Car_State;
	// Use this for initialization
	void Start () 
	{
		Player = GameObject.Find ("Player");
		 CarNav = this.gameObject.GetComponent<NavMeshAgent>();
	
		// Objects with any other name never poll; they chase only if Alert is called on them.
		if(this.gameObject.name=="PoliceCar")
		{
		
			StartCoroutine(DetectPlayer());
		}
		if(Car_State==CarState.Moving)
		{
			foreach(GameObject T in Tyres)
			{
				T.GetComponent<Animator>().enabled=true;
			}
			if(MovementPos.Length!=0)
			{
				CarNav.enabled=true;
				CarNav.SetDestination(MovementPos[0].transform.position);
				CarNav.speed=3f;
			}
		
		}
		else
		{
			foreach(GameObject T in Tyres)
			{
				T.GetComponent<Animator>().enabled=false;
			}

		}
	
		CarNav = this.gameObject.GetComponent<NavMeshAgent>();
		// Stand_By cars keep their agent but with zero speed, so they hold position.
		if (Car_State ==  CarState.Stand_By) 
		{
			CarNav.speed = 0;
		}
		if (Constants.isSoundOn ()) {
			this.gameObject.GetComponent<AudioSource> ().Play ();
		}

	}
	
	// Update is called once per frame
	void Update () 
	{
		if (IsAlert && !Reached) 
		{
		
			CarNav.SetDestination(Player.transform.position);
			// A zero distance is not treated as arrival, so the car does not park on a frame where
			// the path has no length yet.
			if(CarNav.remainingDistance<=0)
			{
				return;
			}
			if (CarNav.remainingDistance <= 4) 
			{
				
				CarNav.enabled=false;
				this.gameObject.GetComponent<BoxCollider> ().enabled = true;
				Reached = true;
				Alert_Eyes.SetActive(false);
				this.gameObject.GetComponent<NavMeshAgent> ().enabled = false;
				// The agent is off before the obstacle is on, and carving starts 0.75 seconds
				// later through ActiveCarve.
				this.gameObject.GetComponent<NavMeshObstacle> ().enabled = true;
				Invoke ("ActiveCarve", 0.75f);
				foreach(GameObject Sit in SittingEnemies)
				{
					Sit.SetActive(false);
				}
				Horse.GetComponent<Animation> ().wrapMode = WrapMode.Once;
				Horse.GetComponent<Animation> ().Play("horse_sniff");

				// One guard per G_Pos entry, spawned at that point as a Knife_Or_Rod enemy and
				// started in Alert_Me.
				Guards=new GameObject[G_Pos.Length];
				for(int i=0;i<=G_Pos.Length-1;i++)
				{
					
					Guards[i] =  Instantiate(Guard,G_Pos[i].transform.position,Quaternion.identity);
					Guards[i].GetComponent<Enemy_Behaviour>().EnemyType=EnemyCommonBehaviour.State.Knife_Or_Rod;
					Guards[i].GetComponent<Enemy_Behaviour>().StartCoroutine("Alert_Me");
					Guards[i].name="PatrolOfficer";
				}
				foreach(GameObject T in Tyres)
				{
					T.GetComponent<Animator>().enabled=false;
				}
				StopCoroutine(RedBlue_Icon());
				Destroy(this.gameObject,15f);
			}
			else if(!Once)
			{
				foreach(GameObject T in Tyres)
				{
					T.GetComponent<Animator>().enabled=true;
				}
				Once=true;
			}
		}
		else if(Car_State == CarState.Moving)
		{
			if(MovementPos.Length!=0)
			{
				// Waiting for pathPending to clear stops a stale distance from skipping a
				// waypoint.
				if(CarNav.isActiveAndEnabled && !CarNav.pathPending && CarNav.remainingDistance<1)
				{
					// Waypoints cycle: with three entries Num runs 0, 1, 2, then back to 0.
					if(Num+1<= MovementPos.Length-1)
					{
						Num=Num+1;
						CarNav.SetDestination(MovementPos[Num].transform.position);
					}
					else
					{
						Num=0;
						CarNav.SetDestination(MovementPos[0].transform.position);
					}
				}
				
			}
		}
	}
	void ActiveCarve()
	{
		this.gameObject.GetComponent<NavMeshObstacle> ().carving = true;
	}
	public void Alert()
	{
		Horse.GetComponent<Animation> ().Play("horse_trot");
		// hoMove is stopped and disabled so only the agent moves the car from here on.
		this.gameObject.GetComponent<hoMove> ().Stop ();
		this.gameObject.GetComponent<hoMove> ().enabled = false;
		CarNav.enabled = true;
		foreach(GameObject T in Tyres)
		{
			T.GetComponent<Animator>().enabled=true;
		}
		CarNav.SetDestination (Player.transform.position);
		CarNav.speed = 6;
		CarNav.stoppingDistance = 3;
		Alert_Eyes.SetActive(true);
		if(Eyes!=null)
		{
		Eyes.SetActive(false);
		}
		// The agent already heads for the player now, but Update takes over steering only once
		// IsAlert becomes true.
		StartCoroutine (AlertNow ());
		StartCoroutine (RedBlue_Icon ());
	}
	IEnumerator DetectPlayer()
	{
		yield return new WaitForSeconds (0.5f);
	
		if(Vector3.Distance(this.gameObject.transform.position,Player.transform.position)<10)
		{												
			Alert();
		}
		// Polls every half second until the player has been found or IsAlert is set.
		else if (!IsAlert) 
		{
			StartCoroutine (DetectPlayer ());
		}
	}

	IEnumerator AlertNow()
	{
		yield return new WaitForSeconds (0.55f);
		IsAlert = true;
	
	}
	/// <summary>
	/// Swaps the map marker between C_Icon[0] and C_Icon[1] every 0.25 seconds, restarting itself
	/// until Reached is set.
	/// </summary>
	IEnumerator RedBlue_Icon()
	{
		this.gameObject.GetComponent<MapMarker> ().markerSprite = C_Icon [0];
		yield return new WaitForSeconds (0.25f);
		this.gameObject.GetComponent<MapMarker> ().markerSprite = C_Icon [1];
		yield return new WaitForSeconds (0.25f);
		if (!Reached) {
			StartCoroutine (RedBlue_Icon ());
		}

	}
}
