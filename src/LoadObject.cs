/*
 * On start, instantiates the Root prefab from Resources.
 */
using UnityEngine;

public class LoadObject : MonoBehaviour {

	void Start(){
		Instantiate (Resources.Load ("Root"));
	}
}
