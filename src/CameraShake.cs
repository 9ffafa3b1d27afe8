/*
 * Jitters local x and y randomly within amount while the timer runs, then restores origin.
 */
using UnityEngine;

/// <summary>
/// Shakes its camera around where it stood when the shake began.
/// </summary>
public class CameraShake : MonoBehaviour
{
	public float amount = 0.5f;

	Vector3 origin;
	float timeLeft;

	public void ShakeFor(float seconds)
	{
		// Skipped mid-shake, so origin never captures a shaken position.
		if (timeLeft <= 0)
		{
			origin = transform.localPosition;
		}
		timeLeft = seconds;
	}

	public void FinishShake()
	{
		if (timeLeft > 0)
		{
			timeLeft = 0;
			transform.localPosition = origin;
		}
	}

	void Update()
	{
		if (timeLeft <= 0)
		{
			return;
		}
		timeLeft -= Time.deltaTime;
		Vector3 offset = new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0);
		// The final frame lands exactly on origin.
		transform.localPosition = timeLeft > 0 ? origin + offset : origin;
	}
}
