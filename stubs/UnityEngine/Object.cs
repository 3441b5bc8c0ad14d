// Stand-in for the Unity engine, which can't be had here: objects, components and the hierarchy,
// written from what the game's scripts and the host call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		internal virtual bool destroyed
		{
			get { return false; }
		}

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==( Object a, Object b )
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if( aNull || bNull )
			{
				return aNull && bNull;
			}
			return (object)a == (object)b;
		}

		public static bool operator !=( Object a, Object b )
		{
			return !( a == b );
		}

		public override bool Equals( object o )
		{
			return base.Equals( o );
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Only a GameObject can be cloned in this stub, since a Component fails the cast; Unity
		/// also clones a component's object and returns the copied component.
		/// </summary>
		public static Object Instantiate( Object original )
		{
			return Engine.Clone( (GameObject)original );
		}

		/// <summary>
		/// Destroying a component removes its whole GameObject in this stub, whereas Unity removes
		/// only that component.
		/// </summary>
		public static void Destroy( Object obj )
		{
			Engine.Destroy( obj as GameObject ?? ( (Component)obj ).gameObject );
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		// A prefab: this object and its children are not in the scene until instantiated.
		public bool isPrefab;
		internal bool active = true;
		internal bool isDestroyed;
		internal readonly List<Component> components = new List<Component>();

		public GameObject( string name )
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add( this );
		}

		internal override bool destroyed
		{
			get { return isDestroyed; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Transform transform
		{
			get { return (Transform)components[ 0 ]; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy ); }
		}

		internal bool inScene
		{
			get { return transform.parent == null ? !isPrefab : transform.parent.gameObject.inScene; }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add( component );
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>( bool includeInactive = false )
		{
			List<T> found = new List<T>();
			Collect( found, includeInactive );
			return found.ToArray();
		}

		void Collect<T>( List<T> found, bool includeInactive )
		{
			if( includeInactive || activeInHierarchy )
			{
				found.AddRange( components.OfType<T>() );
				foreach( Transform child in transform.children )
				{
					child.gameObject.Collect( found, includeInactive );
				}
			}
		}

		// Turning an object on runs OnEnable on it and its active children, and Awake the first time.
		public void SetActive( bool value )
		{
			if( active != value )
			{
				// Turning an object off only clears the flag here; Unity would also run OnDisable
				// on its scripts.
				active = value;
				if( value && activeInHierarchy )
				{
					Engine.Enable( this );
				}
			}
		}

		/// <summary>
		/// Any string works as a tag in this stub and gives an empty array when nothing carries it,
		/// while Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag( string tag )
		{
			return Engine.Scene().Where( o => o.tag == tag ).ToArray();
		}

		public static GameObject FindGameObjectWithTag( string tag )
		{
			return FindGameObjectsWithTag( tag ).FirstOrDefault();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		internal override bool destroyed
		{
			get { return gameObject.isDestroyed; }
		}

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>( bool includeInactive = false )
		{
			return gameObject.GetComponentsInChildren<T>( includeInactive );
		}

		public T GetComponentInParent<T>()
		{
			for( Transform t = transform; t != null; t = t.parent )
			{
				T found = t.gameObject.GetComponent<T>();
				if( found != null )
				{
					return found;
				}
			}
			return default( T );
		}
	}

	// Scripts get their messages (Awake, Start, Update...) from Engine, found by name.
	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;
	}

	// Positions are in world space; a child keeps its offset from its parent. Rotation is not
	// inherited.
	public class Transform : Component
	{
		Transform parentTransform;
		Vector3 localPosition;
		internal readonly List<Transform> children = new List<Transform>();
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 right
		{
			get { return rotation.right; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if( parentTransform != null )
				{
					parentTransform.children.Remove( this );
				}
				parentTransform = value;
				if( value != null )
				{
					value.children.Add( this );
				}
				position = world;
			}
		}
	}

	[AttributeUsage( AttributeTargets.Field )]
	public class HideInInspector : Attribute
	{
	}
}
