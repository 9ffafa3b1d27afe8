/*
 * Moves a fired missile. Its speed is set once from the GameManager settings, then falls toward
 * SpeedMin while a growing downward term adds drop. The object destroys itself after LifeTime
 * seconds.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MoverMissile : MonoBehaviour
{
	private float Speed;

	private float SpeedMult;

	public float ySpeed;

	public float SpeedMin = 50f;

	public float volume = 1f;

	public float LifeTime = 5f;

	private void Start()
	{
		SoundManager.PlayEffect(GetComponent<AudioSource>());
		// With speed and weight at 0.5, the missile starts at 140 and loses 4 per second.
		Speed = 140f * (GameManager.instance.speed + 0.5f);
		SpeedMult = 4f * (GameManager.instance.weight + 0.5f);
		Destroy(gameObject, LifeTime);
	}

	private void Update()
	{
		Speed -= SpeedMult * Time.deltaTime;
		if (Speed < SpeedMin)
		{
			Speed = SpeedMin;
		}
		ySpeed += 9.8f * Time.deltaTime / 3f;
		GetComponent<Rigidbody>().velocity = Speed * transform.forward;
		GetComponent<Rigidbody>().velocity += new Vector3(0f, -ySpeed, 0f);
	}
}
