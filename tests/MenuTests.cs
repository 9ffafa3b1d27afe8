/*
 * Tests of the menus: the armory, map selection, gun settings and the language window. They seed
 * prefs before loading a scene and reread the prefs file afterwards to check what was written.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void ArmoryBuysAPartWithSavedCoins()
	{
		// Written to the test's own prefs file before the Armory scene loads.
		PlayerPrefs.SetInt("coin", 1000);
		Run("load Armory", "wait 0.1", "click ArmoryUI GunButton", "wait 1");
		// The attack part is expected to cost 300 and to raise the value from 10 by 5.
		Assert.Equal(new[] { "1000", "Attack", "10", "5", "300" }, new[] { Text("moneyLabel"), Text("intro"), Text("value"), Text("addValue"), Text("price") });
		Assert.Equal(0f, Host.Find("buyModule").transform.localPosition.y, 2);
		Run("click ArmoryUI BuyButton");
		// 1000 - 300 leaves 700 coins, and 10 + 5 gives an attack value of 15.
		Assert.Equal(new[] { "700", "15" }, new[] { Text("moneyLabel"), Text("value") });
		// Setting path to itself clears the cached values, so the next reads come from the file
		// and prove the purchase was written to disk.
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal(700, PlayerPrefs.GetInt("coin"));
		Assert.Equal(15, PlayerPrefs.GetInt("attackForce"));
		Run("click ArmoryUI BackButton", "wait 0.02");
		// A scene change shows only after a following wait, because LoadLevel only records the
		// pending scene.
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}


	[Fact]
	public void MapSelectLoadsTheBattleAndGoesBack()
	{
		Run("load MainMenu", "open SelectMap");
		Assert.Equal("Level 1", Text("level"));
		Run("click SelectMap OnSelectMap");
		// The loading object is active before that wait, while the scene name has not yet changed.
		Assert.True(Host.Find("loadingObject").activeSelf);
		Run("wait 0.02");
		Assert.Equal("Level", Application.loadedLevelName);
		Run("load MainMenu", "open SelectMap", "click SelectMap BackMapButton", "wait 0.02");
		Assert.False(Host.Find("SelectMap").activeSelf);
	}

	[Fact]
	public void GunSettingsShowAndSaveWhatSetsTheShellSpeed()
	{
		PlayerPrefs.SetFloat("weight", 0.2f);
		Run("load MainMenu", "open SettingGun");
		// sliderAudio shows the saved weight of 0.2, and sliderMusic starts at 0.5 with no stored
		// value.
		Assert.Equal(new[] { 0.2f, 0.5f }, new[] { Get<UISlider>("sliderAudio").value, Get<UISlider>("sliderMusic").value });
		Run("value sliderMusic 1", "click SettingGun CloseButton");
		Assert.False(Host.Find("SettingGun").activeSelf);
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal(1f, PlayerPrefs.GetFloat("speed"));
		Run("load Level", "wait 0.1", "click GUIManager ShotButton", "wait 0.02");
		// Setting sliderMusic to 1 saves speed 1, and the next shot leaves at 210 units per
		// second, rounded.
		Assert.Equal(210f, Get<Rigidbody>("PlayerBullet").velocity.magnitude, 0);
	}

	[Fact]
	public void LanguageWindowSwitchesTheLanguageForGood()
	{
		Run("load MainMenu");
		LanguageItem english = Get<LanguageItem>("EN"), french = Get<LanguageItem>("FR");
		Assert.Equal(new[] { "English", "English", "français", "French" }, new[] { english.name.text, english.englishName.text, french.name.text, french.englishName.text });
		// The glow sits on the English item at y -0.13. It moves down by exactly 1 to the French
		// item.
		Assert.Equal(-0.13f, Host.Find("glowSprite").transform.position.y, 3);
		Run("click FR SwitchLanguage");
		Assert.Equal(-1.13f, Host.Find("glowSprite").transform.position.y, 3);
		// Keys with no translation come back unchanged.
		Assert.Equal(new[] { "Attaque", "Unmatched key" }, new[] { Language.Get("Attack"), Language.Get("Unmatched key") });
		// Rereading the prefs file before the Armory loads shows that the language choice survives
		// in storage.
		PlayerPrefs.path = PlayerPrefs.path;
		Run("load Armory", "click ArmoryUI GunButton");
		Assert.Equal("Attaque", Text("intro"));
	}
}

public class MenuRuleTests : GameTest
{
	[Fact]
	public void BuyWithTooFewCoinsChangesNothing()
	{
		// 299 is one coin short of the 300 price.
		PlayerPrefs.SetInt("coin", 299);
		Run("load Armory", "click ArmoryUI GunButton", "click ArmoryUI BuyButton");
		Assert.Equal(new[] { "299", "10" }, new[] { Text("moneyLabel"), Text("value") });
		// A default of 10 passes whether attackForce was never stored or was stored as 10.
		Assert.Equal(10, PlayerPrefs.GetInt("attackForce", 10));
	}
}
