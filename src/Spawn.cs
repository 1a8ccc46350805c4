/*
 * Drops a random prefab from obj at this position, raised by a random amount from -1 to 2, then
 * uses Invoke to repeat every minSpTime seconds.
 */
using UnityEngine;

public class Spawn : MonoBehaviour {

	public GameObject[] obj;
	Transform tr;
	public float minSpTime = 1.5f;
	public float maxSpTime = 2.3f;
	
	float minYsp=-1.0f;
	float maxYsp=2.0f;

	// Use this for initialization
	void Start () {
		tr = GetComponent<Transform>();
		Spawner ();
	}

	void Spawner() 
	{
		var v3 = new Vector3 (tr.position.x,tr.position.y+Random.Range(minYsp,maxYsp),tr.position.z);
		// The int overload of Random.Range excludes its upper bound, so the index always stays
		// inside obj.
		Instantiate (obj [Random.Range (0, obj.Length)], v3, tr.rotation);
		Invoke ("Spawner",minSpTime);		
	}


}
