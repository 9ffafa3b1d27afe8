using System.Globalization;
using UnityEngine;

public class LanguageWin : MonoBehaviour
{
	public UISprite glowSprite;
	public LanguageItem[] items;

	void Start()
	{
		// One language an item, in LanguageCode's order.
		for (int i = 0; i < items.Length; i++)
		{
			items[i].parent = this;
			items[i].InitialData(((LanguageCode)i).ToString());
		}
	}

	/// <summary>
	/// The language's name in that language.
	/// </summary>
	public static string CodeToName(LanguageCode code)
	{
		return new CultureInfo(code.ToString()).NativeName;
	}
}
