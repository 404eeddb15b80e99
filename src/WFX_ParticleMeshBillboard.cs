/*
 * Keeps a particle mesh facing the camera by rewriting its vertices before each render from a
 * cached copy of the original shape.
 */
using UnityEngine;

[RequireComponent (typeof (ParticleSystemRenderer))]
public class WFX_ParticleMeshBillboard : MonoBehaviour
{
	
	private Mesh mesh;
	private Vector3[] vertices,rvertices;
	
	void Awake ()
	{
		// Instantiating gives this renderer its own mesh, so vertex edits leave the shared asset
		// unchanged.
		mesh = (Mesh)Instantiate (GetComponent<ParticleSystemRenderer> ().mesh);
		GetComponent<ParticleSystemRenderer> ().mesh = mesh;
		
		vertices = new Vector3[mesh.vertices.Length];
		for (int i = 0; i < vertices.Length; i++)
			vertices [i] = mesh.vertices [i];
		rvertices = new Vector3[vertices.Length];
	}
	
	
	void OnWillRenderObject ()
	{
        if (mesh == null || Camera.current == null)
            return;
       
		Quaternion rot = Quaternion.LookRotation (Camera.current.transform.forward, Camera.current.transform.up);
		Quaternion irot = Quaternion.Inverse (transform.rotation);
        for (int i = 0; i < rvertices.Length; i++)
        {
            rvertices[i] = rot * vertices[i];
            // Undoing the object's rotation means that, once the transform applies, the mesh faces
            // the camera.
            rvertices[i] = irot * rvertices[i];
        }
        mesh.vertices = rvertices;
	}
	
}
