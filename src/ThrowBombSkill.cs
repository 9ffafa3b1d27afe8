/*
 * Throws a bomb forward and upward on start. After Dulation seconds it spawns DamageSkill at its
 * position and destroys itself.
 */
using System.Collections;
using UnityEngine;

public class ThrowBombSkill : MonoBehaviour
{
	public GameObject DamageSkill;

	public float Dulation = 3f;

	public float Force = 300f;

	private void Start()
	{
		if (GetComponent<Rigidbody>())
		{
			GetComponent<Rigidbody>().AddForce((transform.forward + Vector3.up) * Force);
			GetComponent<Rigidbody>().AddTorque((transform.forward + Vector3.up) * Force);
		}
		StartCoroutine(countdown());
	}

	private IEnumerator countdown()
	{
		for (; ; )
		{
			yield return new WaitForSeconds(Dulation);
			Instantiate(DamageSkill, transform.position, Quaternion.identity);
			// Destroying the object stops this coroutine, so DamageSkill spawns only once.
			Destroy(gameObject);
		}
	}
}
