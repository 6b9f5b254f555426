// Stand-in for the Unity scenes, prefabs, art and sounds (../shared/scenes.md): blank objects with
// just the names, tags, layers, positions and components that the scripts look up or that Unity
// calls. Art and sound are blank placeholders named by their path.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class StandInScenes
{
	private static readonly string[] sheets = { "number", "numberWave", "numberTimer" };
	private static readonly string[] sounds = { "bgm_home", "bgm_stage", "bgm_result", "stone", "click", "button", "end", "plvup", "tap" };

	/// <summary>
	/// Hands the scenes and the Resources content to the engine stand-in.
	/// </summary>
	public static void Install() {
		Host.scenes["logo"] = logo;
		Host.scenes["title"] = title;
		Host.scenes["game"] = game;
		Host.assets = asset;
	}

	private static GameObject make(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged", string layer = "Default") {
		GameObject obj = new GameObject(name);
		obj.transform.position = new Vector3(x, y, z);
		obj.tag = tag;
		obj.layer = LayerMask.NameToLayer(layer);
		return obj;
	}

	private static GameObject child(GameObject parent, string name, float x, float y) {
		GameObject obj = make(name);
		obj.transform.SetParent(parent.transform);
		obj.transform.localPosition = new Vector3(x, y, 0);
		return obj;
	}

	private static GameObject sprite(GameObject obj, float alpha = 1, string path = null) {
		SpriteRenderer renderer = obj.AddComponent<SpriteRenderer>();
		renderer.sprite = Resources.Load<Sprite>(path ?? obj.name);
		renderer.color = new Color(1, 1, 1, alpha);
		return obj;
	}

	private static Text text(GameObject obj, string value = "") {
		Text t = obj.AddComponent<Text>();
		t.text = value;
		return t;
	}

	private static void box(GameObject obj, float width, float height) {
		obj.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
	}

	private static T button<T>(GameObject obj) where T : Component, new() {
		obj.AddComponent<Image>();
		return obj.AddComponent<T>();
	}

	private static void camera() {
		GameObject cam = make("Main Camera", 0, 0, -10, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<SetScreen>();
	}

	private static void logo() {
		camera();
		sprite(make("Logo"), 0).AddComponent<Logo>();
		GameObject managers = make("Managers");
		managers.AddComponent<AudioManager>();
		managers.AddComponent<FadeManager>();
		managers.AddComponent<KeyEvents>();
	}

	private static void title() {
		camera();
		sprite(make("title", 0, 3));
		sprite(make("start", 0, -3), 0);
		text(make("verText", 0, -6));
		make("Title").AddComponent<Title>();
	}

	private static void game() {
		camera();
		GameObject master = make("Master", 0, 0, 0, "Master");
		master.AddComponent<Master>();
		master.AddComponent<Waves>();
		sprite(make("Bg", 0, 0, 1, "Bg"), 1, "bg/1");
		GameObject bar = sprite(make("Bar", 0, -5.5f, 0, "Bar"));
		bar.AddComponent<Bar>();
		bar.AddComponent<Rigidbody2D>().isKinematic = true;
		PolygonCollider2D barCollider = bar.AddComponent<PolygonCollider2D>();
		barCollider.size = new Vector2(1, 0.25f);
		barCollider.enabled = false;
		box(make("Top", 0, 7.2f, 0, "Untagged", "Wall"), 10, 0.2f);
		box(make("Bottom", 0, -7.2f, 0, "Untagged", "Wall"), 10, 0.2f);
		box(make("Left", -4.5f, 0, 0, "Untagged", "Wall"), 0.2f, 15);
		box(make("Right", 4.5f, 0, 0, "Untagged", "Wall"), 0.2f, 15);
		text(make("ScoreText", 0, 6.5f));
		text(make("PointText", 0, 1));
		text(make("HighScoreText", 0, -1));
		sprite(make("IconClock", 3, 6.5f));
		sprite(make("touchowswipe", 0, -2));
		GameObject reward = make("AdfurikunMovieRewardUtility");
		reward.AddComponent<AdfurikunMovieRewardUtility>();
		reward.AddComponent<MovieRewardEvents>();
		make("AdfurikunUtility").AddComponent<AdfurikunUtility>();
		make("ButtonDebug").AddComponent<Button>();
		make("debugView").AddComponent<debugView>().t = text(make("DebugText")).gameObject;
	}

	private static Object[] asset(string path) {
		if (sheets.Contains(path)) {
			return Enumerable.Range(0, 10).Select(i => new Sprite { name = path + "_" + i }).ToArray();
		}
		if (sounds.Contains(path)) {
			return new Object[] { new AudioClip { name = path } };
		}
		if (path.StartsWith("Prefabs/")) {
			return new Object[] { prefab(path.Substring("Prefabs/".Length)) };
		}
		return new Object[] { new Sprite { name = path } };
	}

	private static GameObject prefab(string name) {
		switch (name) {
		case "Tama/Tama1":
		case "Tama/Tama2":
			GameObject tama = make(name.Substring(5), 0, 0, 0, name == "Tama/Tama2" ? "Sub" : "Untagged", "Tama");
			tama.AddComponent<Tama>();
			tama.AddComponent<Rigidbody2D>();
			CircleCollider2D tamaCollider = tama.AddComponent<CircleCollider2D>();
			tamaCollider.radius = 0.2f;
			tamaCollider.enabled = false;
			return sprite(tama);
		case "Pinset":
			GameObject laser = make(name, 0, 0, 0, "Untagged", "Laser");
			laser.AddComponent<Laser>();
			laser.AddComponent<Rigidbody2D>();
			laser.AddComponent<CircleCollider2D>().radius = 0.1f;
			return sprite(laser);
		case "HPBar":
			GameObject hpBar = sprite(make(name, 0, 6.9f));
			hpBar.AddComponent<HPBar>();
			return hpBar;
		case "BreakEffect":
			GameObject effect = sprite(make(name));
			effect.AddComponent<Effects>();
			Animation animation = effect.AddComponent<Animation>();
			animation.length = 0.5f;
			animation.endEvent = "OnAnimationFinishDestroy";
			return effect;
		case "Number":
		case "minus5":
		case "highscore":
		case "highscore_title":
		case "IconHighScore":
		case "pointBase":
			return sprite(make(name));
		case "Curtain":
			return sprite(make(name, 0, 14.4f, -3));
		case "ButtonRetry":
		case "ButtonShop":
		case "ButtonRanking":
			GameObject resultButton = sprite(make(name, name == "ButtonRetry" ? -2.5f : name == "ButtonShop" ? 0 : 2.5f, -3));
			box(resultButton, 2, 1);
			return resultButton;
		case "Gift":
			GameObject gift = sprite(make(name));
			box(gift, 1.5f, 1.5f);
			return gift;
		case "Ads":
			GameObject ads = sprite(make(name, -20, 0));
			text(child(ads, "AdsPointText", 0, 2));
			button<ButtonFunc>(child(ads, "AdsPlay", 0, -1)).buttonName = "AdsPlay";
			button<ButtonFunc>(child(ads, "AdsBack", 0, -3)).buttonName = "AdsBack";
			return ads;
		case "Shop":
			GameObject shop = sprite(make(name, 20, 0));
			for (int n = 1; n <= 4; n++) {
				button<ListButton>(child(shop, "Button_shop" + n, 0, 6 - n * 1.2f)).listName = "shop" + n;
				text(child(shop, "Text_Lv_shop" + n, -2, 6 - n * 1.2f));
				text(child(shop, "Text_Price_shop" + n, 2, 6 - n * 1.2f));
			}
			for (int n = 1; n <= 5; n++) {
				button<ListButton>(child(shop, "Button_iap" + n, 0, 0.6f - n * 1.2f)).listName = "iap" + n;
				text(child(shop, "Text_Price_iap" + n, 2, 0.6f - n * 1.2f), "---");
			}
			text(child(shop, "ShopPointText", 0, 6.5f));
			button<ButtonFunc>(child(shop, "ShopBack", 0, -6.5f)).buttonName = "ShopBack";
			return shop;
		}
		int number;
		if (name.StartsWith("Tama/Tama") && int.TryParse(name.Substring(9), out number) && number >= 3) {
			GameObject enemy = make(name.Substring(5));
			enemy.AddComponent<Enemy>();
			enemy.AddComponent<Rigidbody2D>();
			enemy.AddComponent<CircleCollider2D>().radius = 0.3f;
			return sprite(enemy);
		}
		return null;
	}
}
