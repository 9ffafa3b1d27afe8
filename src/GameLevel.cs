/*
 * Sets up a level. Awake gives the terrain a random material and scatters random rocks under
 * rockParent. Start then waits for the GameManager and GUIManager singletons before Init resets
 * the shared timer, the kill counters and the minimap rotation.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class GameLevel : MonoBehaviour
{
	[HideInInspector]public static int currentTime;
	private bool paused = false;
	private bool starting = true;
	private bool ended = false;
	public float coins = 0;
	
	public bool isStarting
	{
		get { return starting; }
	}

	public bool isPaused
	{
		get { return paused; }
	}
	
	public bool isEnded
	{
		get { return ended; }
	}
	public GameObject terrain;
	public Material[] materialList;
	public GameObject[] rockList;
	public Transform rockParent;
	void Awake(){
		terrain.GetComponent<Renderer>().material = materialList[UnityEngine.Random.Range(0,materialList.Length)];
		// The integer overload of Random.Range excludes its maximum, so this gives 5 to 49 rocks.
		int rockCount = UnityEngine.Random.Range(5,50);
		for(int i =0;i< rockCount;i++){
			GameObject obj = rockList [UnityEngine.Random.Range (0, rockList.Length)];
			GameObject rock = (GameObject)Instantiate(obj);
			rock.transform.localScale = rockParent.localScale;
			// x and z each run from 100 to 999 at height 0.
			rock.transform.position = new Vector3(UnityEngine.Random.Range(100,1000),0,UnityEngine.Random.Range(100,1000));
			rock.transform.Rotate(0,UnityEngine.Random.Range(0f,360f),0);
			rock.transform.parent = rockParent;
		}

	}
	IEnumerator Start ()
	{
		// Polls once per frame, because Init dereferences both singletons.
		while( GameManager.instance == null || GUIManager.instance == null ) {
			yield return null;
		}
		Init();
	}

	void Init()
	{
		currentTime = 180;
		GUIManager.instance.ShowTime(currentTime);

		GameManager.diedEnemyCount = 0;
		// Clears the first four entries of countEnemy.
		for(int i =0;i<4;i++)
		{
			GameManager.instance.countEnemy[i] = 0;
		}

		GUIManager.instance.killedCountLabel.text = GameManager.diedEnemyCount.ToString();


		UIMiniMap.instance.rotateWithPlayer = true;
	}
}
