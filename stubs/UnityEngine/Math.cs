// Stand-in for the Unity engine, which can't be had here: the vector types that the scripts use.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2( float x, float y )
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero
		{
			get { return new Vector2( 0, 0 ); }
		}

		public static float Distance( Vector2 a, Vector2 b )
		{
			return (float)Math.Sqrt( ( a.x - b.x ) * ( a.x - b.x ) + ( a.y - b.y ) * ( a.y - b.y ) );
		}

		public void Normalize()
		{
			float length = Distance( this, zero );
			this = length > 1e-5f ? new Vector2( x / length, y / length ) : zero;
		}

		public static Vector2 operator -( Vector2 a, Vector2 b )
		{
			return new Vector2( a.x - b.x, a.y - b.y );
		}

		public static Vector2 operator *( Vector2 a, float d )
		{
			return new Vector2( a.x * d, a.y * d );
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3( float x, float y, float z )
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +( Vector3 a, Vector3 b )
		{
			return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z );
		}

		public static Vector3 operator -( Vector3 a, Vector3 b )
		{
			return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z );
		}
	}

	// Only a turn about z.
	public struct Quaternion
	{
		float angle;

		public static Quaternion identity
		{
			get { return new Quaternion(); }
		}

		/// <summary>
		/// x and y are ignored and only z is kept, unlike Unity, where all three angles make the
		/// rotation, so right turns only in the plane.
		/// </summary>
		public static Quaternion Euler( float x, float y, float z )
		{
			return new Quaternion { angle = z };
		}

		internal Vector3 right
		{
			get { return new Vector3( (float)Math.Cos( angle * Math.PI / 180 ), (float)Math.Sin( angle * Math.PI / 180 ), 0 ); }
		}
	}

	public struct Bounds
	{
		public Vector3 size;
	}
}
