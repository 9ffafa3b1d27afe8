/*
 * On start, plays its audio and damages each Enemy-tagged collider within 5 units, parenting a new
 * Tank_DamageSmoke instance to each one.
 */
using UnityEngine;
[RequireComponent(typeof(AudioSource))]
public class DamageSkill : SkillBase {
	public string TagDamage;
	float Radius;
	public Vector3 pos;
	void Start()
	{
		Radius = 5;
		SoundManager.PlayEffect (GetComponent<AudioSource> ());
		Collider[] cols = Physics.OverlapSphere(transform.position, Radius);
		foreach(Collider col in cols)
		{
			if(!col)
			{
				continue;
			}
			if(col.tag == "Enemy")
			{
				GameObject obj = (GameObject)Resources.Load("Tank_DamageSmoke");
				GameObject newObj= Instantiate(obj) as GameObject;
				newObj.transform.parent = col.gameObject.transform;
				// pos is set by DamageHitActive right after Instantiate, which happens before this
				// Start runs.
				newObj.transform.position = pos;

				col.gameObject.GetComponent<EnemyTank>().SetDamage(1,col.GetComponent<Rigidbody>().position);
			}
		}
	}
}
