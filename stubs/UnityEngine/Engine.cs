// Stand-in for the Unity engine, which can't be had here: the player loop that the host drives one
// frame at a time, with the messages, fixed steps, plain 2D contacts and end-of-frame destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float fixedStep = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static double realTime;
		static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		static bool started;
		static double fixedClock;

		// Clears everything for a new scene.
		public static void Reset()
		{
			objects.Clear();
			doomed.Clear();
			contacts.Clear();
			started = false;
			fixedClock = 0;
			Time.timeScale = 1f;
			Input.Clear();
			AudioSource.played.Clear();
			Application.hasQuit = false;
		}

		// Runs one frame: the scene's Awake and OnEnable the first time, Start where it is due, the
		// fixed steps with physics, Update, then the objects destroyed in the frame go.
		public static void Frame( float seconds )
		{
			if( !started )
			{
				started = true;
				foreach( GameObject o in Scene().ToList() )
				{
					Wake( o );
				}
			}
			Time.deltaTime = seconds * Time.timeScale;
			realTime += seconds;
			foreach( MonoBehaviour b in Active<MonoBehaviour>() )
			{
				Run( b, null );
			}
			fixedClock += Time.deltaTime;
			while( fixedClock >= fixedStep - 1e-6 )
			{
				fixedClock -= fixedStep;
				foreach( MonoBehaviour b in Active<MonoBehaviour>() )
				{
					Run( b, "FixedUpdate" );
				}
				Physics();
			}
			foreach( MonoBehaviour b in Active<MonoBehaviour>() )
			{
				Run( b, "Update" );
			}
			foreach( GameObject o in doomed )
			{
				o.transform.parent = null;
				foreach( Transform t in o.GetComponentsInChildren<Transform>( true ) )
				{
					t.gameObject.isDestroyed = true;
				}
			}
			doomed.Clear();
			objects.RemoveAll( o => o.isDestroyed );
			Input.EndFrame();
		}

		// The objects in the scene that are active.
		internal static IEnumerable<GameObject> Scene()
		{
			return objects.Where( o => o.inScene && o.activeInHierarchy );
		}

		static void Run( MonoBehaviour b, string message )
		{
			if( b.gameObject.activeInHierarchy )
			{
				if( !b.started )
				{
					b.started = true;
					Send( b, "Start", null );
				}
				if( message != null )
				{
					Send( b, message, null );
				}
			}
		}

		static void Wake( GameObject o )
		{
			foreach( MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList() )
			{
				if( !b.awoken )
				{
					b.awoken = true;
					Send( b, "Awake", null );
				}
				Send( b, "OnEnable", null );
			}
		}

		internal static void Enable( GameObject o )
		{
			if( started && o.inScene )
			{
				foreach( Transform t in o.GetComponentsInChildren<Transform>() )
				{
					Wake( t.gameObject );
				}
			}
		}

		// A message is a method found by name, private or public. What it throws is written out
		// and the frame goes on.
		static void Send( Component target, string message, object argument )
		{
			Type type = target.GetType();
			MethodInfo method;
			if( !methods.TryGetValue( ( type, message ), out method ) )
			{
				method = type.GetMethod( message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
				methods[ ( type, message ) ] = method;
			}
			try
			{
				method?.Invoke( target, method.GetParameters().Length == 0 ? null : new[] { argument } );
			}
			catch( TargetInvocationException e )
			{
				Console.Error.WriteLine( target.gameObject.name + "." + message + ": " + e.InnerException );
			}
		}

		// Bodies move by their velocity; overlapping boxes get trigger or collision messages.
		static void Physics()
		{
			foreach( Rigidbody2D body in Active<Rigidbody2D>() )
			{
				Vector2 step = body.velocity * fixedStep;
				body.transform.position = body.transform.position + new Vector3( step.x, step.y, 0 );
			}
			List<Collider2D> colliders = Active<Collider2D>();
			HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
			for( int i = 0; i < colliders.Count; i++ )
			{
				for( int j = i + 1; j < colliders.Count; j++ )
				{
					Collider2D a = colliders[ i ];
					Collider2D b = colliders[ j ];
					Vector3 pa = a.transform.position;
					Vector3 pb = b.transform.position;
					// Boxes are axis-aligned and ignore rotation, and boxes that only touch at the
					// edges do not count; Unity's box colliders turn with their object.
					if( Math.Abs( pa.x - pb.x ) * 2 >= a.size.x + b.size.x || Math.Abs( pa.y - pb.y ) * 2 >= a.size.y + b.size.y )
					{
						continue;
					}
					touching.Add( ( a, b ) );
					bool first = !contacts.Contains( ( a, b ) );
					if( a.isTrigger || b.isTrigger )
					{
						if( first )
						{
							Touch( a, b, "OnTriggerEnter2D", b, a );
						}
						Touch( a, b, "OnTriggerStay2D", b, a );
					}
					else if( first )
					{
						Touch( a, b, "OnCollisionEnter2D", new Collision2D( b.gameObject ), new Collision2D( a.gameObject ) );
					}
				}
			}
			// No exit message is ever sent, nor OnCollisionStay2D, unlike Unity, which sends
			// OnTriggerExit2D and OnCollisionExit2D when a pair stops touching.
			contacts = touching;
		}

		static List<T> Active<T>()
		{
			return Scene().SelectMany( o => o.components.OfType<T>() ).ToList();
		}

		// a gets forA, b gets forB, while both are still active.
		static void Touch( Collider2D a, Collider2D b, string message, object forA, object forB )
		{
			foreach( ( GameObject o, object other ) in new[] { ( a.gameObject, forA ), ( b.gameObject, forB ) } )
			{
				foreach( MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToList() )
				{
					if( a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy )
					{
						Send( script, message, other );
					}
				}
			}
		}

		internal static void Destroy( GameObject o )
		{
			if( !doomed.Contains( o ) )
			{
				doomed.Add( o );
			}
		}

		// Copies the hierarchy with new components; public fields are copied, and references into
		// the copied hierarchy point at the copies.
		internal static GameObject Clone( GameObject original )
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = Copy( original, null, map );
			foreach( KeyValuePair<object, object> pair in map.Where( p => p.Key is Component && !( p.Key is Transform ) ).ToList() )
			{
				// Only public fields are carried over; Unity's Instantiate also copies private
				// fields marked SerializeField, which here keep the values their constructor
				// gives.
				foreach( FieldInfo field in pair.Key.GetType().GetFields( BindingFlags.Instance | BindingFlags.Public ) )
				{
					field.SetValue( pair.Value, Remap( field.GetValue( pair.Key ), map ) );
				}
			}
			Enable( copy );
			return copy;
		}

		static GameObject Copy( GameObject source, Transform parent, Dictionary<object, object> map )
		{
			GameObject copy = new GameObject( source.name );
			copy.tag = source.tag;
			copy.active = source.active;
			copy.transform.parent = parent;
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			map[ source ] = copy;
			map[ source.transform ] = copy.transform;
			foreach( Component component in source.components.Skip( 1 ) )
			{
				Component clone = (Component)Activator.CreateInstance( component.GetType(), true );
				clone.gameObject = copy;
				copy.components.Add( clone );
				map[ component ] = clone;
			}
			foreach( Transform child in source.transform.children )
			{
				Copy( child.gameObject, copy.transform, map );
			}
			return copy;
		}

		static object Remap( object value, Dictionary<object, object> map )
		{
			object mapped;
			if( value is Array array )
			{
				Array copy = (Array)array.Clone();
				for( int i = 0; i < copy.Length; i++ )
				{
					copy.SetValue( Remap( copy.GetValue( i ), map ), i );
				}
				return copy;
			}
			if( value is IList list && value.GetType().IsGenericType )
			{
				IList copy = (IList)Activator.CreateInstance( value.GetType() );
				foreach( object item in list )
				{
					copy.Add( Remap( item, map ) );
				}
				return copy;
			}
			return value != null && map.TryGetValue( value, out mapped ) ? mapped : value;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public enum KeyCode
	{
		Escape,
		O,
		P,
		U,
	}

	// The host presses, holds and releases named buttons and keys; a press counts as down for the
	// next frame only.
	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>();
		static readonly HashSet<string> down = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>
		/// Gives the last value passed to SetAxis at once, or 0 if none was set; Unity smooths
		/// keyboard axes toward their target over several frames.
		/// </summary>
		public static float GetAxis( string axisName )
		{
			float value;
			axes.TryGetValue( axisName, out value );
			return value;
		}

		public static bool GetButton( string buttonName )
		{
			return held.Contains( buttonName );
		}

		public static bool GetButtonDown( string buttonName )
		{
			return down.Contains( buttonName );
		}

		public static bool GetKey( KeyCode key )
		{
			return held.Contains( key.ToString() );
		}

		public static bool GetKeyDown( KeyCode key )
		{
			return down.Contains( key.ToString() );
		}

		public static void Press( string name )
		{
			if( held.Add( name ) )
			{
				down.Add( name );
			}
		}

		public static void Release( string name )
		{
			held.Remove( name );
		}

		public static void SetAxis( string axisName, float value )
		{
			axes[ axisName ] = value;
		}

		internal static void EndFrame()
		{
			down.Clear();
		}

		internal static void Clear()
		{
			held.Clear();
			down.Clear();
			axes.Clear();
		}
	}

	public static class Application
	{
		public static bool hasQuit { get; internal set; }

		public static void Quit()
		{
			// Only sets the flag that Program's loop checks; in a built Unity player, Quit ends
			// the application.
			hasQuit = true;
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range( int min, int max )
		{
			return random.Next( min, max );
		}
	}

	public static class Mathf
	{
		public static float Clamp( float value, float min, float max )
		{
			return value < min ? min : value > max ? max : value;
		}
	}
}
