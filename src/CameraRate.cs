/*
 * Component whose empty Start adds no behaviour.
 */
using UnityEngine;

public class CameraRate : MonoBehaviour {

	void Start () {
	}
}
