/*
 * Drives an enemy tank that moves forward at a random speed and keeps its health bar, entry hpID
 * of EnemySpawner.instance.hp, placed over it on screen every frame. A coroutine ticking once per
 * second makes it sometimes fire at the player tank and periodically turn to face it again. Shot
 * also sets the sign of moveSpeed, so a tank close to the player backs away. SetDamage lowers
 * health and, once the tank is wrecked, plays its wreck animation, hides its bar, asks the spawner
 * for a replacement and updates the kill counts.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class EnemyTank : MonoBehaviour {
    public GameObject turret;
    public Transform parent;
    public Transform shotPoint;
    private GameObject shot;
    private float distance;
    private int damage = 1;
    [HideInInspector]
    public int hpID;
    /// <summary>
    /// Seconds since the last turn toward the player; it runs 1 to reloadTime+1 and then resets.
    /// </summary>
    private int cntime;
    private int angle;
    private int reloadTime = 5;
    public float moveSpeed = 6;
    public int tankType;
    
    void Start() {
       
        SoundManager.PlayEffect(GetComponent<AudioSource>());
        StartCoroutine(ReloadShot());
        // Replaces any inspector value with a random speed from 3 to 8.
        moveSpeed = Random.Range(3f, 8f);
    }
    void Update() {
        transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed);
		Camera curCam = NGUITools.FindCameraForLayer(this.gameObject.layer);
		Camera gameCam = NGUITools.FindCameraForLayer(EnemySpawner.instance.hp[hpID].gameObject.layer);
		// Projects a point 15 units above the tank to the screen with this tank's camera, then
		// back into world space with the health bar's camera.
		Vector3 pos = gameCam.ScreenToWorldPoint(curCam.WorldToScreenPoint(new Vector3(transform.position.x, transform.position.y + 15, transform.position.z)));
		// A z above -200 becomes -200; any other z becomes 200.
		pos.z = (pos.z > -200) ? -200 : 200;
		EnemySpawner.instance.hp[hpID].transform.position = pos;
    }

    private IEnumerator ReloadShot() {
        while (true) {
            yield return new WaitForSeconds(1f);
            cntime += 1;
            // With reloadTime 5, the cycle lasts six ticks: a possible shot at 1, then a turn and
            // reset at 6.
            if (cntime > reloadTime) {
                transform.LookAt(Tank.instance.transform.position);
                angle = 0;
                cntime = 0;
            } else if (cntime == 1) {
                // The integer range is 0 to 6, so values 2 to 6 fire: 5 chances in 7.
                if (Random.Range(0, 7) > 1) {
                    Shot(1);
                }
            } else if (cntime == 3) {
                float xpos = Random.Range(Tank.instance.transform.position.x - 300, Tank.instance.transform.position.x + 300);
                float zpos = Random.Range(Tank.instance.transform.position.z - 300, Tank.instance.transform.position.z + 300);
            }
        }
       
    }

    public void Shot(int type) {
        // Distance is divided by 800, so 280 units gives 0.35.
        distance = Vector3.Distance(Tank.instance.transform.position, transform.position) / 800.0f;

        // Below 0.4 a close-range alert shows for two seconds. Below 0.3 the tank reverses,
        // otherwise it drives forward; 0.35 shows the alert and keeps it moving forward.
        if (distance < 0.4)
        {
            GameObject obj = (GameObject)Instantiate(GUIManager.instance.alertCloseObject);
            obj.transform.parent = GUIManager.instance.centerTransform;
            obj.transform.position = GUIManager.instance.alertCloseObject.transform.position;
            obj.transform.localScale = GUIManager.instance.alertCloseObject.transform.localScale;
            obj.SetActive(true);
            Destroy(obj, 2);
            if (distance < 0.3) {
                moveSpeed = -Mathf.Abs(moveSpeed);
            } else {
                moveSpeed = Mathf.Abs(moveSpeed);
            }
        }
            
        else
            moveSpeed = Mathf.Abs(moveSpeed);
        
        Vector3 target = Tank.instance.transform.position;

        // Aims above the target by a random height that grows with distance: at 0.35, between 1.75
        // and 13.75 units.
        shotPoint.LookAt(new Vector3(target.x, target.y + Random.Range(5 * distance, 25 * distance + 5), target.z));
        shot = (GameObject)Instantiate(Resources.Load("Bullet/EnemyBullet"));

        shot.transform.position = shotPoint.position;
        shot.transform.rotation = shotPoint.rotation;
        if (shot.GetComponent<SkillBase>())
        {
            shot.GetComponent<SkillBase>().Owner = this.gameObject;
        }
        shot.transform.forward = shotPoint.forward;
    }

    /// <summary>
    /// damage starts at 1, so the second hit of 1 drops it below zero. The bar always loses half,
    /// whatever d is. A wrecked tank takes no more hits, so it is counted and replaced once.
    /// </summary>
    public void SetDamage(int d, Vector3 pos) {
        if (this.damage < 0)
            return;
        this.damage -= d;
        EnemySpawner.instance.hp[hpID].fillAmount -= 0.5f;
        if (this.damage < 0) {
            // Turns on every Animator under parent, so the wreck animates during the one second
            // before it is destroyed.
            for (int i = 0; i < parent.GetComponentsInChildren<Animator>().Length; i++) {
                parent.GetComponentsInChildren<Animator>()[i].enabled = true ;
            }
            Destroy(gameObject, 1);
            EnemySpawner.instance.hp[hpID].gameObject.SetActive(false);
			EnemySpawner.instance.MakeNewTank(hpID);
            GameManager.diedEnemyCount++;
            GameManager.instance.countEnemy[tankType]++;
            GUIManager.instance.killedCountLabel.text = GameManager.diedEnemyCount.ToString();
        } else
            GetComponent<Rigidbody>().AddExplosionForce(5000f, pos, 1.0f, 1.0f);
    }
}
