// The game's five scenes as the Unity player would load them, each built in one plain method with
// only the objects, names, children, components, field values and button wiring that the game's
// scripts look up. Art and sound are blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Scenes are registered in build order, so index 0 is Splash and index 4 is BackUp. Host.Start
	/// loads index 0, and Player.RequestScene(int) resolves indexes through this list, so
	/// reordering these calls changes which scene a number means. Player.Reset clears the list
	/// before each Start, so calling Register again adds no duplicates.
	/// </summary>
	public static void Register()
	{
		Player.Register("Splash", Splash);
		Player.Register("Menu", Menu);
		Player.Register("Levels", Levels);
		Player.Register("Store", Store);
		Player.Register("BackUp", BackUp);
		// The project's layer collision matrix: shots pass their own side, slots only feel what is dropped on them.
		foreach (string other in new[] { "Slot", "Soldier" }) Physics2D.IgnoreLayerCollision(Layer("Bullet"), Layer(other));
		foreach (string other in new[] { "Slot", "Enemy" }) Physics2D.IgnoreLayerCollision(Layer("EnemyBullet"), Layer(other));
		foreach (string other in new[] { "Enemy", "Hearth", "Star" }) Physics2D.IgnoreLayerCollision(Layer("Slot"), Layer(other));
	}

	/// <summary>
	/// Turns a layer name into the index that go.layer and the collision matrix take. Body, the
	/// slots, the enemies and the matrix above all go through it.
	/// </summary>
	static int Layer(string name) => LayerMask.NameToLayer(name);

	/// <summary>
	/// SetParent keeps the world position, so localPosition is set after it, and that order makes x
	/// and y offsets from the parent. Passing typeof(RectTransform) among the types gives the
	/// object a RectTransform instead of a plain Transform. Scene builders run while
	/// Player.building is set, so nothing made here gets Awake until the whole scene exists.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, params Type[] types)
	{
		var go = new GameObject(name, types);
		go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static Text Label(string name, Transform parent, string text = "")
	{
		Text label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Image Picture(string name, Transform parent) => Make(name, parent).AddComponent<Image>();

	/// <summary>
	/// The Image is added before the Button on the same object. A null onClick leaves the button
	/// with no listener, for callers that add one later, as the chooser items do with a listener
	/// that needs the button's own object.
	/// </summary>
	static Button Press(string name, Transform parent, UnityAction onClick)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<Image>();
		Button button = go.AddComponent<Button>();
		if (onClick != null) button.onClick.AddListener(onClick);
		return button;
	}

	/// <summary>A scroll button held down for a moment: its enter handler on press, its exit handler on release.</summary>
	static Button Hold(string name, Transform parent, MonoBehaviour owner, UnityAction enter, UnityAction exit) =>
		Press(name, parent, () => { enter(); owner.StartCoroutine(Release(exit)); });

	/// <summary>
	/// StartCoroutine runs this to its first yield at once, and the player then steps it once per
	/// later frame, so exit runs on the tenth frame after the press. The player drops a coroutine
	/// whose owner is destroyed or inactive, and then exit never runs.
	/// </summary>
	static IEnumerator Release(UnityAction exit)
	{
		for (int i = 0; i < 10; i++) yield return null;
		exit();
	}

	/// <summary>
	/// Each clip carries only a name, and the array keeps the order of the names, so musics[0]
	/// below is Theme1.
	/// </summary>
	static AudioClip[] Clips(params string[] names) => Array.ConvertAll(names, n => new AudioClip { name = n });

	/// <summary>
	/// Camera.main looks for an active object with this tag and a Camera. WorldToScreenPoint
	/// subtracts only this object's x and y, so with the camera at x = y = 0 the world point (1, 2)
	/// lands on screen at (1060, 740); the host's tap and drag go through that mapping.
	/// </summary>
	static GameObject MainCamera()
	{
		GameObject camera = Make("Main Camera", null, 0, 0);
		camera.transform.position = new Vector3(0, 0, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return camera;
	}

	/// <summary>
	/// One clip serves both the AudioSource and the Splash script's Bubble field, so both hold the
	/// same AudioClip object.
	/// </summary>
	static void Splash()
	{
		GameObject splash = Make("Splash");
		splash.AddComponent<Animator>();
		AudioClip[] bubble = Clips("Bubble");
		splash.AddComponent<AudioSource>().clip = bubble[0];
		splash.AddComponent<Splash>().Bubble = bubble[0];
	}

	/// <summary>
	/// The three managers are children of S&amp;M, and Player keeps a child across scene loads
	/// whenever any ancestor is kept, so whatever keeps S&amp;M keeps all three with it.
	/// </summary>
	static void Menu()
	{
		GameObject sm = Make("S&M");
		sm.AddComponent<SoundAndMusic>().isPersistant = true;
		GameObject music = Make("MusicManager", sm.transform);
		MusicManager musicManager = music.AddComponent<MusicManager>();
		musicManager.musics = Clips("Theme1", "Theme2");
		// The music source starts with the first theme, Theme1.
		music.AddComponent<AudioSource>().clip = musicManager.musics[0];
		GameObject sound = Make("SoundManager", sm.transform);
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundManager>().sounds = Clips("Click", "Pick", "Place", "Coin", "Win");
		GameObject other = Make("OtherSounds", sm.transform);
		other.AddComponent<AudioSource>();
		other.AddComponent<OtherSounds>().sounds = Clips("Hit1", "Hit2", "Hit3", "Hit4");

		GameObject canvas = Make("Canvas");
		// Menu and MenuController share the Canvas object, and the buttons below call their
		// methods directly, with no lookup.
		Menu menu = canvas.AddComponent<Menu>();
		MenuController controller = canvas.AddComponent<MenuController>();
		Press("Play", canvas.transform, menu.PlayButton);
		Press("Store", canvas.transform, menu.Store);
		// The MusicOff picture is a child of the Music button, and the controller gets that
		// picture's object, not the button's. The Sound line below follows the same pattern.
		controller.musicPassiveObject = Picture("MusicOff", Press("Music", canvas.transform, controller.ChangeMusicSetting).transform).gameObject;
		controller.soundPassiveObject = Picture("SoundOff", Press("Sound", canvas.transform, controller.ChangeSoundSetting).transform).gameObject;
	}

	/// <summary>The loading object that SceneLoader shows: child 0 holds Loading, whose own child 0 is the screen with the bar.</summary>
	static GameObject LoadingBar()
	{
		// Both loading and its screen start inactive, and Player awakens only active objects after
		// a build. So Loading gets Awake only when loading is set active, through AwakeTree, and
		// the still-inactive screen is skipped then.
		GameObject loading = Make("Loading");
		GameObject bar = Make("LoadingBar", loading.transform);
		Loading script = bar.AddComponent<Loading>();
		GameObject screen = Make("LoadingScreen", bar.transform);
		script.loadingText = Label("Percent", screen.transform);
		script.leftImage = Picture("Left", screen.transform);
		script.rightImage = Picture("Right", screen.transform);
		screen.SetActive(false);
		loading.SetActive(false);
		return loading;
	}

	static void Levels()
	{
		// The loader gets the inactive LoadingBar tree and isLevelScene. The level buttons are
		// built below, in pages of seven, inside Content.
		SceneLoader loader = MainCamera().AddComponent<SceneLoader>();
		loader.isLevelScene = true;
		loader.loading = LoadingBar();
		Make("GAv3").AddComponent<GoogleAnalyticsV3>();
		Make("LevelController").AddComponent<LevelController>();
		GameObject content = Make("Content", null, 0, 0, typeof(RectTransform));
		CheckLevel first = null;
		for (int level = 1; level <= 21; level++)
		{
			// A new page starts at levels 1, 8 and 15, where level % 7 == 1, and level / 7 + 1
			// names them Page1, Page2 and Page3.
			if (level % 7 == 1) Make("Page" + (level / 7 + 1), content.transform);
			// The parent is Content's last child, the page made most recently, so levels 1-7 go
			// under Page1 and so on. Each button is named by its number, so the host's Find("8")
			// reaches level 8.
			GameObject button = Make(level.ToString(), content.transform.GetChild(content.transform.childCount - 1));
			button.AddComponent<Image>();
			button.AddComponent<Button>();
			Picture("Frame", button.transform);
			Picture("Number", button.transform);
			CheckLevel check = button.AddComponent<CheckLevel>();
			check.index = level;
			// Integer division puts levels 1-7 in type 1, 8-14 in type 2 and 15-21 in type 3.
			check.levelType = (level - 1) / 7 + 1;
			check.maxEnemyIndex = 40;
			// Rises by 5 every three levels: levels 1-3 give 20, 4-6 give 25, and level 21 gives
			// 20 + 6 * 5 = 50.
			check.targetEnemyIndex = 20 + (level - 1) / 3 * 5;
			// Keeps level 1's CheckLevel, whose Back method the root Back button calls.
			first = first ?? check;
		}
		Press("Back", null, first.Back);
	}

	static void Store()
	{
		GameObject camera = MainCamera();
		// StoreController sits on the camera and gets the coin label and the Units panel, which
		// holds the four unit panels.
		StoreController store = camera.AddComponent<StoreController>();
		store.playerCoinText = Label("Coin", null);
		GameObject scroll = Make("UnitScroll");
		ScrollRect scrollRect = scroll.AddComponent<ScrollRect>();
		CharScrollView view = scroll.AddComponent<CharScrollView>();
		GameObject inner = Make("Units", scroll.transform, 0, 0, typeof(RectTransform));
		// ScrollRect.content takes a RectTransform, which is why Units is made with
		// typeof(RectTransform) and the cast holds.
		scrollRect.content = (RectTransform)inner.transform;
		store.innerPanel = inner.transform;
		// Base stats, indexed by unit: Unit1 uses hp 10 and rate 3, and Unit4 uses hp 20 and rate
		// 4.
		int[] hp = { 10, 12, 16, 20 }, rate = { 3, 4, 3, 4 };
		for (int i = 0; i < 4; i++)
		{
			GameObject panel = Make("Unit" + (i + 1), inner.transform);
			Make("Effect", panel.transform);
			foreach (string row in new[] { "HP", "Rate" })
			{
				// Each panel gets an HP row and a Rate row with the same layout. The row's buy
				// button is named after the row and the unit number, such as HP1 or Rate3, and
				// gets no listener here.
				Transform line = Make(row, panel.transform).transform;
				Label("Title", line, row);
				Label("Value", line);
				Transform button = Press(row + (i + 1), line, null).transform;
				Label("Label", button);
				Transform price = Make("Price", button).transform;
				Picture("Coin", price);
				Label("Amount", price);
			}
			StoreUnit unit = panel.AddComponent<StoreUnit>();
			unit.unitName = "Unit" + (i + 1);
			// Worked values: maxHp is hp + 10, giving 20, 22, 26 and 30; maxRate is rate - 1,
			// giving 2, 3, 2 and 3; priceIndex runs 10, 15, 20, 25.
			unit.maxHp = hp[i] + 10;
			unit.maxRate = rate[i] - 1;
			unit.priceIndex = 10 + 5 * i;
		}
		// The host can only click, so a scroll button runs its enter handler on the click and its
		// exit handler about ten frames later, through a coroutine on the scroll view.
		Hold("ScrollUp", null, view, view.scrollUpEnter, view.scrollUpExit);
		Hold("ScrollDown", null, view, view.scrollDownEnter, view.scrollDownExit);
		Press("Back", null, store.Back);
	}

	// The roster, in the chooser's and the spawner panel's order as CharacterChooser.characterIndex
	// counts it: places 0-9 soldiers ("char"), 10-14 power items. Id, type, what it does, price,
	// refill seconds, and a soldier's power and attack cooldown.
	static readonly (string id, string type, string kind, int price, float countDown, int power, float cooldown)[] roster =
	{
		("akin", "char", "melee", 20, 3, 2, 1), ("okcu", "char", "stun", 30, 4, 2, 2), ("topcu", "char", "splash", 40, 5, 2, 2), ("kumbara", "char", "box", 25, 5, 2, 1),
		("mizrakci", "char", "melee", 30, 4, 3, 1.5f), ("sapanci", "char", "ranged", 25, 4, 1, 1.5f), ("tufekci", "char", "ranged", 45, 5, 3, 2),
		("baltaci", "char", "melee", 50, 6, 4, 2), ("buyucu", "char", "stun", 55, 6, 3, 2.5f), ("havanci", "char", "splash", 60, 7, 3, 3),
		("yavas", "power", "slow", 15, 8, 0, 0), ("yapiskan", "power", "sticky", 15, 8, 0, 0), ("bomba", "power", "bomb", 30, 10, 0, 0),
		("guc", "power", "buff", 20, 8, 0, 0), ("etiket", "power", "debuff", 20, 8, 0, 0),
	};
	/// <summary>
	/// Lane heights from top to bottom, 2 world units apart, with index 0 the top lane at y = 4.
	/// The slots, the enemy spawner's lanes and the hearths all take their y from this array.
	/// </summary>
	static readonly float[] lanes = { 4, 2, 0, -2, -4 };

	static GameObject Body(string name, string layer, string tag = "Untagged")
	{
		GameObject go = Make(name);
		go.layer = Layer(layer);
		go.tag = tag;
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	/// <summary>
	/// The trigger circle and the Rigidbody2D let the shot meet colliders, and its layer decides
	/// which: Bullet skips Slot and Soldier, EnemyBullet skips Slot and Enemy. Prefab takes the
	/// object out of the scene, so it never runs; only copies made by Instantiate do.
	/// </summary>
	static Transform Shot(string name, string layer, float damage, bool stun = false, bool splash = false)
	{
		GameObject go = Body(name, layer);
		CircleCollider2D collider = go.AddComponent<CircleCollider2D>();
		collider.isTrigger = true;
		collider.radius = 0.2f;
		go.AddComponent<Rigidbody2D>();
		Bullet bullet = go.AddComponent<Bullet>();
		bullet.damageIndex = damage;
		bullet.withStun = stun;
		bullet.splash = splash;
		return Player.Prefab(go.transform);
	}

	/// <summary>What a spawner hands out: soldiers, the money box and the power items, each a prefab with a Unit.</summary>
	static Transform Item(int place)
	{
		// Price and refill time are not used here; the spawner loop reads them from the roster
		// itself.
		var (id, type, kind, _, _, power, cooldown) = roster[place];
		bool soldier = type == "char";
		bool field = kind == "slow" || kind == "sticky";
		// Capitalizes the id for the name, so "akin" becomes Akin. Soldiers go on the Soldier
		// layer with the Soldier tag, slow and sticky items on SlowObject, and bomb, buff and
		// debuff items on Default, untagged.
		GameObject go = Body(char.ToUpper(id[0]) + id.Substring(1), soldier ? "Soldier" : field ? "SlowObject" : "Default", soldier ? "Soldier" : "Untagged");
		// Buff and debuff items get no collider; every other item gets a 0.8 box.
		if (kind != "buff" && kind != "debuff") go.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
		Unit unit = go.AddComponent<Unit>();
		// Slow, sticky and bomb items all carry unitName SlowObject, while soldiers and buff items
		// keep their own name.
		unit.unitName = field || kind == "bomb" ? "SlowObject" : go.name;
		unit.healthPoint = 10;
		unit.redColor = Color.red;
		if (soldier)
		{
			go.AddComponent<Animator>();
			Make("Fill", Make("Bar", go.transform, 0, -0.5f).transform);
			AttackController attack = go.AddComponent<AttackController>();
			// The attack script, and the money box script below, start disabled, and the player
			// sends Start and Update only to enabled behaviours. So neither acts until it is
			// enabled.
			attack.enabled = false;
			attack.isPassive = kind == "box";
			// Ranged, stun and splash soldiers shoot, melee soldiers and the box do not, and only
			// the box is passive.
			attack.isRange = kind == "ranged" || kind == "stun" || kind == "splash";
			attack.attackCountDown = cooldown;
			attack.power = power;
			attack.bulletSpeed = 300;
			// Each shooter gets its own shot prefab, with its power as damage. Okcu and buyucu
			// fire stunning Arrows, topcu and havanci splashing Balls, and sapanci and tufekci
			// Pebbles; tufekci's Pebble does 3.
			if (attack.isRange) attack.bullet = Shot(kind == "stun" ? "Arrow" : kind == "splash" ? "Ball" : "Pebble", "Bullet", power, stun: kind == "stun", splash: kind == "splash");
			if (kind == "box")
			{
				MoneyBoxController box = go.AddComponent<MoneyBoxController>();
				box.enabled = false;
				box.CountDown = 10;
			}
		}
		else if (kind == "slow") go.AddComponent<SlowObject>().countDown = 10;
		else if (kind == "buff" || kind == "debuff") go.AddComponent<BuffObject>().isDebuffObject = kind == "debuff";
		else
		{
			// Only sticky and bomb reach this branch, since slow, buff and debuff are taken above;
			// isBomb is set only for bomb.
			StickyObject sticky = go.AddComponent<StickyObject>();
			sticky.isBomb = kind == "bomb";
			sticky.sticker = Resources.Load<Transform>("Powers/Sticker");
		}
		return Player.Prefab(go.transform);
	}

	static void BackUp()
	{
		GameObject camera = MainCamera();
		// The camera carries DragDropCannon and a SceneLoader left at its defaults. The blocks
		// below build the level and fill the game script's fields.
		DragDropCannon game = camera.AddComponent<DragDropCannon>();
		camera.AddComponent<SceneLoader>();
		game.coinText = Make("Coins", null, -8, 5).AddComponent<Text>();
		GameObject backgrounds = Make("BG_Types");
		for (int i = 1; i <= 3; i++) Make("BG" + i, backgrounds.transform).AddComponent<SpriteRenderer>();
		Make("GAv3").AddComponent<GoogleAnalyticsV3>();
		// Two 1 x 12 colliders stand at x = 12 and x = -11, taller than the span of the five
		// lanes, y = -4 to 4.
		Make("Bounce", null, 12, 0).AddComponent<BoxCollider2D>().size = new Vector2(1, 12);
		Make("Bounce", null, -11, 0).AddComponent<BoxCollider2D>().size = new Vector2(1, 12);

		// The buy column: picked spawners move from the hidden spawner panel into the game panel, keeping their place.
		// The game panel stands above the top lane, as DragDropCannon hides a held unit within 1.2 of its height.
		GameObject scroll = Make("GameScroll", null, -8.5f, 0);
		game.scrollPanel = scroll.AddComponent<ScrollRect>();
		// GamePanel's world position is (-8.5, 6), 2 units over the top lane at y = 4, so it sits
		// outside the 1.2 band.
		GameObject gamePanel = Make("GamePanel", scroll.transform, 0, 6, typeof(RectTransform));
		game.scrollPanel.content = (RectTransform)gamePanel.transform;
		game.panel = gamePanel;
		GameObject spawners = Make("Spawners", null, -8.5f, 0);
		for (int i = 0; i < roster.Length; i++)
		{
			// Spawners stack 0.65 apart from y = 4.5 downward, the last at 4.5 - 0.65 * 14 = -4.6.
			// Child order follows the roster, so place 0 is Spawner_Akin and place 3 is
			// Spawner_Kumbara.
			GameObject go = Make("Spawner_" + char.ToUpper(roster[i].id[0]) + roster[i].id.Substring(1), spawners.transform, 0, 4.5f - 0.65f * i);
			Picture("Cover", go.transform);
			Label("Amount", Make("Price", go.transform).transform);
			go.AddComponent<Image>();
			go.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
			Spawner spawner = go.AddComponent<Spawner>();
			spawner.id = roster[i].id;
			spawner.price = roster[i].price;
			spawner.countDown = roster[i].countDown;
			// Item builds a separate prefab on each call, so no two spawners share one.
			spawner.Item = Item(i);
		}

		GameObject board = Make("Slots");
		for (int i = 0; i < 30; i++)
		{
			// Thirty slots in five lanes of six: i % 6 is the column, at x = -4.5 + 1.5 * column,
			// and i / 6 is the lane. Slot 12 is column 0 of lane 2, at (-4.5, 0). The 1.4 trigger
			// boxes on a 1.5 spacing leave 0.1 between neighbours, so they do not overlap.
			GameObject go = Make(i.ToString(), board.transform, -4.5f + 1.5f * (i % 6), lanes[i / 6]);
			go.layer = Layer("Slot");
			Make("Lines", go.transform).SetActive(false);
			Make("Hover", go.transform).SetActive(false);
			go.AddComponent<Rigidbody2D>();
			BoxCollider2D collider = go.AddComponent<BoxCollider2D>();
			collider.isTrigger = true;
			collider.size = new Vector2(1.4f, 1.4f);
			go.AddComponent<Slot>();
		}

		GameObject chooserPanel = Make("CharacterChooser");
		GameObject list = Make("List", chooserPanel.transform, 0, 0, typeof(RectTransform));
		CharacterChooser chooser = list.AddComponent<CharacterChooser>();
		chooser.characterChooserPanel = chooserPanel;
		chooser.spawnerPanel = spawners.transform;
		chooser.mainGameContentPanel = gamePanel.transform;
		chooser.scrollRect = chooserPanel.AddComponent<ScrollRect>();
		chooser.scrollRect.content = (RectTransform)list.transform;
		chooser.contentPanel = Make("Picks", chooserPanel.transform).transform;
		foreach (var entry in roster)
		{
			// The listener is added after Press because it needs the item object. Item is declared
			// inside the loop, so each lambda keeps its own entry's object.
			GameObject item = Press("Char_" + entry.id, list.transform, null).gameObject;
			item.GetComponent<Button>().onClick.AddListener(() => chooser.addCharacterToTable(item));
			Properties properties = item.AddComponent<Properties>();
			properties.id = entry.id;
			properties.type = entry.type;
			Picture("Icon", item.transform);
			Label("Name", item.transform, entry.id);
			Picture("Lock", item.transform);
			GameObject price = Make("Price", item.transform);
			Label("Amount", price.transform);
			// The price display starts hidden.
			price.SetActive(false);
		}
		// Child 0 is Char_akin and child 3 is Char_kumbara, the same roster places as spawner
		// children 0 and 3, which the first two tutorial steps point at.
		chooser.tutorialObject1 = list.transform.GetChild(0).gameObject;
		chooser.tutorialObject2 = list.transform.GetChild(3).gameObject;
		Press("Start", chooserPanel.transform, chooser.startGame);
		Hold("ListUp", chooserPanel.transform, chooser, chooser.scrollUpEnter, chooser.scrollUpExit);
		Hold("ListDown", chooserPanel.transform, chooser, chooser.scrollDownEnter, chooser.scrollDownExit);

		// EnemySpawner stands at x = 9, with one child per lane at that lane's height, Lane0 on
		// top.
		GameObject enemySpawner = Make("EnemySpawner", null, 9, 0);
		for (int i = 0; i < lanes.Length; i++) Make("Lane" + i, enemySpawner.transform, 0, lanes[i]);
		EnemySpawner waves = enemySpawner.AddComponent<EnemySpawner>();
		waves.slot1 = waves.slot2 = waves.slot3 = waves.slot4 = waves.slot5 = 10;
		waves.randomIndex = 2;
		// The enemy templates wait far off and above the board, off every lane's line, where no sweeping
		// hearth or shot reaches them; the spawner copies them into AllEnemies.
		GameObject enemies = Make("Enemies", null, 40, 20);
		enemies.AddComponent<EnemySingletonObject>();
		// All eight enemy templates share this one Stone prefab.
		Transform enemyShot = Shot("Stone", "EnemyBullet", 1);
		for (int i = 0; i < 8; i++)
		{
			// Templates stack 2 apart upward from the Enemies root at (40, 20), so Enemy8 sits at
			// (40, 34).
			GameObject go = Make("Enemy" + (i + 1), enemies.transform, 0, 2 * i);
			go.tag = "Enemy";
			go.layer = Layer("Enemy");
			go.AddComponent<BoxCollider2D>().size = new Vector2(0.7f, 0.7f);
			GameObject look = Make("Body", go.transform);
			look.AddComponent<SpriteRenderer>();
			look.AddComponent<Animator>();
			for (int v = 0; v < 3; v++) Make("Look" + v, look.transform).AddComponent<SpriteRenderer>();
			look.AddComponent<RandomEnemyGenerator>();
			Enemy enemy = go.AddComponent<Enemy>();
			// The templates are made with their scripts disabled. Stats grow with i: price runs 5
			// to 12 and health 4 to 18.
			enemy.enabled = false;
			enemy.price = 5 + i;
			enemy.healthPoint = 4 + 2 * i;
			enemy.redColor = Color.red;
			EnemyAttackController attack = go.AddComponent<EnemyAttackController>();
			attack.enabled = false;
			// Odd i gives ranged enemies, Enemy2, 4, 6 and 8. Power is 1 for Enemy1-3, 2 for
			// Enemy4-6 and 3 for Enemy7-8.
			attack.isRange = i % 2 == 1;
			attack.attackCountDown = 2;
			attack.power = 1 + i / 3;
			attack.bullet = enemyShot;
			attack.bulletSpeed = 200;
		}
		Make("AllEnemies");

		GameObject hearths = Make("Hearths");
		foreach (float y in lanes)
		{
			GameObject go = Body("Hearth", "Hearth");
			go.transform.SetParent(hearths.transform);
			// The position is set after SetParent and is a world position, so each hearth stands
			// at x = -6.5 on its lane's height.
			go.transform.position = new Vector3(-6.5f, y, 0);
			go.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
			go.AddComponent<Hearth>();
		}

		StarSpawner stars = Make("StarSpawner", null, 0, 6).AddComponent<StarSpawner>();
		GameObject star = Body("Star", "Star");
		star.AddComponent<CircleCollider2D>().radius = 0.4f;
		// The star prefab is taken out of the scene, so the spawner's copies are the only stars
		// that run.
		stars.star = Player.Prefab(star.transform);
		stars.xValue = 4;
		stars.min = 4;
		stars.max = 8;

		GameObject tutorial = Make("TutorialManager");
		TutorialManager tutorials = tutorial.AddComponent<TutorialManager>();
		tutorials.lerpingTime = 2;
		tutorials.tutorialIndicator = Make("Indicator", tutorial.transform);
		tutorials.tutorialIndicator.SetActive(false);
		tutorials.TutorialPanel = Make("TutorialPanel", tutorial.transform);
		tutorials.TutorialText = Label("TutorialText", tutorials.TutorialPanel.transform);
		Press("Pass", tutorials.TutorialPanel.transform, tutorials.PassTutorial);
		tutorials.TutorialPanel.SetActive(false);
		// The steps point at objects built above: drag spawner 0 (Akin) onto slot 12 in the middle
		// lane, click spawner 3 (Kumbara), read a text step, then click the coin label.
		tutorials.tutorials = new List<TutorialFragment>
		{
			new TutorialFragment { tutorialType = TutorialTypes.TutorialType.Drag, Target = spawners.transform.GetChild(0), DragTarget = board.transform.GetChild(12), Message = "Drag a soldier onto the board.", LocalPath = "Tutorial0" },
			new TutorialFragment { tutorialType = TutorialTypes.TutorialType.Click, Target = spawners.transform.GetChild(3), Message = "The money box is open now.", LocalPath = "Tutorial1" },
			new TutorialFragment { tutorialType = TutorialTypes.TutorialType.Text, Message = "A money box earns coins while it stands.", LocalPath = "Tutorial2" },
			new TutorialFragment { tutorialType = TutorialTypes.TutorialType.Click, Target = game.coinText.transform, Message = "Coins buy more units.", LocalPath = "Tutorial3" },
		};

		GameObject panels = Make("Panels");
		// Panels and its three child panels start inactive. Continue sends the player to Levels
		// through LoadingScreenScript, and LoseMenu and PauseMenu both call game.Back.
		game.allPanels = panels;
		GameObject win = Make("WinPanel", panels.transform);
		Transform lose = Make("LosePanel", panels.transform).transform;
		Transform pause = Make("PausePanel", panels.transform).transform;
		// LevelLoading itself stays active while its screen starts hidden.
		GameObject loading = Make("LevelLoading");
		LoadingScreenScript loadingScreen = loading.AddComponent<LoadingScreenScript>();
		GameObject screen = Make("LoadingScreen", loading.transform);
		loadingScreen.filledImage = Picture("Fill", screen.transform);
		loadingScreen.loadingCursor = Make("Cursor", screen.transform, 0, 0, typeof(RectTransform));
		loadingScreen.lerpingTime = 2;
		screen.SetActive(false);
		Press("Continue", win.transform, () => loadingScreen.LoadScene("Levels"));
		Press("LoseMenu", lose, game.Back);
		Press("Resume", pause, game.PauseResume);
		Press("PauseMenu", pause, game.Back);
		foreach (Transform child in new[] { win.transform, lose, pause }) child.gameObject.SetActive(false);
		panels.SetActive(false);
		// The root Pause button and the pause panel's Resume button share PauseResume.
		Press("Pause", null, game.PauseResume);
	}
}
