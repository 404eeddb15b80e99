using UnityEngine;

/// <summary>
/// Carries a score value on its GameObject; it has no behaviour of its own.
/// </summary>
public class ScoreObject : MonoBehaviour
{
	public int score;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
