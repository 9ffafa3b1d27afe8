/*
 * Gives a skill a reference to the GameObject that owns it.
 */
using UnityEngine;

public class SkillBase : MonoBehaviour
{
	public GameObject Owner;
}
