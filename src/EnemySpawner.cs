/*
 * Fills three numbered enemy slots, each tied by index to an hp sprite. Start waits until
 * GameManager.instance is set, then Init starts one delayed SpawnTank per slot. MakeNewTank
 * refills a slot later.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
	public GameObject[] Objectman;

	public UISprite[] hp;

	public int radius;

	public static EnemySpawner instance;

	private float timeSpawn = 3f;

	private void Awake()
	{
		instance = this;
	}

	private void Init()
	{
		timeSpawn = 3f;
		// The hp array needs at least three entries, because slots 0 to 2 index it.
		for (int i = 0; i < 3; i++)
		{
			StartCoroutine(SpawnTank(i));
		}
	}

	private System.Collections.IEnumerator Start()
	{
		while (GameManager.instance == null)
		{
			yield return null;
		}
		Init();
	}

	public void MakeNewTank(int id)
	{
		StartCoroutine(SpawnTank(id));
	}

	private System.Collections.IEnumerator SpawnTank(int slot)
	{
		yield return new WaitForSeconds(timeSpawn);

		// The integer Random.Range excludes its upper bound, so x and z are whole numbers from 100
		// to radius minus one, taken from a height of 200.
		Vector3 pos = new Vector3(UnityEngine.Random.Range(100, radius), 200f, UnityEngine.Random.Range(100, radius));
		RaycastHit hit;

		// On a miss nothing spawns and the slot stays empty until MakeNewTank is called again.
		if (Physics.Raycast(pos, -Vector3.up, out hit))
		{
			// The upper bound Objectman.Length is excluded, so the prefab index stays valid. The
			// tank is placed 7 units above the ground hit.
			GameObject obj = (GameObject)Instantiate(Objectman[UnityEngine.Random.Range(0, Objectman.Length)], new Vector3(pos.x, hit.point.y + 7f, pos.z), Quaternion.identity);
			obj.transform.LookAt(Tank.instance.transform.position);
			hp[slot].gameObject.SetActive(true);
			hp[slot].fillAmount = 1f;
			obj.GetComponent<EnemyTank>().hpID = slot;
		}
		else
		{
			Debug.Log(pos.x + ":" + pos.z);
		}
	}
}
