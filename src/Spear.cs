/*
 * Tracks a released spear's lifetime and damages whales on impact. After SetIsHeld(false), Update
 * accumulates time and destroys the spear after m_SecondsBeforeDie seconds. If the spear collides
 * with an object carrying a WhaleCharacter, it deals random damage, plays the hit sound found on
 * ScriptedSounds, and destroys itself.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class Spear : MonoBehaviour {
	private float m_SecondsAliveSincePlayerLetGo;
	public float m_SecondsBeforeDie = 20.0f;
	private bool m_Held = true;
	private float m_minimumDamage = 5.0f;
	private float m_maximumDamage = 10.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if( !m_Held )
		{
			// The timer only advances while the spear is not held. Holding it again pauses the
			// timer but does not reset it.
			m_SecondsAliveSincePlayerLetGo += Time.deltaTime;

			if( m_SecondsAliveSincePlayerLetGo >= m_SecondsBeforeDie )
			{
				Destroy(gameObject);
			}
		}
	}

	public void SetIsHeld( bool held )
	{
		m_Held = held;
	}

	public void OnCollisionEnter(Collision collision)
	{
		print("Spear entered collision");
		Transform collidedWithTransform = collision.transform;
		if( collidedWithTransform == null )
		{
			print("WHY THE HELL IS THE TRANSFORM *#&$ING NULL!?!?");
		}
		// GetComponent checks only the hit transform itself, not its parents or children.
		WhaleCharacter whale = collidedWithTransform.GetComponent<WhaleCharacter>();
		if( whale != null )
		{
			print("Spear hit whale!");
			float damageAmount = Random.Range(0.0f, 1.0f);

			// Damage is scaled from 5 to 10. For example, a roll of 0.5 gives 5 + 5 × 0.5 = 7.5.
			whale.GotHitBySpear( m_minimumDamage + (m_maximumDamage - m_minimumDamage)*damageAmount );

			GameObject.Find("ScriptedSounds").GetComponent<SoundSystem>().PlayHitSucces();
			Destroy(gameObject);
		}
	}

	private bool GetIsHeld()
	{
		return m_Held;
	}
}
