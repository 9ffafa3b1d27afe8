/*
 * Keeps shared tank stats and shop prices as statics, and the saved coins, high score and missile
 * settings as instance fields. Awake loads them from PlayerPrefs, so other scripts wait for
 * instance before reading them. SaveSettings stores only speed and weight. EndLevel turns kills
 * into coins, saves them and returns to the MainMenu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using ChartboostSDK;

public enum AppType
{
    Sniper = 0,
    Wars = 1,
    Clash = 2
}

public delegate void JumpDelegate();

/// <summary>
/// Lives on the Root prefab that LoadObject instantiates in every scene, and reads the saved values there.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager instance;

	public static int fireSpeed;
	public static int armor;
	public static int attackForce;
	public static int movementSpeed;
	public static int addFireSpeed = 1;
	public static int addArmor = 5;
	public static int addAttack = 5;
	public static int addMovementspeed = 1;
	public static int barrelPrice = 100;
	public static int turretPrice = 200;
	public static int gunPrice = 300;
	public static int tracksPrice = 100;
	public static bool isJoyStick;
	public static int diedEnemyCount;
	public static int TankLevel = 1;
	public static string mapName = "Level";

	const int coinsPerEnemy = 100;

	public int prefCoins;
	public int prefHighScore;
	public int curLevel;
	/// <summary>
	/// MoverMissile reads speed and weight to set a missile's launch speed and how fast it slows.
	/// </summary>
	public float speed = 0.5f;
	public float weight = 0.5f;
	public int[] countEnemy = new int[4];

	void Awake()
	{
		instance = this;
		prefCoins = PlayerPrefs.GetInt("coin");
		prefHighScore = PlayerPrefs.GetInt("highScore");
		// With no saved value, speed and weight keep their inspector values, and the four stats
		// default to 10.
		speed = PlayerPrefs.GetFloat("speed", speed);
		weight = PlayerPrefs.GetFloat("weight", weight);
		fireSpeed = PlayerPrefs.GetInt("fireSpeed", 10);
		armor = PlayerPrefs.GetInt("armor", 10);
		attackForce = PlayerPrefs.GetInt("attackForce", 10);
		movementSpeed = PlayerPrefs.GetInt("movementSpeed", 10);
	}

	public void SaveSettings()
	{
		PlayerPrefs.SetFloat("speed", speed);
		PlayerPrefs.SetFloat("weight", weight);
	}

	/// <summary>
	/// Each enemy destroyed this round earns coins and counts toward the high score.
	/// </summary>
	public void EndLevel()
	{
		// For example, 7 kills add 700 coins.
		prefCoins += diedEnemyCount * coinsPerEnemy;
		// The high score counts kills in a single round, not coins.
		if (diedEnemyCount > prefHighScore)
		{
			prefHighScore = diedEnemyCount;
		}
		PlayerPrefs.SetInt("coin", prefCoins);
		PlayerPrefs.SetInt("highScore", prefHighScore);
		SceneManager.LoadScene("MainMenu");
	}
}
