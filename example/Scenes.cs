/*
 * Builds the scenes in code. Toolkit makes the first object with its toolkit scripts, and Game
 * builds a whole level under a GameControl object that stays inactive until the last line. Menus
 * are children of GameControl, each with a tween and a row of linked buttons from MenuObject; the
 * playing field sits under World, and the camera and UI root are separate root objects. Explosion,
 * Pipe and Star build inactive template objects that are assigned to script fields. Make creates
 * most objects: it names each one, places it at its parent's origin and adds the components in
 * order.
 */
using System;
using UnityEngine;

/// <summary>
/// The host's scene data: the first scene (the toolkit object) and the game scene that
/// ElvoniaTools.Start loads by the game's name, with every script of src/ placed where its job runs.
/// </summary>
public static class Scenes {

	public static void Toolkit (string gameName) {
		GameObject tools = new GameObject("ElvoniaTools");
		tools.AddComponent<AudioSource>();
		// The object is active, so Awake and OnEnable have already run when gameName is assigned,
		// but Start waits for the first frame and sees the name.
		tools.AddComponent<ElvoniaTools>().gameName = gameName;
		tools.AddComponent<PromoControl>();
	}

	public static void Game (Type controller, string control) {
		GameObject gameControl = new GameObject("GameControl");
		// Built inactive, so that the scripts wake once their fields are set, as in a loaded scene.
		gameControl.SetActive(false);
		gameControl.AddComponent(controller);
		gameControl.AddComponent<Menu>();
		// Menus go directly under GameControl, so Menu's scripts and the menus share one parent.
		Transform menus = gameControl.transform;

		MenuObject("Black", menus);
		MenuObject("Splash", menus, "Title");
		// The order of the names gives the left-to-right links, and the first, Start, begins
		// selected.
		Transform title = MenuObject("Title", menus, "Start", "MoreGames", "ShowScores", "Splash");
		// Child finds the ShowScores button just made by its name; a name that does not match
		// gives null.
		Label(Child(title, "ShowScores"), "Social");
		// A store badge that a Google build leaves out.
		Make("AppleBadge", title, typeof(UISprite), typeof(HidePlatform)).GetComponent<HidePlatform>().hideGoogle = true;
		MenuObject("Start", menus, "Tap");
		Transform game = MenuObject("Game", menus);
		// The score label starts at "0" before any game runs.
		Make("GameScore", game, typeof(UILabel), typeof(UIChanger)).GetComponent<UILabel>().text = "0";
		Transform gameOver = MenuObject("GameOver", menus, "Restart", "ShowScores", "Twitter", "Facebook", "Apple", "Google");
		Label(Make("ScoreLastBest", gameOver, typeof(UILabel)), "ScoreLastBest");
		Label(Child(gameOver, "ShowScores"), "Social");
		MenuObject("Quit", menus, "Resume", "Exit");
		Transform promo = MenuObject("Promo", menus, "PromoGet", "Start");
		Label(Make("PromoDesc", promo, typeof(UILabel)), "PromoDesc");
		Label(Make("PromoYes", Child(promo, "PromoGet"), typeof(UILabel)), "PromoYes");
		MenuObject("Fade", menus).gameObject.AddComponent<UISprite>();

		// The playing field is tagged Overlay, so Menu does not take it for a menu.
		Transform world = Make("World", menus);
		world.gameObject.tag = "Overlay";
		// One blank clip is shared by every sound field below.
		AudioClip sound = new AudioClip { name = "blank" };

		Transform player = Make("Player", world, typeof(Rigidbody2D), typeof(AudioSource), typeof(GravityToggle), typeof(ResetObject), typeof(ZombiePlayer));
		player.position = new Vector3(-3, 0, 0);
		// While kinematic, the engine's body step leaves the player in place.
		player.GetComponent<Rigidbody2D>().isKinematic = true;
		Make("Zombie", player, typeof(Animator), typeof(Renderer), typeof(ParticleSystem), typeof(ParticleBooster), typeof(ParticleLayers));
		ZombiePlayer zombie = player.GetComponent<ZombiePlayer>();
		zombie.explodeObject = Explosion();
		zombie.explodeSound = zombie.scoreSound = sound;
		// The control script is looked up by its type name in the scripts' assembly; Launch has
		// already limited the name to three known controls.
		Component controlScript = player.gameObject.AddComponent(typeof(ZombiePlayer).Assembly.GetType(control));
		// Only the control actually added gets its extra fields: an upward jump force for Jump2D,
		// the shared clip for JumpFloat2D.
		if (controlScript is Jump2D jump) jump.jumpForce = new Vector2(0, 8);
		if (controlScript is JumpFloat2D jumpFloat) jumpFloat.jumpSounds = new[] { sound };

		Transform spawner = Make("Spawner", world, typeof(Spawner));
		spawner.position = new Vector3(10, 0, 0);
		// The spawner sits at x 10, right of the player at x -3, and gets both templates.
		spawner.GetComponent<Spawner>().spawnObjects = new[] { Pipe(), Star() };

		Transform background = Make("Background", world, typeof(SpriteRenderer), typeof(ColorChanger), typeof(Scroll2D));
		Scroll2D sky = background.GetComponent<Scroll2D>();
		sky.onlyDuringGame = false;
		sky.keepMovingAtGameEnd = true;
		// The sky scrolls at a quarter of the rate, also outside play and after the game ends.
		sky.scrollMultiplier = 0.25f;

		Transform ground = Make("Ground", world, typeof(Scroll2D));
		ground.gameObject.tag = "Ground";
		ground.position = new Vector3(0, -4, 0);
		// Tagged Ground four units below the origin; its scrolling is given a two-second start
		// delay.
		ground.GetComponent<Scroll2D>().startDelayInSeconds = 2;

		// Tagged MainCamera so that Camera.main finds it.
		Make("MainCamera", null, typeof(Camera)).gameObject.tag = "MainCamera";
		Make("UIRoot", null, typeof(UIRootAdjustment));
		// Activating last lets Refresh walk the whole tree, so every script under GameControl gets
		// Awake and OnEnable with its fields already set.
		gameControl.SetActive(true);
	}

	// A menu with a tween and its buttons, linked left to right; the first one starts selected.
	static Transform MenuObject (string name, Transform menus, params string[] buttons) {
		Transform menu = Make(name, menus, typeof(UITweener));
		eUIButton last = null;
		foreach (string buttonName in buttons) {
			eUIButton button = Make(buttonName, menu, typeof(UISprite), typeof(eUIButton)).GetComponent<eUIButton>();
			// The first button made starts selected.
			button.startsSelected = last==null;
			if (last) {
				last.selectOnRight = button;
				button.selectOnLeft = last;
			}
			last = button;
		}
		return menu;
	}

	// The explosion prefab: debris thrown out and pushed, removed after its timer or on reset.
	static Transform Explosion () {
		Transform explosion = Make("Explosion", null, typeof(DestroyTimer));
		// Kept inactive, so the template's own scripts never wake; the copies made by Instantiate
		// are activated.
		explosion.gameObject.SetActive(false);
		Make("Debris", explosion, typeof(Rigidbody2D), typeof(Explode), typeof(Thrust));
		return explosion;
	}

	static Transform Pipe () {
		Transform pipe = Make("Pipe", null, typeof(Scroll2D));
		pipe.gameObject.SetActive(false);
		pipe.gameObject.tag = "Damage";
		pipe.GetComponent<Scroll2D>().wrap = false;
		// The pipe itself is tagged Damage and its Gap child Score, so the two tags lie on
		// different objects of one template.
		Make("Gap", pipe, typeof(Collider2D)).gameObject.tag = "Score";
		return pipe;
	}

	static Transform Star () {
		Transform star = Make("Star", null, typeof(Collider2D), typeof(Scroll2D), typeof(ActivatedByPlayer));
		star.gameObject.SetActive(false);
		star.GetComponent<Scroll2D>().wrap = false;
		ActivatedByPlayer activated = star.GetComponent<ActivatedByPlayer>();
		// The colour applied on activation is orange: full red, half green.
		activated.changeColor = new Color(1, 0.5f, 0, 1);
		activated.startObject = Make("StarOff", star, typeof(SpriteRenderer)).gameObject;
		activated.activatedObject = Make("StarOn", star, typeof(SpriteRenderer)).gameObject;
		return star;
	}

	static Transform Make (string name, Transform parent, params Type[] components) {
		GameObject go = new GameObject(name);
		// The parent is set first and the local position then zeroed, so the object sits on its
		// parent's origin, or on the world origin when the parent is null.
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		// Components are added in the order given; any RequireComponent dependency is added before
		// the component that needs it.
		foreach (Type type in components) go.AddComponent(type);
		return go.transform;
	}

	static void Label (Transform on, string data) {
		on.gameObject.AddComponent<LabelData>().data = data;
	}

	static Transform Child (Transform parent, string name) {
		foreach (Transform child in parent) {
			// Only direct children are searched; the first match wins and none gives null.
			if (child.name==name) return child;
		}
		return null;
	}
}
