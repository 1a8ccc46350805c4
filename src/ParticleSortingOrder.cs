/*
 * Applies the chosen sorting layer name and order to this object's particle renderer on Awake and
 * on inspector edits, looking up the renderer only once.
 */
using UnityEngine;

public class ParticleSortingOrder : MonoBehaviour {
	
	public int order = 0;
	public string layer;
	
	private ParticleSystemRenderer rend;
	
	public void Awake () {
		Set ();
	}
	
	public void OnValidate () {
		Set ();
	}
	
	public void OnEnabled () {
		Set ();
	}
	
	private void Set () {
		if (rend == null) {
			rend = GetComponent <ParticleSystemRenderer>();
		}
		rend.sortingLayerName = layer;
		rend.sortingOrder = order;
	}
}
