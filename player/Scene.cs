// The scene that the Unity editor would hold, laid out in code: every object, tag, component,
// inspector field, child and prefab that the scripts look up. Art is left out; the banner is blank.
using System;
using UnityEngine;

public static class Scene {

	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged") {
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	static GameObject Box(GameObject go, float width, float height) {
		go.AddComponent<Collider2D>().size = new Vector2(width, height);
		return go;
	}

	static GameObject Animated(string name, Transform parent) {
		GameObject go = Obj(name, parent);
		go.AddComponent<Animator>();
		return go;
	}

	static T Tween<T>(GameObject go, float duration) where T : UITweener, new() {
		T tween = go.AddComponent<T>();
		tween.duration = duration;
		return tween;
	}

	static UILabel Label(string name, Transform parent) {
		return Obj(name, parent).AddComponent<UILabel>();
	}

	/// <summary>Meat and items: they fall from the hit bird to the moving cat in about a second.</summary>
	static void Falling(string path, Action<GameObject> script) {
		Engine.Prefab(path, () => {
			GameObject go = Obj(path.Substring(path.IndexOf('/') + 1), tag: "meat_items");
			script(go);
			go.AddComponent<Rigidbody2D>().gravityScale = 60;
			return Box(go, 50, 50);
		});
	}

	static void Plain(string path, Action<GameObject> script = null) {
		Engine.Prefab(path, () => {
			GameObject go = Obj(path.Substring(path.IndexOf('/') + 1));
			script?.Invoke(go);
			return go;
		});
	}

	public static void Build() {
		CModeControl modeControl = Obj("ModeControl").AddComponent<CModeControl>();
		Obj("loading");
		Obj("ADManager").AddComponent<CADManager>();
		Obj("Main Camera", tag: "MainCamera").AddComponent<Camera>();

		CUiManager uiManager = Obj("UI Root").AddComponent<CUiManager>();
		Obj("Camera", uiManager.transform);
		uiManager.titleUI = Engine.Prefab(null, TitleUI);
		uiManager.gameUI = Engine.Prefab(null, GameUI);
		uiManager.resultUI = Engine.Prefab(null, ResultUI);

		CTitleMode title = Obj("TitleMode").AddComponent<CTitleMode>();
		title.uiManager = uiManager;
		CResultMode result = Obj("ResultMode").AddComponent<CResultMode>();
		result.uiManager = uiManager;
		CGameMode game = Obj("GameMode").AddComponent<CGameMode>();
		game.uiManager = uiManager;
		modeControl.modeObject = new[] {
			new CModeData { name = "TitleMode", gameObject = title.gameObject, isDefault = true },
			new CModeData { name = "GameMode", gameObject = game.gameObject },
			new CModeData { name = "ResultMode", gameObject = result.gameObject },
		};

		CBasketCat basketCat = Obj("basketCat_Prefab", game.transform, -480, 100).AddComponent<CBasketCat>();
		basketCat.basketCatNormal = Animated("nomal", basketCat.transform);
		basketCat.basketCatSpeed = Animated("speed", basketCat.transform);
		for (int i = 0; i < basketCat.ChickenLeg.Length; i++) {
			basketCat.ChickenLeg[i] = Obj("chickenLeg" + i, basketCat.transform);
		}

		GameObject cat = Box(Obj("movingCat_Prefab", game.transform, 200, -230, "movingcat"), 120, 80);
		CMovingCat movingCat = cat.AddComponent<CMovingCat>();
		movingCat.eftGet = Obj("eftGet", cat.transform);
		movingCat.eftItemGetArrow = Obj("eftItemGetArrow", cat.transform);
		movingCat.eftItemGetScore = Obj("eftItemGetScore", cat.transform);
		movingCat.eftItemGetFruit = Obj("eftItemGetFruit", cat.transform);

		for (int i = 0; i < 5; i++) {
			Obj("fruit" + i, game.transform, -560, -80 + 80 * i, "fruit");
		}
		Box(Obj("arrowRemoveArea", game.transform, 680, 0, "arrowRemoveArea"), 40, 2000);
		Box(Obj("meatRemoveArea", game.transform, 0, -330, "meatRemoveArea"), 2000, 40);

		Obj("sky").AddComponent<CSkyMove>();
		for (int i = 0; i < 3; i++) {
			Obj("cloud" + i).AddComponent<CCloudMove>();
		}

		Engine.Prefab("arrow/arrow_Prefab", () => {
			GameObject arrow = Box(Obj("arrow_Prefab", tag: "arrow"), 60, 10);
			arrow.AddComponent<CArrow>();
			arrow.AddComponent<Rigidbody2D>().gravityScale = 0;
			return arrow;
		});
		foreach (CBird.enumBirdType type in Enum.GetValues(typeof(CBird.enumBirdType))) {
			string n = ((int)type + 1).ToString();
			Engine.Prefab("Bird/bird_" + n + "_fly_Prefab", () => {
				GameObject bird = Box(Obj("bird_" + n + "_fly_Prefab", tag: "bird"), 80, 60);
				bird.AddComponent<CBird>().type = type;
				return bird;
			});
			Plain("Bird/bird_" + n + "_hit_Prefab", hit => {
				hit.AddComponent<CBirdHit>();
				if (n == "1") {
					Animated("bird_hit", Obj("hit", hit.transform).transform);
				}
			});
			Plain("Bird/bird_" + n + "_getFruit_Prefab", get => get.AddComponent<CBirdGet>());
		}
		Falling("Bird/chicken_Prefab", meat => meat.AddComponent<CMeat>());
		Falling("item/itemPrefab_AddFruit", item => item.AddComponent<CItem>().type = CItem.enumItemType.apple);
		Falling("item/itemPrefab_Score", item => item.AddComponent<CItem>().type = CItem.enumItemType.score);
		Falling("item/itemPrefab_SpeedArrow", item => item.AddComponent<CItem>().type = CItem.enumItemType.arrow);
		Plain("Cat/fallingCat_prefab", fall => fall.AddComponent<CFallCatMove>());
		Plain("Cat/OTLCat_Prefab");
		Plain("eft/EftPrefab_fall");
		Plain("Eft/help_Prefab", help => help.AddComponent<CHelp>());
		Engine.Asset("banner", new Texture2D(512, 288, TextureFormat.RGB24, false) { name = "banner" });
	}

	static GameObject TitleUI() {
		GameObject root = Obj("TitleUI");
		CTitleUI ui = root.AddComponent<CTitleUI>();
		ui.optionPannel = Obj("optionPannel", root.transform, 0, -500);
		TweenPosition option = Tween<TweenPosition>(ui.optionPannel, 0.3f);
		option.from = new Vector3(0, -500, 0);
		ui.creditBgObj = Obj("creditBg", root.transform);
		Tween<TweenAlpha>(ui.creditBgObj, 0.3f).to = 1;
		ui.creditObj = Obj("credit", root.transform, 0, 720);
		TweenPosition credit = Tween<TweenPosition>(ui.creditObj, 0.5f);
		credit.from = new Vector3(0, 720, 0);
		ui.OnStateBtn = Obj("soundOn", root.transform);
		ui.OffStateBtn = Obj("soundOff", root.transform);
		ui.warninig = Obj("warning", root.transform);
		Obj("Button_nanooSo", root.transform);
		return root;
	}

	static GameObject GameUI() {
		GameObject root = Obj("GameUI");
		CGameUI ui = root.AddComponent<CGameUI>();
		Obj("Anchor_center", root.transform);
		ui.score = Label("score", root.transform);
		ui.pausePanel = Obj("pausePanel", root.transform);
		ui.controlGuide = Obj("controlGuide", root.transform);
		return root;
	}

	static GameObject ResultUI() {
		GameObject root = Obj("ResultUI");
		CResultUI ui = root.AddComponent<CResultUI>();
		ui.score = Label("score", root.transform);
		ui.bestScore = Label("bestScore", root.transform);
		return root;
	}
}
