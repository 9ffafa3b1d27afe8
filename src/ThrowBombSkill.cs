using System.Collections;
using UnityEngine;

public class ThrowBombSkill : MonoBehaviour
{
	public GameObject DamageSkill;

	public float Dulation = 3f;

	public float Force = 300f;

	private void Start()
	{
		if ((bool)base.GetComponent<Rigidbody>())
		{
			// forward + up launches the bomb at 45 degrees; without a Rigidbody it just waits.
			base.GetComponent<Rigidbody>().AddForce((base.transform.forward + Vector3.up) * Force);
			base.GetComponent<Rigidbody>().AddTorque((base.transform.forward + Vector3.up) * Force);
		}
		StartCoroutine(countdown());
	}

	private IEnumerator countdown()
	{
		// Runs once, because the object is destroyed after the first wait.
		for (; ; )
		{
			yield return new WaitForSeconds(Dulation);
			Instantiate(DamageSkill, base.transform.position, Quaternion.identity);
			Destroy(base.gameObject);
		}
	}
}
