// Stand-in for the engine's rendering types (Texture, Texture2D, Camera, Light, Mesh,
// ParticleSystemRenderer): not the engine. There is no renderer; a texture is only a name.
using System;

namespace UnityEngine {
	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class Camera : Behaviour {
		// The camera whose OnWillRenderObject pass is running.
		public static Camera current;

		// A 60 degree vertical field of view.
		public Vector3 WorldToViewportPoint( Vector3 position ) {
			Vector3 p = transform.InverseTransformPoint( position );
			float halfHeight = p.z * (float)Math.Tan( Math.PI / 6 );
			return new Vector3( 0.5f + p.x / ( halfHeight * Screen.width / Screen.height ) / 2, 0.5f + p.y / halfHeight / 2, p.z );
		}
	}

	public class Light : Behaviour {
	}

	public class Mesh : Object {
		Vector3[] points = new Vector3[0];

		// Read and written as copies, as in the engine.
		public Vector3[] vertices {
			get { return (Vector3[])points.Clone(); }
			set { points = (Vector3[])value.Clone(); }
		}
	}

	public class ParticleSystemRenderer : Component {
		public Mesh mesh;
	}
}
