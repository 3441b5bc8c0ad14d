// Stand-in for the Unity engine, which can't be had here: bodies, colliders, sprites, sound and
// animation. Nothing is drawn or heard: sound and animation are recorded for the host to show.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	// A box of the given size around the object's position.
	public class Collider2D : Component
	{
		public Vector2 size;
		public bool isTrigger;
	}

	public class Collision2D
	{
		internal Collision2D( GameObject other )
		{
			gameObject = other;
		}

		public GameObject gameObject { get; private set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}
	}

	public class Sprite : Object
	{
		public Sprite( string name )
		{
			this.name = name;
		}
	}

	public class SpriteRenderer : Component
	{
		public Vector2 size;

		public Bounds bounds
		{
			get { return new Bounds { size = new Vector3( size.x, size.y, 0 ) }; }
		}
	}

	public class Animator : Component
	{
		// The states and triggers asked for, in order.
		public List<string> requests { get; } = new List<string>();

		public void Play( string stateName, int layer, float normalizedTime )
		{
			requests.Add( stateName );
		}

		public void SetTrigger( string name )
		{
			requests.Add( name );
		}
	}

	public class AudioClip : Object
	{
		public float length;

		public AudioClip( string name, float length )
		{
			this.name = name;
			this.length = length;
		}
	}

	// A clip plays for its length in unscaled time.
	public class AudioSource : Component
	{
		// The names of the clips played, for the host.
		public static readonly List<string> played = new List<string>();
		public AudioClip clip;
		double end;

		public bool isPlaying
		{
			get { return clip != null && Engine.realTime < end; }
		}

		public void Play()
		{
			end = Engine.realTime + clip.length;
			played.Add( clip.name );
		}

		public static void PlayClipAtPoint( AudioClip clip, Vector3 position )
		{
			played.Add( clip.name );
		}
	}
}
