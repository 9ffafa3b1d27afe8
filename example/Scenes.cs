using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// What the Unity editor holds for the game: its scenes, in build order, and its prefabs, built in code.
/// Objects are named after the fields that hold them.
/// </summary>
public static class Scenes
{
	const int uiLayer = 5;
	static GameObject explosion;
	static GameObject enemy;
	static GameObject[] rocks;

	public static void Register()
	{
		if (explosion != null)
			return;
		Host.AddPrefab("Root", Root);
		Host.AddPrefab("Tank_DamageSmoke", () => new GameObject("Tank_DamageSmoke"));
		explosion = Host.AddPrefab("Explosion", () => Add<DamageSkill>("Explosion").gameObject);
		Host.AddPrefab("Bullet/PlayerBullet", () => Bullet("PlayerBullet", "Player"));
		Host.AddPrefab("Bullet/EnemyBullet", () => Bullet("EnemyBullet", "Enemy"));
		enemy = Host.AddPrefab("Enemy", Enemy);
		rocks = new[] { Host.AddPrefab("Rock", () => Rock(6)), Host.AddPrefab("BigRock", () => Rock(12)) };
		Host.AddScene("MainMenu", MainMenu);
		Host.AddScene("Armory", Armory);
		Host.AddScene("Level", Level);
	}

	static GameObject Go(string name, Transform parent = null, Vector3 localPosition = default)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	static T Add<T>(string name, Transform parent = null) where T : Component => Go(name, parent).AddComponent<T>();

	static UILabel Label(string name, Transform parent, string text = "")
	{
		var label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	static GameObject Inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static GameObject Solid(GameObject go, Vector3 size, float mass, float drag)
	{
		go.AddComponent<BoxCollider>().size = size;
		var body = go.AddComponent<Rigidbody>();
		body.mass = mass;
		body.drag = drag;
		return go;
	}

	static GameObject Root()
	{
		var root = new GameObject("Root");
		root.AddComponent<GameManager>();
		root.AddComponent<AdManager>();
		return root;
	}

	static GameObject Bullet(string name, string tagDamage)
	{
		var hit = Add<DamageHitActive>(name);
		hit.explosiveObject = explosion;
		hit.TagDamage = tagDamage;
		hit.gameObject.AddComponent<MoverMissile>();
		hit.gameObject.AddComponent<Rigidbody>();
		hit.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		return hit.gameObject;
	}

	static GameObject Enemy()
	{
		var tank = Add<EnemyTank>("Enemy");
		tank.gameObject.tag = "Enemy";
		Solid(tank.gameObject, new Vector3(8, 10, 10), 100, 2);
		tank.turret = Go("turret", tank.transform, new Vector3(0, 2, 0));
		tank.shotPoint = Go("shotPoint", tank.turret.transform, new Vector3(0, 0, 6)).transform;
		tank.parent = Go("parent", tank.transform).transform;
		Add<Animator>("hull", tank.parent).enabled = false;
		Add<Animator>("tracks", tank.parent).enabled = false;
		return tank.gameObject;
	}

	static GameObject Rock(float size)
	{
		var rock = new GameObject("Rock");
		rock.AddComponent<BoxCollider>().size = Vector3.one * size;
		return rock;
	}

	static void MainMenu()
	{
		Add<LoadObject>("LoadObject");
		var select = Add<SelectMap>("SelectMap");
		select.loadingObject = Inactive(Go("loadingObject", select.transform));
		select.level = Label("level", select.transform);
		Inactive(select.gameObject);
		var setting = Add<SettingGun>("SettingGun");
		setting.sliderAudio = Slider("sliderAudio", setting.gameObject, "OnAudioChange");
		setting.sliderMusic = Slider("sliderMusic", setting.gameObject, "OnMusicChange");
		Inactive(setting.gameObject);
		var window = Add<LanguageWin>("LanguageWin");
		window.glowSprite = Add<UISprite>("glowSprite", window.transform);
		window.items = Enum.GetNames<LanguageCode>().Select((code, row) => LanguageItem(code, row, window.transform)).ToArray();
	}

	static UISlider Slider(string name, GameObject receiver, string functionName)
	{
		var slider = Add<UISlider>(name, receiver.transform);
		slider.eventReceiver = receiver;
		slider.functionName = functionName;
		return slider;
	}

	static LanguageItem LanguageItem(string code, int row, Transform window)
	{
		var item = Add<LanguageItem>(code, window);
		item.transform.localPosition = new Vector3(0, -row, 0);
		item.name = Label("name", item.transform);
		item.englishName = Label("englishName", item.transform);
		return item;
	}

	static void Armory()
	{
		Add<LoadObject>("LoadObject");
		var armory = Add<ArmoryUI>("ArmoryUI");
		var slide = Add<TweenPosition>("buyModule", armory.transform);
		slide.from = slide.transform.localPosition = new Vector3(0, -500, 0);
		slide.enabled = false;
		armory.buyModule = slide.gameObject;
		armory.intro = Label("intro", slide.transform);
		armory.value = Label("value", slide.transform);
		armory.addValue = Label("addValue", slide.transform);
		armory.price = Label("price", slide.transform);
		armory.scoreLabel = Label("scoreLabel", armory.transform);
		armory.moneyLabel = Label("moneyLabel", armory.transform);
	}

	static void Level()
	{
		Add<LoadObject>("LoadObject");
		var terrain = Go("terrain", null, new Vector3(500, -1, 500));
		terrain.AddComponent<Renderer>();
		terrain.AddComponent<BoxCollider>().size = new Vector3(1200, 2, 1200);
		var level = Add<GameLevel>("GameLevel");
		level.terrain = terrain;
		level.materialList = new[] { new Material("Grass"), new Material("Sand") };
		level.rockList = rocks;
		level.rockParent = Go("rockParent").transform;
		Add<InputController>("InputController");
		var tank = Player();
		Gui(tank);
		var spawner = Add<EnemySpawner>("EnemySpawner");
		spawner.Objectman = new[] { enemy };
		spawner.hp = Enumerable.Range(0, 3).Select(i => HealthBar("hp" + i, spawner.transform)).ToArray();
		spawner.radius = 1000;
		Add<Camera>("UICamera").cullingMask = 1 << uiLayer;
		Add<UIMiniMap>("UIMiniMap");
	}

	static UISprite HealthBar(string name, Transform parent)
	{
		var bar = Add<UISprite>(name, parent);
		bar.gameObject.layer = uiLayer;
		Inactive(bar.gameObject);
		return bar;
	}

	static Tank Player()
	{
		var tank = Add<Tank>("Tank");
		tank.gameObject.tag = "Player";
		tank.transform.position = new Vector3(500, 50, 500);
		Solid(tank.gameObject, new Vector3(8, 10, 10), 10, 2);
		tank.turret = Go("turret", tank.transform, new Vector3(0, 2, 0));
		tank.barrel = Go("barrel", tank.turret.transform, new Vector3(0, 0.5f, 2));
		tank.shotPoint = Go("shotPoint", tank.barrel.transform, new Vector3(0, 0, 8)).transform;
		tank.recoilPos = Go("recoilPos", tank.transform, new Vector3(0, 0, 3)).transform;
		// The crosshair, in the GUI's coordinates.
		tank.focus = Go("focus");
		return tank;
	}

	static GameObject WorldCamera(string name, Transform parent, Vector3 localPosition, float pitch)
	{
		var camera = Go(name, parent, localPosition);
		camera.transform.localRotation = Quaternion.Euler(pitch, 0, 0);
		camera.AddComponent<Camera>().cullingMask = 1;
		camera.AddComponent<CameraShake>();
		return camera;
	}

	static void Gui(Tank tank)
	{
		var gui = Add<GUIManager>("GUIManager");
		var ui = gui.transform;
		gui.MoveJoyStickSprite = Go("MoveJoyStickSprite", ui);
		gui.AimJoyStick = Go("AimJoyStick", ui);
		gui.MoveButtons = Go("MoveButtons", ui);
		gui.MoveJoyStick = Go("MoveJoyStick", ui);
		gui.AboveCamera = WorldCamera("AboveCamera", tank.transform, new Vector3(0, 30, -40), 30);
		gui.FrontCamera = Inactive(WorldCamera("FrontCamera", tank.turret.transform, new Vector3(0, 4, -12), 0));
		gui.scopeCamera = Inactive(WorldCamera("scopeCamera", tank.barrel.transform, new Vector3(0, 1, 1), 0));
		gui.scopeCameraTransform = Go("scopeCameraTransform", tank.barrel.transform, new Vector3(0, 1, 1)).transform;
		var fire = Add<UISprite>("fire", ui);
		fire.alpha = 0;
		gui.fire = fire.gameObject.AddComponent<TweenAlpha>();
		gui.fire.to = 0;
		gui.fire.enabled = false;
		gui.scopeView = Inactive(Go("scopeView", ui));
		gui.focusSprite = Inactive(Go("focusSprite", ui));
		gui.zoomButton = Inactive(Go("zoomButton", ui));
		gui.shotViewButton = Inactive(Go("shotViewButton", ui));
		gui.zoomValue = Label("zoomValue", ui, "1x");
		gui.shotCameratxt = Label("shotCameratxt", ui);
		gui.guiCamera = Go("guiCamera", ui);
		gui.damageLabel = Label("damageLabel", ui);
		gui.damageValue = Add<UISlider>("damageValue", ui);
		gui.damageValue.value = 1;
		var gameOver = Label("gameOverLabel", ui, "Game Over");
		var grow = gameOver.gameObject.AddComponent<TweenScale>();
		grow.from = Vector3.zero;
		grow.enabled = false;
		gui.gameOverLabel = Inactive(gameOver.gameObject);
		gui.mainmenuButton = Go("mainmenuButton", ui);
		gui.shotButton = Add<UISprite>("shotButton", ui);
		gui.alertCloseObject = Inactive(Label("alertCloseObject", ui, "Enemy close!").gameObject);
		gui.centerTransform = Go("centerTransform", ui).transform;
		gui.timeLabel = Label("timeLabel", ui);
		gui.killedCountLabel = Label("killedCountLabel", ui);
		gui.hp = Add<UISprite>("hp", ui);
	}
}
