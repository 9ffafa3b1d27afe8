using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void ArmoryBuysAPartWithSavedCoins()
	{
		PlayerPrefs.SetInt("coin", 1000);
		Run("load Armory", "wait 0.1", "click ArmoryUI GunButton", "wait 1");
		Assert.Equal(new[] { "1000", "Attack", "10", "5", "300" }, new[] { Text("moneyLabel"), Text("intro"), Text("value"), Text("addValue"), Text("price") });
		Assert.Equal(0f, Host.Find("buyModule").transform.localPosition.y, 2);
		Run("click ArmoryUI BuyButton");
		Assert.Equal(new[] { "700", "15" }, new[] { Text("moneyLabel"), Text("value") });
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal(700, PlayerPrefs.GetInt("coin"));
		Assert.Equal(15, PlayerPrefs.GetInt("attackForce"));
		Run("click ArmoryUI BackButton", "wait 0.02");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
