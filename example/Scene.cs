/*
 * Builds a scene by hand, sends Start to every object but the prefab, then runs frames of half a
 * second and prints what the barrel, spears, rig and sounds report. Spears are found in scene-list
 * order, so spears[0] is the hand-made child spear and later entries are copies the barrel
 * spawned.
 */
#:project ../src/Assembly-CSharp.csproj
#:property ImplicitUsings=disable
// Plays the engine's part over the stand-in in stubs/UnityEngine: builds a scene, starts every script, runs frames.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using static UnityEngine.MonoBehaviour;

GameObject scriptedSounds = new GameObject( "ScriptedSounds" );
scriptedSounds.AddComponent<AudioSource>();
SoundSystem sounds = scriptedSounds.AddComponent<SoundSystem>();
// Each public field gets a clip named after it, so every printed line names the field that was
// played.
foreach( FieldInfo clip in typeof( SoundSystem ).GetFields() ) clip.SetValue( sounds, new AudioClip { name = clip.Name } );
WhaleCharacter whale = new GameObject( "Whale" ).AddComponent<WhaleCharacter>();
// At x = 10 its one-unit box misses the barrel's box at (0, 1, 0): 10 * 2 > 1 + 1.
whale.transform.position = new Vector3( 10, 0, 0 );
GameObject prefab = new GameObject( "SpearPrefab" );
prefab.AddComponent<Spear>();
// Instantiate copies every component after the Transform, so spawned spears carry this Collider.
prefab.AddComponent<Collider>();
SpearBarrel barrel = new GameObject( "Barrel" ).AddComponent<SpearBarrel>();
barrel.gameObject.AddComponent<Collider>();
barrel.transform.position = new Vector3( 0, 1, 0 );
barrel.m_SpearPrefab = prefab;
barrel.m_maxNumberOfSpears = 8;
new GameObject( "Spear" ).AddComponent<Spear>().transform.SetParent( barrel.transform );
CameraRigControllerAssignment rig = new GameObject( "CameraRig" ).AddComponent<CameraRigControllerAssignment>();
rig.m_numberOfControllersCharging = 2;
rig.m_CurrentCharges = 15;

// The prefab is an asset: no script runs on it, and it is not counted.
GameObject[] Scene() { return Object.FindObjectsOfType<GameObject>().Where( obj => obj != prefab ).ToArray(); }
Spear[] Spears() { return Object.FindObjectsOfType<Spear>().Where( spear => spear.gameObject != prefab ).ToArray(); }
// Scene() is read once per frame, so objects spawned during a frame get their first Update in the
// next frame.
void Frame() { Time.deltaTime = 0.5f; foreach( GameObject obj in Scene() ) obj.SendMessage( "Update" ); }

foreach( GameObject obj in Scene() ) obj.SendMessage( "Start" );
Frame(); Frame(); Frame();
Spear[] spears = Spears();
print( "Spears: " + spears.Length + "; barrel at " + barrel.GetBarrelLocation() + "; can respawn: " + barrel.GetNumberOfSpearsCanPotentiallyRespawn() );
print( "Spawned spear in barrel: " + barrel.IsObjectCollidingWithBarrel( spears[1].gameObject ) + "; whale in barrel: " + barrel.IsObjectCollidingWithBarrel( whale.gameObject ) );
print( "Rig charges after 1.5 s: " + rig.m_CurrentCharges );
spears[1].SetIsHeld( false );
int frames = 0;
// Runs frames until Destroy takes the released spear out of the scene list.
for( ; Spears().Contains( spears[1] ); frames++ ) Frame();
print( "Released spear gone after " + frames + " frames; rig charges: " + rig.m_CurrentCharges );
spears[2].OnCollisionEnter( new Collision { transform = whale.transform } );
spears[3].OnCollisionEnter( new Collision { transform = barrel.transform } );
sounds.PlayHoldingHarpoon();
sounds.PlayHarpoonFire();
sounds.PlayHitSucces();
sounds.PlayWhaleFire();
sounds.PlayShipHit();
