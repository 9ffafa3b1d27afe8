/*
 * One row of a language list. InitialData fills the labels for a language code and marks the row
 * with the parent's glow sprite if that language is current. SwitchLanguage applies the code and
 * moves the glow here.
 */
using UnityEngine;

public class LanguageItem : MonoBehaviour {
	public UILabel name;
	public UILabel englishName;

	public LanguageWin parent;

	private string lang;

	/// <summary>
	/// Initializes the data.
	/// </summary>
	/// <param name="lang">lang type</param>
	public void InitialData(string lang){
		this.name.text = LanguageWin.CodeToName(LocalizationSettings.GetLanguageEnum(lang));
		this.englishName.text = Language.CodeToEnglishName (LocalizationSettings.GetLanguageEnum (lang));
		this.lang = lang;
		if (LocalizationSettings.GetLanguageEnum (lang) == Language.CurrentLanguage ()) {
			print (transform.position);
			// Places the glow 1 unit left of and 0.13 below this row, at z 0.
			parent.glowSprite.transform.position =  new Vector3(transform.position.x-1f,transform.position.y-0.13f,0f);
		}
	}
	public void SwitchLanguage(){
		Language.SwitchLanguage (lang);
		parent.glowSprite.transform.position =  new Vector3(transform.position.x-1f,transform.position.y-0.13f,0f);
	}


}
