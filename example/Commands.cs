using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's console: runs the user's commands, one a line, and prints what the screen shows.
/// </summary>
public static class Commands
{
	const float frameTime = 0.02f;
	static Dictionary<string, Vector2> heldSticks = new Dictionary<string, Vector2>();

	public static void Main()
	{
		Scenes.Register();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	public static void Run(string line)
	{
		Console.WriteLine("> " + line);
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			if (words.Length > 0)
			{
				Do(words);
			}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is KeyNotFoundException)
		{
			Console.WriteLine("error: " + e.Message);
		}
	}

	static void Do(string[] words)
	{
		switch (words[0])
		{
			case "load":
				heldSticks.Clear();
				Host.Load(words[1]);
				Frame();
				break;
			case "open":
			case "close":
				Find(words[1]).SetActive(words[0] == "open");
				break;
			case "click":
				Find(words[1]).SendMessage(words[2]);
				break;
			case "value":
				Find(words[1]).GetComponent<UISlider>().value = Number(words[2]);
				break;
			case "key":
				Host.Key(Enum.Parse<KeyCode>(words[1]), words[2] == "down");
				break;
			case "stick":
				Stick(words[1], new Vector2(Number(words[2]), Number(words[3])));
				break;
			case "tap":
				Joystick("On_JoystickDoubleTap", words[1], default);
				break;
			case "wait":
				for (int i = 0; i < Math.Round(Number(words[1]) / frameTime); i++)
				{
					Frame();
				}
				break;
			case "seed":
				UnityEngine.Random.InitState(int.Parse(words[1]));
				break;
			case "show":
				if (words.Length > 1)
				{
					Transform t = Find(words[1]).transform;
					Console.WriteLine(words[1] + ": position " + t.position + " rotation " + t.rotation.eulerAngles);
				}
				else
				{
					Show();
				}
				break;
			default:
				throw new ArgumentException("unknown command " + words[0]);
		}
	}

	static GameObject Find(string name) => Host.Find(name) ?? throw new ArgumentException("no object " + name);

	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	/// <summary>
	/// A stick is held, and reports every frame, until it is put back at 0 0.
	/// </summary>
	static void Stick(string name, Vector2 axis)
	{
		if (axis.x == 0 && axis.y == 0)
		{
			heldSticks.Remove(name);
			return;
		}
		if (!heldSticks.ContainsKey(name))
		{
			Joystick("On_JoystickMoveStart", name, axis);
		}
		heldSticks[name] = axis;
	}

	static void Joystick(string message, string name, Vector2 axis)
	{
		Find("InputController").SendMessage(message, new MovingJoystick { joystickName = name, joystickAxis = axis });
	}

	static void Frame()
	{
		foreach (var stick in heldSticks.ToList())
		{
			Joystick("On_JoystickMove", stick.Key, stick.Value);
		}
		Host.Frame(frameTime);
	}

	/// <summary>
	/// Every active label's text, sprite's fill and slider's value.
	/// </summary>
	static void Show()
	{
		foreach (var widget in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
		{
			string shown = widget switch
			{
				UILabel label => label.text,
				UISprite sprite => "fill " + sprite.fillAmount.ToString("0.00", CultureInfo.InvariantCulture),
				UISlider slider => slider.value.ToString("0.00", CultureInfo.InvariantCulture),
				_ => null
			};
			if (shown != null)
			{
				Transform parent = widget.transform.parent;
				Console.WriteLine((parent == null ? "" : parent.gameObject.name + "/") + widget.gameObject.name + ": " + shown);
			}
		}
	}
}
