using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Ads are not rebuilt: loading a scene shows none.
/// </summary>
public class AdManager : MonoBehaviour
{
	public static AdManager instance;

	void Awake()
	{
		instance = this;
	}

	public void LoadScene(string sceneName)
	{
		SceneManager.LoadScene(sceneName);
	}
}
