/*
 * Base class for the game tests. Before each test it points PlayerPrefs at a new empty temporary
 * file, registers the scenes and seeds Random with 1; Dispose deletes that file. Parallel runs are
 * turned off because PlayerPrefs.path and the other stub state are static and shared. The helpers
 * find scene objects by name, read their label text and instantiate prefabs relative to the tank.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's scenes through its commands, with prefs of its own.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		PlayerPrefs.path = Path.GetTempFileName();
		Scenes.Register();
		UnityEngine.Random.InitState(1);
	}

	public void Dispose() => File.Delete(PlayerPrefs.path);

	protected static void Run(params string[] lines) => Array.ForEach(lines, Commands.Run);

	protected static T Get<T>(string name) => Host.Find(name).GetComponent<T>();

	protected static string Text(string name) => Get<UILabel>(name).text;

	protected static Transform Tank => Host.Find("Tank").transform;

	protected static GameObject Spawn(string prefab, Vector3 offset, float yaw = 0f)
	{
		return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefab), Tank.position + offset, Quaternion.Euler(0, yaw, 0));
	}
}
