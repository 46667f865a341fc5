using UnityEngine;

// Responsible for holding spears, making sure some number of spears are always present in the barrel for the player to pick up
public class SpearBarrel : MonoBehaviour 
{
	public GameObject m_SpearPrefab;
	public int m_numberOfSpearsToHaveAtStart = 5;
	public int m_maxNumberOfSpears = 5;
	private Vector3 m_SpearBarrelPosition;
	private Quaternion m_SpearBarrelRotation;
	private Collider m_SpearBarrelCollider;
	private int m_numberOfSpearsCanPotentiallyRespawn;
	private int m_numberOfSpearsToSpawn;

	/// <summary>
	/// Counts only direct children that hold a Spear; deeper descendants are ignored.
	/// </summary>
	private int CalcHowManySpearsPresentlyInsideThis()
	{
		int numberOfSpearsPresentlyInsideThis = 0;

		int size = transform.childCount;
		for( int i = 0; i < size; i++ ) 
		{
			Transform child = transform.GetChild(i);

			Spear spear = child.GetComponent<Spear>();
			if( spear != null )
			{
				numberOfSpearsPresentlyInsideThis++;
			}
		}

		return numberOfSpearsPresentlyInsideThis;
	}
	
	private GameObject SpawnSpearAtBarrelOrigin()
	{
		if( m_SpearPrefab == null )
		{
			print ( "FAILED TO SPAWN SPEAR: Prefab not initialized!");
			return null;
		}
		// No parent is passed, so spawned spears are not children and are not counted by
		// CalcHowManySpearsPresentlyInsideThis.
		GameObject newSpear = Object.Instantiate(m_SpearPrefab, transform.position, transform.rotation) as GameObject;
		if( newSpear == null ) {
			print ( "FAILED TO SPAWN SPEAR!!!");
		}
		
		return newSpear;
	}
	
	// Use this for initialization
	void Start () 
	{
		m_SpearBarrelPosition = transform.position;
		m_SpearBarrelRotation = transform.rotation;
		m_SpearBarrelCollider = gameObject.GetComponent<Collider>();

		int numberOfSpearsPresentlyInsideThis = CalcHowManySpearsPresentlyInsideThis ();

		// Example: 5 wanted with 2 already inside gives 3 to spawn. More inside than wanted clamps
		// to 0.
		m_numberOfSpearsToSpawn = m_numberOfSpearsToHaveAtStart - numberOfSpearsPresentlyInsideThis; // Not counting considering spears already out that shouldn't respawn until picked up...
		if( m_numberOfSpearsToSpawn < 0 ) {
			m_numberOfSpearsToSpawn = 0;
		}

		// The barrel holds the spears inside plus those it spawns; the rest up to the maximum can respawn.
		m_numberOfSpearsCanPotentiallyRespawn = m_maxNumberOfSpears - numberOfSpearsPresentlyInsideThis - m_numberOfSpearsToSpawn;
		if( m_numberOfSpearsCanPotentiallyRespawn < 0 ) {
			m_numberOfSpearsCanPotentiallyRespawn = 0;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Update position and rotation of barrel
		// Refreshed every frame so the getters report where the barrel is now.
		m_SpearBarrelPosition = transform.position;
		m_SpearBarrelRotation = transform.rotation;
		
		// Spawn new spears
		if( m_numberOfSpearsToSpawn > 0 )
		{
			// Spawning happens only on the first Update after Start; zeroing the count afterwards
			// stops it repeating.
			for( int i = 0; i < m_numberOfSpearsToSpawn; i++ ) 
			{
				SpawnSpearAtBarrelOrigin();
			}
			
			m_numberOfSpearsToSpawn = 0;
		}
	}

	public Vector3 GetBarrelLocation()
	{
		return m_SpearBarrelPosition;
	}

	public Quaternion GetBarrelRotation()
	{
		return m_SpearBarrelRotation;
	}

	public bool IsObjectCollidingWithBarrel( GameObject obj )
	{
		// Returns false when either object lacks a collider.
		if (!m_SpearBarrelCollider) 
		{
			return false;
		}

		Collider collider = obj.GetComponent<Collider> ();
		if (!collider) 
		{
			return false;
		}

		// Axis-aligned bounds are compared, so this can report overlap where the shapes themselves
		// do not touch.
		return m_SpearBarrelCollider.bounds.Intersects (collider.bounds);
	}

	public int GetNumberOfSpearsCanPotentiallyRespawn()
	{
		return m_numberOfSpearsCanPotentiallyRespawn;
	}
}
