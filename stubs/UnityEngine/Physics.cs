// Stand-in for the engine's physics (BoxCollider, Rigidbody, Collision, RaycastHit, Physics): not the
// engine. Boxes are axis-aligned; a Rigidbody is pushed out of the colliders that have none, and
// OnCollisionEnter reaches both sides when a pair begins to touch.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class BoxCollider : Behaviour {
		public Vector3 center;
		public Vector3 size = new Vector3( 1, 1, 1 );
		internal Vector3 min { get { return transform.position + center - size * 0.5f; } }
		internal Vector3 max { get { return transform.position + center + size * 0.5f; } }
	}

	public class Rigidbody : Component {
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct RaycastHit {
		public Transform transform;
		public float distance;
	}

	public static class Physics {
		static HashSet<Tuple<BoxCollider, BoxCollider>> touching = new HashSet<Tuple<BoxCollider, BoxCollider>>();

		public static bool Raycast( Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance ) {
			return SphereCast( origin, 0, direction, out hitInfo, maxDistance );
		}

		// The nearest collider within maxDistance; one that holds the start is skipped.
		public static bool SphereCast( Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance ) {
			hitInfo = new RaycastHit { distance = maxDistance };
			Vector3 d = direction.normalized, grow = new Vector3( radius, radius, radius );
			foreach ( BoxCollider box in Colliders() ) {
				Vector3 min = box.min - grow, max = box.max + grow;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for ( int i = 0; i < 3; i++ ) {
					if ( d[i] == 0 ) {
						if ( origin[i] < min[i] || origin[i] > max[i] )
							far = float.NegativeInfinity;
						continue;
					}
					float t1 = ( min[i] - origin[i] ) / d[i], t2 = ( max[i] - origin[i] ) / d[i];
					near = Math.Max( near, Math.Min( t1, t2 ) );
					far = Math.Min( far, Math.Max( t1, t2 ) );
				}
				if ( near > 0 && near <= far && near <= hitInfo.distance )
					hitInfo = new RaycastHit { transform = box.transform, distance = near };
			}
			return hitInfo.transform != null;
		}

		static List<BoxCollider> Colliders() {
			return Engine.Components<BoxCollider>().FindAll( box => box.enabled );
		}

		// Runs after Update: bodies leave the static colliders, then new contacts are reported.
		internal static void Step() {
			List<BoxCollider> boxes = Colliders();
			foreach ( BoxCollider body in boxes )
				if ( body.GetComponent<Rigidbody>() != null )
					foreach ( BoxCollider wall in boxes )
						if ( wall.GetComponent<Rigidbody>() == null )
							PushOut( body, wall );
			HashSet<Tuple<BoxCollider, BoxCollider>> now = new HashSet<Tuple<BoxCollider, BoxCollider>>();
			for ( int i = 0; i < boxes.Count; i++ )
				for ( int j = i + 1; j < boxes.Count; j++ ) {
					BoxCollider a = boxes[i], b = boxes[j];
					int axis;
					if ( a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null || Depth( a, b, out axis ) < -0.001f )
						continue;
					Tuple<BoxCollider, BoxCollider> pair = Tuple.Create( a, b );
					now.Add( pair );
					if ( !touching.Contains( pair ) ) {
						Collide( a, b );
						Collide( b, a );
					}
				}
			touching = now;
		}

		// The least overlap of the boxes over the three axes (negative: the gap between them), and its axis.
		static float Depth( BoxCollider a, BoxCollider b, out int axis ) {
			float least = float.PositiveInfinity;
			axis = 0;
			for ( int i = 0; i < 3; i++ ) {
				float overlap = Math.Min( a.max[i], b.max[i] ) - Math.Max( a.min[i], b.min[i] );
				if ( overlap < least ) {
					least = overlap;
					axis = i;
				}
			}
			return least;
		}

		// Moves the body out along the axis of least overlap.
		static void PushOut( BoxCollider body, BoxCollider wall ) {
			int axis;
			float depth = Depth( body, wall, out axis );
			if ( depth <= 0 )
				return;
			Vector3 push = Vector3.zero;
			push[axis] = body.min[axis] + body.max[axis] < wall.min[axis] + wall.max[axis] ? -depth : depth;
			body.transform.position += push;
		}

		static void Collide( BoxCollider self, BoxCollider other ) {
			foreach ( MonoBehaviour b in self.gameObject.GetComponents<MonoBehaviour>() )
				Engine.Send( b, "OnCollisionEnter", new Collision { gameObject = other.gameObject } );
		}
	}
}
