/*
 * Keeps this object only for game levels whose flag is ticked: Start sets it active by the flag
 * for the current level and destroys it when that flag is false.
 */
using UnityEngine;

public class SetActiveByLeage : MonoBehaviour {

	public bool _1_;
	public bool _2_;
	public bool _3_;

	// Use this for initialization
	void Start () {
	
		// A level outside the three cases leaves this false, so the object is destroyed.
		bool act = false;
		switch (GlobalGameSettings.CurentGameLevel) 
		{
			case GlobalGameSettings.GameLevel.white:
				gameObject.SetActive(_1_);
				act = _1_;
			break;
			case GlobalGameSettings.GameLevel.blue:
				gameObject.SetActive(_2_);
				act = _2_;
			break;
			case GlobalGameSettings.GameLevel.purple:
				gameObject.SetActive(_3_);
				act = _3_;
			break;
		}

		if (!act)
			Destroy (gameObject);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
