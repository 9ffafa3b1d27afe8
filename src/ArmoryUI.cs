/*
 * Runs the armory screen. Choosing one of four upgrades (Barrel, Turret, Gun, Tracks) slides in a
 * shared buy panel and fills it with that stat's localized name, current value, increment and
 * price, and records the choice in type. BuyButton then spends coins and raises the matching
 * GameManager stat, saving both to PlayerPrefs. The price is read back from the price label, so a
 * selection must fill that label before a purchase.
 */
using UnityEngine;

public class ArmoryUI : MonoBehaviour {

	public GameObject buyModule;
	public UILabel intro;
	public UILabel value;
	public UILabel addValue;
	public UILabel price;

	public UILabel scoreLabel;
	public UILabel moneyLabel;

	/// <summary>
	/// Key of the upgrade last chosen. BuyButton matches it against the four strings the selection
	/// methods assign.
	/// </summary>
	string type;

	// Use this for initialization
	void Start () {
		FlurryAgent.Instance.logEvent("Armory");
		scoreLabel.text = ""+GameManager.instance.prefHighScore;
		moneyLabel.text = ""+GameManager.instance.prefCoins; 
	}
	public void BackButton(){
		Application.LoadLevel("MainMenu");
	}
	void BarrelButton(){
		type = "Barrel";
		// Rewinding before Play makes the panel slide in again even when an earlier selection
		// already showed it.
		buyModule.GetComponent<TweenPosition>().ResetToBeginning();
		buyModule.GetComponent<TweenPosition>().Play();
		intro.text = Language.Get("Fire_Speed");
		value.text = ""+ GameManager.fireSpeed;
		addValue.text = ""+ GameManager.addFireSpeed;
		price.text = ""+ GameManager.barrelPrice;
	}
	void TurretButton(){
		type = "Turret";
		buyModule.GetComponent<TweenPosition>().ResetToBeginning();
		buyModule.GetComponent<TweenPosition>().Play();
		intro.text = Language.Get("Armor");
		value.text = ""+ GameManager.armor;
		addValue.text = ""+ GameManager.addArmor;
		price.text = ""+ GameManager.turretPrice;
		
	}
	void GunButton(){
		type = "Gun";
		buyModule.GetComponent<TweenPosition>().ResetToBeginning();
		buyModule.GetComponent<TweenPosition>().Play();
		intro.text = Language.Get("Attack");
		value.text = ""+ GameManager.attackForce;
		addValue.text = ""+ GameManager.addAttack;
		price.text = ""+ GameManager.gunPrice;
	}
	void TracksButton(){
		type = "Tracks";
		buyModule.GetComponent<TweenPosition>().ResetToBeginning();
		buyModule.GetComponent<TweenPosition>().Play();
		intro.text = Language.Get("Movement Speed");
		value.text = ""+ GameManager.movementSpeed;
		addValue.text = ""+ GameManager.addMovementspeed;
		price.text = ""+ GameManager.tracksPrice;
	}
	public void BuyButton(){
		// The cost is the label text set by the last selection. With fewer coins than that,
		// nothing is charged or upgraded.
		if(GameManager.instance.prefCoins<int.Parse(price.text)){
			return;
		}
		FlurryAgent.Instance.logEvent(type);
		// Example: 500 coins and a price of 200 leave 300, which is saved under "coin" and shown
		// at once.
		GameManager.instance.prefCoins -= int.Parse(price.text);
		PlayerPrefs.SetInt("coin", GameManager.instance.prefCoins);
		moneyLabel.text = ""+GameManager.instance.prefCoins;

				
		// Only the chosen stat grows by its increment. The value label is refreshed so repeated
		// buys show the running total, while the increment and price labels stay as they were.
		if (type == "Barrel"){
			GameManager.fireSpeed += GameManager.addFireSpeed;
			value.text = ""+ GameManager.fireSpeed;
			PlayerPrefs.SetInt("fireSpeed", GameManager.fireSpeed);
		}else if (type == "Turret"){
			GameManager.armor += GameManager.addArmor;
			value.text = ""+ GameManager.armor;
			PlayerPrefs.SetInt("armor", GameManager.armor);
		}else if (type == "Gun"){
			GameManager.attackForce += GameManager.addAttack;
			value.text = ""+ GameManager.attackForce;
			PlayerPrefs.SetInt("attackForce", GameManager.attackForce);	
		}else if (type == "Tracks"){
			GameManager.movementSpeed += GameManager.addMovementspeed;
			value.text = ""+ GameManager.movementSpeed;
			PlayerPrefs.SetInt("movementSpeed", GameManager.movementSpeed);	
		}
	}
}
