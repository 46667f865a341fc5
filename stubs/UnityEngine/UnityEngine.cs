// A plain stand-in for the Unity engine, the host that loads the scripts; the engine itself is not rebuilt.
// It holds only what the scripts, the example and the tests call: a scene list, no physics loop, no renderer, no sound device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		public static implicit operator bool( Object obj )
		{
			return obj != null;
		}

		public static void Destroy( Object obj )
		{
			GameObject.s_Scene.Remove( obj as GameObject );
		}

		// Copies a GameObject with its scripts and their field values, as the engine copies a prefab.
		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation )
		{
			GameObject copy = new GameObject( original.name + "(Clone)" );
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach( Component component in ((GameObject)original).m_Components.Skip( 1 ) )
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.m_Components.Add( clone );
			}
			return copy;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.s_Scene.SelectMany( obj => obj.m_Components.Prepend<Object>( obj ) ).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> s_Scene = new List<GameObject>();
		internal List<Component> m_Components = new List<Component>();

		public GameObject( string name )
		{
			this.name = name;
			AddComponent<Transform>();
			s_Scene.Add( this );
		}

		public Transform transform { get { return (Transform)m_Components[0]; } }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			m_Components.Add( component );
			return component;
		}

		public T GetComponent<T>()
		{
			return m_Components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find( string name )
		{
			return s_Scene.Find( obj => obj.name == name );
		}

		// Calls the method, private or not, on each of the object's scripts that has it.
		public void SendMessage( string methodName )
		{
			foreach( Component component in m_Components.ToArray() )
			{
				component.GetType().GetMethod( methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic )?.Invoke( component, null );
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		public static void print( object message )
		{
			Console.WriteLine( message );
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = new Quaternion { w = 1 };
		private List<Transform> m_Children = new List<Transform>();

		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild( int index )
		{
			return m_Children[index];
		}

		public void SetParent( Transform parent )
		{
			parent.m_Children.Add( this );
		}
	}

	// A box of one unit a side at its object's position.
	public class Collider : Component
	{
		public Bounds bounds { get { return new Bounds { center = transform.position, size = new Vector3( 1, 1, 1 ) }; } }
	}

	public class Collision
	{
		public Transform transform;
	}

	public class AudioClip : Object
	{
	}

	// There is no sound device: it writes what it would play.
	public class AudioSource : Component
	{
		public void PlayOneShot( AudioClip clip, float volumeScale )
		{
			Console.WriteLine( "Played " + clip.name + " at volume " + volumeScale );
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3( float x, float y, float z )
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public bool Intersects( Bounds other )
		{
			return Math.Abs( center.x - other.center.x ) * 2 <= size.x + other.size.x
				&& Math.Abs( center.y - other.center.y ) * 2 <= size.y + other.size.y
				&& Math.Abs( center.z - other.center.z ) * 2 <= size.z + other.size.z;
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Random
	{
		private static System.Random s_Random = new System.Random();

		public static float Range( float min, float max )
		{
			return min + (float)s_Random.NextDouble() * (max - min);
		}
	}
}
