/*
 * When a trigger is entered and explosiveObject is set, spawns that prefab here, passes it this
 * object's Owner and position, then destroys this object. Colliders tagged Gun are ignored.
 */
using UnityEngine;

public class DamageHitActive : SkillBase {
	public GameObject explosiveObject;
	public string TagDamage;

	void OnTriggerEnter(Collider other)
	{
		if(explosiveObject)
		{
			Vector3 position = transform.position;
			if (other.tag == TagDamage) {

			}
			else if(other.tag == "Gun")
			{
				return;

			}
			else if(other.tag == "Player")
			{
				// A Player hit damages the Tank singleton before the explosion still spawns.
				Tank.instance.SetDamage();
			}
			GameObject ex = (GameObject)Instantiate(explosiveObject, position, transform.rotation);
			if(ex.GetComponent<SkillBase>())
			{
				ex.GetComponent<SkillBase>().Owner = Owner;
				ex.GetComponent<DamageSkill>().pos = transform.position;
			}
			Destroy(gameObject);
		}
		
	}
}
