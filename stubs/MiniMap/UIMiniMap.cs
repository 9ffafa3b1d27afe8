// Stand-in for the minimap asset: its instance and whether it turns with the player.
using UnityEngine;

public class UIMiniMap : MonoBehaviour
{
	public static UIMiniMap instance;
	public bool rotateWithPlayer;

	void Awake()
	{
		instance = this;
	}
}
