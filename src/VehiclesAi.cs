/*
 * Moves a NavMeshAgent between randomly chosen patrol points and pauses a random number of seconds
 * at each one. Start schedules the first pick unless the enemy is static. Update then stops the
 * agent near the current point and schedules the next pick, or keeps steering toward that point.
 */
using UnityEngine;

public class VehiclesAi : MonoBehaviour {
	public float patrolspeed = 1.5f;
	public float patrolPointDist =  3f;
	public Transform[] AllDestinations;
	NavMeshAgent navAgent;
	Transform currentDest;
	bool getInDestSelection;
	public AnimationClip[] StaticAnimations;
	public int patrolPointLeastDelay;
	public int patrolPointMostDelay;
	public bool playerDead;
	int myHealth;
	int index;
	GameObject target;
	bool doTurn;
	public GameObject firePos;
	public bool isStaticEnemy;
	float myTimer ;
	// Use this for initialization
	void Start () {
		playerDead = false;
		myHealth = 3;
		if(!isStaticEnemy)
		{
			// A zero-delay Invoke still runs on a later frame, so until then Update sees a null
			// currentDest and returns early.
			Invoke ("SelectFirstDest",0);
		}
		navAgent = gameObject.GetComponent<NavMeshAgent>();
		navAgent.speed = patrolspeed;
		index = 0;
		doTurn = false;
		myTimer = 0;
	}
	
	// Update is called once per frame
	void Update () {
		target = GameObject.Find("Player");
		
		if(doTurn)
		{
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position), Time.deltaTime*3);
			transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0f);
		}
		// A static enemy has no destination to drive to.
		if(currentDest == null)
		{
			return;
		}
		if(Vector3.Distance (transform.position,currentDest.position) <= patrolPointDist && getInDestSelection)
		{

				// The int overload of Random.Range excludes its upper bound, so delays of 2 and 5
				// give a 2, 3 or 4 second pause.
				Invoke ("SelectFirstDest",Random.Range(patrolPointLeastDelay,patrolPointMostDelay));
				// Clearing the flag stops later frames inside the radius from queuing more picks
				// until SelectFirstDest sets it again.
				getInDestSelection = false;
				navAgent.Stop(true);

		}
		else 
		if(Vector3.Distance (transform.position,currentDest.position)>patrolPointDist)
		{
			navAgent.Resume();
			navAgent.speed = patrolspeed;
			navAgent.destination = currentDest.position;
			doTurn = false;
		}

		
	}

	void SelectFirstDest()
	{
		// The int Random.Range is exclusive at the top, so the index always falls inside the
		// array.
		currentDest = AllDestinations[Random.Range (0,AllDestinations.Length)];
		getInDestSelection = true;
	}



}
