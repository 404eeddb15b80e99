// Stand-in for the engine's math types (Vector2, Vector3, Quaternion, Mathf, Rect, Color, Random):
// not the engine, only the members the game calls, doing the real arithmetic.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2( float x, float y ) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2( 0, 0 ); } }
		public static Vector2 operator -( Vector2 a, Vector2 b ) { return new Vector2( a.x - b.x, a.y - b.y ); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3( 0, 0, 0 ); } }
		public static Vector3 up { get { return new Vector3( 0, 1, 0 ); } }
		public static Vector3 down { get { return new Vector3( 0, -1, 0 ); } }
		public static Vector3 forward { get { return new Vector3( 0, 0, 1 ); } }
		public float this[int i] {
			get { return i == 0 ? x : i == 1 ? y : z; }
			// Any index but 0 and 1 reads or writes z in this stub, where Unity throws for an
			// index outside 0 to 2.
			set { if ( i == 0 ) x = value; else if ( i == 1 ) y = value; else z = value; }
		}
		public float magnitude { get { return (float)Math.Sqrt( Dot( this, this ) ); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-6f ? this * ( 1 / m ) : zero; } }
		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static float Dot( Vector3 a, Vector3 b ) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross( Vector3 a, Vector3 b ) { return new Vector3( a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x ); }
		public static float Distance( Vector3 a, Vector3 b ) { return ( a - b ).magnitude; }
		public static float Angle( Vector3 from, Vector3 to ) {
			float m = from.magnitude * to.magnitude;
			return m < 1e-6f ? 0 : (float)( Math.Acos( Mathf.Clamp( Dot( from, to ) / m, -1, 1 ) ) * 180 / Math.PI );
		}
		public override string ToString() { return string.Format( "({0:F2}, {1:F2}, {2:F2})", x, y, z ); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion( float x, float y, float z, float w ) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion( 0, 0, 0, 1 ); } }
		public static Quaternion Inverse( Quaternion q ) { return new Quaternion( -q.x, -q.y, -q.z, q.w ); }
		static Quaternion AxisAngle( Vector3 axis, float degrees ) {
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin( half );
			return new Quaternion( axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos( half ) );
		}
		// Rotates about z, then x, then y, as the engine does.
		public static Quaternion Euler( Vector3 e ) {
			return AxisAngle( Vector3.up, e.y ) * AxisAngle( new Vector3( 1, 0, 0 ), e.x ) * AxisAngle( Vector3.forward, e.z );
		}
		public static Quaternion LookRotation( Vector3 forward, Vector3 up ) {
			Vector3 f = forward.normalized;
			Vector3 r = Vector3.Cross( up, f ).normalized;
			Vector3 u = Vector3.Cross( f, r );
			// Rotation matrix with columns r, u, f, turned into a quaternion.
			float trace = r.x + u.y + f.z;
			if ( trace > 0 ) {
				float s = (float)Math.Sqrt( trace + 1 ) * 2;
				return new Quaternion( ( u.z - f.y ) / s, ( f.x - r.z ) / s, ( r.y - u.x ) / s, s / 4 );
			} else if ( r.x > u.y && r.x > f.z ) {
				float s = (float)Math.Sqrt( 1 + r.x - u.y - f.z ) * 2;
				return new Quaternion( s / 4, ( u.x + r.y ) / s, ( f.x + r.z ) / s, ( u.z - f.y ) / s );
			} else if ( u.y > f.z ) {
				float s = (float)Math.Sqrt( 1 + u.y - r.x - f.z ) * 2;
				return new Quaternion( ( u.x + r.y ) / s, s / 4, ( f.y + u.z ) / s, ( f.x - r.z ) / s );
			} else {
				float s = (float)Math.Sqrt( 1 + f.z - r.x - u.y ) * 2;
				return new Quaternion( ( f.x + r.z ) / s, ( f.y + u.z ) / s, s / 4, ( r.y - u.x ) / s );
			}
		}
		public static Quaternion operator *( Quaternion a, Quaternion b ) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z );
		}
		public static Vector3 operator *( Quaternion q, Vector3 v ) {
			Vector3 u = new Vector3( q.x, q.y, q.z );
			Vector3 t = Vector3.Cross( u, v ) * 2;
			return v + t * q.w + Vector3.Cross( u, t );
		}
	}

	public static class Mathf {
		public static float Floor( float f ) { return (float)Math.Floor( f ); }
		public static float Min( float a, float b ) { return a < b ? a : b; }
		public static float Max( float a, float b ) { return a > b ? a : b; }
		public static float Abs( float f ) { return Math.Abs( f ); }
		public static float Clamp( float value, float min, float max ) { return value < min ? min : value > max ? max : value; }
		public static float Sign( float f ) { return f >= 0 ? 1 : -1; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect( float x, float y, float width, float height ) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains( Vector2 p ) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color( float r, float g, float b, float a ) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color( 1, 1, 1, 1 ); } }
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32( byte r, byte g, byte b, byte a ) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color( Color32 c ) { return new Color( c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f ); }
	}

	public static class Random {
		static System.Random random = new System.Random();
		// The top is excluded, as the engine's integer Range does.
		public static int Range( int min, int max ) { return random.Next( min, max ); }
	}
}
