/*
 * Places this object every frame at the Player-tagged object's position, shifted minus 8 in x and
 * plus 7 in y.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {
	public Transform player;
	public Transform myTransform;

	void Start () {
		myTransform = transform;
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}

	void Update () {
		myTransform.position = new Vector3(player.position.x-8.0f,player.position.y + 7.0f ,player.position.z);
	}
}
