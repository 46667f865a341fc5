/*
 * Plays one-shot sound effects for harpoon, hit, whale and ship events through the AudioSource on
 * this object. Each clip plays at a random volume, so repeated sounds vary. Start has to run
 * before any Play method, because the source is cached there.
 */
using UnityEngine;

public class SoundSystem : MonoBehaviour 
{
	public AudioClip holdingHarpoon;
	public AudioClip harpoonFire;
	public AudioClip hitSuccess;

	public AudioClip whaleFire;
	public AudioClip shipHit;

	private AudioSource source;

	private float volLowRange = .5f;
    private float volHighRange = 1.0f;

	// Use this for initialization
	void Start () 
	{
		// The source is looked up once and shared by every Play method.
		source = GetComponent<AudioSource>();
	}

	public void PlayHoldingHarpoon()
	{
		// The float Random.Range includes both ends, so volumes fall between 0.5 and 1.0.
		// PlayOneShot lets overlapping clips sound together.
		float vol = Random.Range (volLowRange, volHighRange);
		source.PlayOneShot (holdingHarpoon, vol);
	}

	public void PlayHarpoonFire()
	{
		float vol = Random.Range (volLowRange, volHighRange);
		source.PlayOneShot (harpoonFire, vol);
	}

	public void PlayHitSucces()
	{
		float vol = Random.Range (volLowRange, volHighRange);
		source.PlayOneShot (hitSuccess, vol);
	}

	public void PlayWhaleFire()
	{
		float vol = Random.Range (volLowRange, volHighRange);
		source.PlayOneShot (whaleFire, vol);
	}

	public void PlayShipHit()
	{
		float vol = Random.Range (volLowRange, volHighRange);
		source.PlayOneShot (shipHit, vol);
	}
}
