/*
 * Xunit tests that drive the scripts directly: each test builds its objects, sends Start and
 * Update by hand with a chosen deltaTime, and checks console output, spear counts and fields. The
 * scene list is static and never cleared, so objects from earlier tests remain, and tests compare
 * spear counts before and after instead of using absolute numbers.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

public class JobTests
{
	StringWriter m_Output = new StringWriter();

	public JobTests()
	{
		// Xunit makes a new instance per test, so each test reads only its own output; Console is
		// global, which is why parallel runs are turned off.
		Console.SetOut( m_Output );
	}

	static void Frame( Component script, float deltaTime )
	{
		Time.deltaTime = deltaTime;
		script.gameObject.SendMessage( "Update" );
	}

	/// <summary>
	/// Includes the prefab's spear and any spears left by earlier tests.
	/// </summary>
	static Spear[] Spears()
	{
		return UnityEngine.Object.FindObjectsOfType<Spear>();
	}

	static SpearBarrel Barrel( int spearsInside, GameObject prefab )
	{
		GameObject obj = new GameObject( "Barrel" );
		obj.AddComponent<Collider>();
		for( int i = 0; i < spearsInside; i++ )
		{
			new GameObject( "Spear" ).AddComponent<Spear>().transform.SetParent( obj.transform );
		}
		// The script is added and started only after the child spears and the collider exist.
		SpearBarrel barrel = obj.AddComponent<SpearBarrel>();
		barrel.m_SpearPrefab = prefab;
		barrel.m_maxNumberOfSpears = 8;
		obj.SendMessage( "Start" );
		return barrel;
	}

	[Fact]
	public void BarrelFillsItselfOnceWhereItIs()
	{
		GameObject prefab = new GameObject( "SpearPrefab" );
		prefab.AddComponent<Spear>();
		SpearBarrel barrel = Barrel( 2, prefab );
		barrel.transform.position = new Vector3( 1, 2, 3 );
		int before = Spears().Length;
		Assert.Equal( new Vector3(), barrel.GetBarrelLocation() );
		Frame( barrel, 0.1f );
		Frame( barrel, 0.1f );
		Assert.Equal( new Vector3( 1, 2, 3 ), barrel.GetBarrelLocation() );
		Assert.Equal( 3, Spears().Length - before );
		// New objects are appended to the scene list, so skipping the earlier count leaves just
		// the three spawned spears.
		Assert.All( Spears().Skip( before ), spear => Assert.Equal( new Vector3( 1, 2, 3 ), spear.transform.position ) );
		Assert.Equal( 3, barrel.GetNumberOfSpearsCanPotentiallyRespawn() );

		// Nine spears inside is more than the maximum of eight; the test expects no spawn and no
		// respawn capacity.
		SpearBarrel full = Barrel( 9, prefab );
		before = Spears().Length;
		Frame( full, 0.1f );
		Assert.Equal( before, Spears().Length );
		Assert.Equal( 0, full.GetNumberOfSpearsCanPotentiallyRespawn() );

		SpearBarrel empty = Barrel( 0, null );
		Frame( empty, 0.1f );
		Assert.Contains( "FAILED TO SPAWN SPEAR: Prefab not initialized!", m_Output.ToString() );
		Assert.Equal( before, Spears().Length );
	}

	[Fact]
	public void BarrelSaysWhatOverlapsIt()
	{
		SpearBarrel barrel = Barrel( 0, null );
		GameObject near = new GameObject( "Near" );
		// Near sits at (0.5, 0.5, 0) and the barrel at the origin: 0.5 * 2 = 1 ≤ 2 on x and y, so
		// the boxes touch; Apart is 1.5 * 2 = 3 > 2 away on z.
		near.AddComponent<Collider>().transform.position = new Vector3( 0.5f, 0.5f, 0 );
		GameObject apart = new GameObject( "Apart" );
		apart.AddComponent<Collider>().transform.position = new Vector3( 0, 0, 1.5f );
		SpearBarrel bare = new GameObject( "Bare" ).AddComponent<SpearBarrel>();
		bare.gameObject.SendMessage( "Start" );
		Assert.True( barrel.IsObjectCollidingWithBarrel( near ) );
		Assert.False( barrel.IsObjectCollidingWithBarrel( apart ) );
		Assert.False( barrel.IsObjectCollidingWithBarrel( new GameObject( "NoCollider" ) ) );
		// Bare has no Collider, and the test expects it to report no overlap.
		Assert.False( bare.IsObjectCollidingWithBarrel( near ) );
	}

	[Fact]
	public void ReleasedSpearTimesOutAndHoldingPausesTheClock()
	{
		Spear spear = new GameObject( "Spear" ).AddComponent<Spear>();
		spear.m_SecondsBeforeDie = 1.0f;
		spear.SetIsHeld( false );
		Frame( spear, 0.5f );
		spear.SetIsHeld( true );
		Frame( spear, 5.0f );
		spear.SetIsHeld( false );
		// With a one-second limit, only released time counts: 0.5 + 0.25 = 0.75 keeps the spear,
		// and the next 0.25 reaches 1.0 and destroys it; the 5 s while held is ignored.
		Frame( spear, 0.25f );
		Assert.Contains( spear, Spears() );
		Frame( spear, 0.25f );
		Assert.DoesNotContain( spear, Spears() );
	}

	[Fact]
	public void SpearHitsTheWhaleAndNothingElse()
	{
		GameObject sounds = new GameObject( "ScriptedSounds" );
		sounds.AddComponent<AudioSource>();
		sounds.AddComponent<SoundSystem>().hitSuccess = new AudioClip { name = "hitSuccess" };
		sounds.SendMessage( "Start" );
		WhaleCharacter whale = new GameObject( "Whale" ).AddComponent<WhaleCharacter>();
		Spear missed = new GameObject( "Spear" ).AddComponent<Spear>();
		Spear hit = new GameObject( "Spear" ).AddComponent<Spear>();
		missed.OnCollisionEnter( new Collision { transform = sounds.transform } );
		Assert.DoesNotContain( "Played", m_Output.ToString() );
		hit.OnCollisionEnter( new Collision { transform = whale.transform } );
		Assert.Contains( "Played hitSuccess", m_Output.ToString() );
		// The accepted range allows hit damage between 5 and 10.
		Assert.InRange( whale.m_Health, 90.0f, 95.0f );
		Assert.Contains( missed, Spears() );
		Assert.DoesNotContain( hit, Spears() );

		whale.m_Health = 100.0f;
		whale.GotHitBySpear( 7.5f );
		Assert.Equal( 92.5f, whale.m_Health );
	}

	[Fact]
	public void SoundBoardPlaysEachClipOnce()
	{
		GameObject obj = new GameObject( "Sounds" );
		obj.AddComponent<AudioSource>();
		SoundSystem sounds = obj.AddComponent<SoundSystem>();
		foreach( FieldInfo clip in typeof( SoundSystem ).GetFields() )
		{
			clip.SetValue( sounds, new AudioClip { name = clip.Name } );
		}
		obj.SendMessage( "Start" );
		sounds.PlayHoldingHarpoon();
		sounds.PlayHarpoonFire();
		sounds.PlayHitSucces();
		sounds.PlayWhaleFire();
		sounds.PlayShipHit();
		string[] played = m_Output.ToString().Split( '\n', StringSplitOptions.RemoveEmptyEntries );
		// Each line reads "Played <clip> at volume <v>", so word 1 is the clip name and word 4 the
		// volume.
		Assert.Equal( new[] { "holdingHarpoon", "harpoonFire", "hitSuccess", "whaleFire", "shipHit" }, played.Select( line => line.Split( ' ' )[1] ) );
		Assert.All( played, line => Assert.InRange( float.Parse( line.Split( ' ' )[4] ), 0.5f, 1.0f ) );
	}

	[Fact]
	public void RigRechargesPerControllerAndDropsPartialProgress()
	{
		CameraRigControllerAssignment rig = new GameObject( "Rig" ).AddComponent<CameraRigControllerAssignment>();
		rig.m_numberOfControllersCharging = 2;
		rig.m_CurrentCharges = 18;
		rig.gameObject.SendMessage( "Start" );
		Frame( rig, 1.0f );
		// With two controllers charging, one second adds one charge, and two more seconds end at
		// 20, not 21.
		Assert.Equal( 19, rig.m_CurrentCharges );
		Frame( rig, 1.0f );
		Frame( rig, 1.0f );
		Assert.Equal( 20, rig.m_CurrentCharges );

		rig.m_CurrentCharges = 10;
		Frame( rig, 0.75f );
		rig.m_numberOfControllersCharging = 0;
		Frame( rig, 0.1f );
		rig.m_numberOfControllersCharging = 2;
		Frame( rig, 0.5f );
		// 0.75 s and then 0.5 s would pass one second, but the frame with no controllers in
		// between drops the partial progress, so the count stays at 10.
		Assert.Equal( 10, rig.m_CurrentCharges );
	}
}
