using UnityEngine;

public class InvokeScene : MonoBehaviour {

	int timer = 0;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Counts frames, not seconds, so the delay depends on frame rate; it loads build index 1
		// once timer passes 100.
		if (timer > 100)
		{
			ToMainMenu ();		
		} else 
		{
			timer++;
		}
	}

	void ToMainMenu ()
	{
		Application.LoadLevel(1);
	}
}
