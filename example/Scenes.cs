using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// The scene table: per scene the code loads, the root objects that the scripts look up by name
// or tag, with the project's components; and the prefabs the code instantiates that carry project
// scripts. Every other prefab is a blank placeholder. Unassigned public references are filled
// with a blank object named after the field, as the editor would hold one.
public static class Scenes
{
	public static void Build(string scene)
	{
		// a prefab's scripts hold the shared state of the run that built them (field initializers),
		// so each scene builds its prefabs afresh
		prefabs.Clear();
		string kind = scene.TrimEnd('1', '2', '3');
		if (kind == "ModeSelectionScene") ModeSelection();
		else if (kind == "LoadingScene") Loading();
		else if (kind == "Gymworld") Gymworld(scene == "Gymworld2");
		else throw new ArgumentException("no scene " + scene);
		foreach (GameObject root in new List<GameObject>(EngineHost.RootObjects))
			FillReferences(root);
	}

	static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	public static GameObject Prefab(string path)
	{
		if (path.StartsWith("Models/Equipments/") && playPoints.ContainsKey(path.Substring(18)))
		{
			if (!prefabs.ContainsKey(path))
			{
				string tag = path.Substring(18);
				prefabs[path] = Equipment(tag, tag, playPoints[tag], EngineHost.CreatePrefab(tag));
				FillReferences(prefabs[path]);
			}
			return prefabs[path];
		}
		// the player's figure in the gym, one per gender, type and body state (PlayerController.createPlayer)
		if (path.StartsWith("Models/Characters/"))
		{
			if (!prefabs.ContainsKey(path))
				prefabs[path] = EngineHost.CreatePrefab(path.Substring(18)).AddComponent<Animation>().gameObject;
			return prefabs[path];
		}
		if (path.StartsWith("Models/Decorations/"))
		{
			if (!prefabs.ContainsKey(path))
			{
				GameObject decoration = EngineHost.CreatePrefab(path.Substring(19));
				decoration.tag = "DecoItem";
				decoration.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
				decoration.AddComponent<EquipmentCollision>();
				FillReferences(decoration);
				prefabs[path] = decoration;
			}
			return prefabs[path];
		}
		if (!path.StartsWith("Models/Prefabs/"))
			return null;
		if (!prefabs.TryGetValue(path, out GameObject prefab))
		{
			prefab = MakePrefab(path.Substring("Models/Prefabs/".Length));
			FillReferences(prefab);
			prefabs[path] = prefab;
		}
		return prefab;
	}

	static GameObject MakePrefab(string name)
	{
		GameObject prefab = EngineHost.CreatePrefab(name);
		switch (name)
		{
			case "EnterName":
				Popup(prefab, "nameText");
				break;
			case "Login":
				Popup(prefab, "emailIdText", "passwordTextInput");
				break;
			case "Registration":
			case "Registration1x":
				Popup(prefab, "nameText", "emailIdText", "passwordTextInput", "reEnterPasswordTextInput");
				break;
			case "SigningPage":
			case "ResetGame":
			case "LoginError":
			case "RegistrationError":
			case "NetworkError":
			case "CrewError":
			case "LeavingConfirmation":
			case "DeleteConfirmation":
			case "NotEnoughCoins":
				Popup(prefab);
				break;
			case "Tutorial":
				prefab.AddComponent<Tutorial>();
				break;
			case "AchievementBanner":
				prefab.AddComponent<AchievementBanner>();
				break;
			case "InboxMessageBox":
				Popup(prefab, "nameText");
				break;
		}
		return prefab;
	}

	// A popup carrying DestroyGameObject, whose buttons send it their messages; its text fields
	// are children named after the fields.
	static void Popup(GameObject popup, params string[] fields)
	{
		DestroyGameObject script = popup.AddComponent<DestroyGameObject>();
		foreach (string field in fields)
		{
			FieldInfo f = typeof(DestroyGameObject).GetField(field);
			f.SetValue(script, Child(popup, field, f.FieldType).GetComponent(f.FieldType));
		}
	}

	static GameObject Obj(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = Obj(name, components);
		go.transform.parent = parent.transform;
		return go;
	}

	// A character figure: turns on a swipe, its body (tagged Player) plays animations.
	static GameObject Figure(string name)
	{
		GameObject figure = EngineHost.CreatePrefab(name);
		figure.AddComponent<ObjectTransition>();
		Child(figure, "Body", typeof(Animation)).tag = "Player";
		return figure;
	}

	static Camera MainCamera(params Type[] components)
	{
		GameObject cam = Obj("Main Camera", components);
		cam.tag = "MainCamera";
		Camera camera = cam.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 384;
		cam.transform.position = new Vector3(0, 0, -3500);
		return camera;
	}

	static void ModeSelection()
	{
		// OrthoCameraController zooms Camera.main, so it sits on the table's one orthographic main
		// camera; it keeps its bounds in its parent's space (SwipeDrag only turns the figure)
		Camera camera = MainCamera(typeof(SwipeDrag), typeof(OrthoCameraController));
		camera.transform.parent = Obj("CameraRig").transform;
		Obj("AudioSource", typeof(AudioSource));
		_GameSaveLoad save = Obj("BaseFloor", typeof(_GameSaveLoad)).GetComponent<_GameSaveLoad>();
		// the login options, hidden (scale 0) until the game shows them
		save.loginToFBSprite = Child(save.gameObject, "loginToFBSprite", typeof(tk2dSprite)).GetComponent<tk2dSprite>();
		save.loginToFBSprite.transform.localScale = Vector3.zero;
		Obj("FacebookShare", typeof(FacebookShare));
		// the select screen's UI, hidden (scale 0) until the logo has gone
		GameObject select = Obj("CharacterSelect");
		select.transform.localScale = Vector3.zero;
		StartCode start = Obj("StartCode", typeof(StartCode)).GetComponent<StartCode>();
		start.camera = camera;
		start.prefab = select;
		start.thinButton = Child(select, "ThinButton", typeof(tk2dUIItem), typeof(tk2dUIToggleButton)).GetComponent<tk2dUIItem>();
		start.fatButton = Child(select, "FatButton", typeof(tk2dUIItem), typeof(tk2dUIToggleButton)).GetComponent<tk2dUIItem>();
		start.charactertypeThinMale = Figure("ThinMale");
		start.charactertypeFatMale = Figure("FatMale");
		start.charactertypeThinFemale = Figure("ThinFemale");
		start.charactertypeFatFemale = Figure("FatFemale");
		start.point = Obj("point");
	}

	// A gym camera looks at the gym's centre from above its front edge.
	static Camera GymCamera(Camera camera, Transform centre)
	{
		camera.transform.position = new Vector3(0, 30, -40);
		camera.transform.LookAt(centre);
		return camera;
	}

	static void Loading()
	{
		Obj("AudioSource", typeof(AudioSource));
		Obj("BaseFloor", typeof(_GameSaveLoad));
		// the way on to the gym, as the scene's own loading takes it (BackButtonScript); the gym has none
		Obj("BackButton", typeof(BackButtonScript));
	}

	// Gymworld2 is the orthographic variant: its main camera carries CameraScript, where the
	// others' carries PerspectiveCameraController1.
	static void Gymworld(bool orthographic)
	{
		Camera camera = MainCamera(orthographic ? typeof(CameraScript) : typeof(PerspectiveCameraController1), typeof(TouchDetector));
		camera.orthographic = orthographic;
		Obj("AudioSource", typeof(AudioSource));
		GameObject floor = Obj("BaseFloor", typeof(_GameSaveLoad), typeof(BoxCollider));
		floor.GetComponent<BoxCollider>().size = new Vector3(60, 0.1f, 60);
		GameObject player = Obj("PlayerObject", typeof(PlayerController), typeof(BoxCollider));
		player.tag = "Player";
		// the marker floating over the player, bobbing and turning (Movement)
		Child(player, "PlayerMarker", typeof(Movement)).transform.localPosition = new Vector3(0, 5, 0);

		// The cameras, each looking at the gym's centre. PerspectiveCameraController1 asks the
		// HUD's camera (placed as the select screen's) whether a touch began on the HUD; the floor
		// is the map both perspective controllers keep in view (below). cameraControll judges the
		// view by the main camera, so it moves a rig that carries the perspective main camera, with
		// a camera of its own for its rays only (the main camera's start view). PerspectiveCameraController
		// would fight the main camera's controller, so it has a camera of its own; so has
		// PerspectiveCameraController1 in Gymworld2, whose main camera CameraScript moves alone.
		Transform centre = Obj("GymCentre").transform;
		PerspectiveCameraController1 main = orthographic
			? GymCamera(Obj("PerspectiveCamera1", typeof(PerspectiveCameraController1)).AddComponent<Camera>(), centre).GetComponent<PerspectiveCameraController1>()
			: camera.GetComponent<PerspectiveCameraController1>();
		Camera rig = GymCamera(Obj("CameraRig", typeof(cameraControll)).AddComponent<Camera>(), centre);
		rig.enabled = false;
		rig.fieldOfView = main.maxZoomFileOfView;
		rig.GetComponent<cameraControll>().anObject = player;
		if (!orthographic)
			camera.transform.parent = rig.transform;
		GymCamera(camera, centre);
		if (orthographic)
			camera.GetComponent<CameraScript>().targetPlayer = player;
		main.UICamera = Obj("UICamera", typeof(tk2dCamera)).GetComponent<tk2dCamera>();
		Camera ui = main.UICamera.gameObject.AddComponent<Camera>();
		ui.orthographic = true;
		ui.orthographicSize = 384;
		ui.transform.position = new Vector3(0, 0, -3500);
		GymCamera(Obj("PerspectiveCamera", typeof(PerspectiveCameraController)).AddComponent<Camera>(), centre).GetComponent<PerspectiveCameraController>().CamBoundary = new LayerMask { value = 1 << LayerMask.NameToLayer("CamBoundary") };
		Obj("SecurityGuard", typeof(RandomMovementController));
		Obj("CFXM2_Fight_Particle", typeof(ParticleSystem));
		Obj("greenFireExplosion", typeof(ParticleSystem));
		Obj("FacebookShare", typeof(FacebookShare));
		Obj("AndroidPurchaseManager", typeof(AndroidPurchaseManager));
		Obj("ECPNManager", typeof(ECPNManager));
		Obj("Timer", typeof(Timer));
		Obj("ReloadButton", typeof(DestroyGameObject));

		// the HUD
		LBUIManager code = Obj("Code", typeof(LBUIManager)).GetComponent<LBUIManager>();
		code.camera = camera;
		Obj("Progress menu");
		Obj("BottomR");
		// the coins, at the HUD's bottom left, where the particle (MoveParticle) flies from its centre
		code.target = Obj("BottomL");
		code.target.transform.position = new Vector3(-512, -384, 0);
		code.particleobj = Child(code.gameObject, "particleobj", typeof(MoveParticle));
		code.particleobj.GetComponent<MoveParticle>().targettoMove = code.target;
		Obj("PopupFoodscreen", typeof(Animation));
		code.energyBar = Bar("Energy");
		code.fatBar = Bar("Fat");
		code.muscleBar = Bar("Muscle");
		code.xpBar = Bar("Xp");
		// each stat's glow, shown for a while when the stat changes, fades out and in (fadein)
		foreach (string stat in new[] { "fat", "energy", "xp", "muscle" })
		{
			tk2dSprite glow = Child(code.gameObject, stat + "Glow", typeof(tk2dSprite), typeof(fadein)).GetComponent<tk2dSprite>();
			glow.GetComponent<fadein>().temp = glow;
			typeof(LBUIManager).GetField(stat + "Glow").SetValue(code, glow.gameObject);
		}
		// the edit buttons of placed equipment (LBUIManager.showButtons)
		code.move = Obj("move", typeof(Animation));
		code.rotate = Obj("rotate", typeof(Animation));
		code.info = Obj("info", typeof(Animation));
		code.update = Obj("update", typeof(Animation));
		code.delete = Obj("delete", typeof(Animation));
		// the rival page, with its close button
		code.rivalModeObject = Child(code.gameObject, "rivalModeObject");
		code.rivalModeObject.transform.localScale = Vector3.zero;
		Child(code.rivalModeObject, "CloseRivalPage", typeof(tk2dUIItem), typeof(CloseRivalPage));
		// the raid's screen, its result and the drop message, and the timer: hidden until a raid
		code.Battle = Child(code.gameObject, "Battle");
		code.Battle.SetActive(false);
		code.battleResultScreen = Child(code.gameObject, "battleResultScreen", typeof(tk2dSprite)).GetComponent<tk2dSprite>();
		code.battleResultScreen.transform.localScale = Vector3.zero;
		code.cakeDroppedText = Child(code.gameObject, "cakeDroppedText", typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		code.cakeDroppedText.transform.localScale = Vector3.zero;
		GameObject.Find("Timer").transform.localScale = Vector3.zero;
		code.soundButton = Obj("soundButton", typeof(tk2dUIItem), typeof(tk2dUIToggleButton));
		code.musicButton = Obj("musicButton", typeof(tk2dUIItem), typeof(tk2dUIToggleButton));
		foreach (string toggle in new[] { "Chat", "Settings", "Global", "BattleLog", "TopCrew" })
			Obj(toggle, typeof(tk2dUIItem), typeof(tk2dUIToggleButton));
		GameObject.Find("Global").tag = "Global";
		foreach (string tag in new[] { "Crewbg", "Globalbg", "CreateCrewBgBtn", "JoinCrewBgBtn", "Crew" })
			Obj(tag).tag = tag;

		// crews: the create and search buttons, which the HUD's raycast finds by their tags (held in
		// front of the camera), and the row prefabs of the crew lists, the applications and a crew's members
		TagButton(camera, "CreateGroupButton", "Creategroup", new Vector3(-20, 0, 10));
		TagButton(camera, "SearchGroupButton", "Searchgroup", new Vector3(20, 0, 10));
		_GameSaveLoad save = GameObject.Find("BaseFloor").GetComponent<_GameSaveLoad>();
		save.scrollPaneForJoinCrew = Row("CrewRow", typeof(CrewPrefabScript), typeof(ApplyButton));
		save.scrollpaneforgroup = Row("ApplicationRow", typeof(ApplyButton));
		save.crewMemberPanel = Row("MemberRow");

		// lists: the list areas of the inbox, the leaderboards and the battle log, and their row prefabs
		save.InboxScrollableArea = ListArea(save, "InboxScrollableArea");
		save.TopcrewScrollableArea = ListArea(save, "TopcrewScrollableArea");
		save.TopplayerScrollableArea = ListArea(save, "TopplayerScrollableArea");
		save.InboxPrefab = ListRow(Row("InboxRow"), "Message");
		save.topcrewprefab = ListRow(Row("TopCrewRow", typeof(CrewPrefabScript)), "Rank", "Members");
		save.topplayerprefab = ListRow(Row("TopPlayerRow", typeof(ChatPrefabScript)), "Rank", "Level");
		// a battle log row lays out the sprites of the destroyed equipment, its children named after
		// it, hidden until then
		save.BattlelogScrollableArea = ListArea(save, "BattlelogScrollableArea");
		save.battlelogprefab = ListRow(Row("BattleLogRow", typeof(BattleLogScript)), "Coins");
		BattleLogScript log = save.battlelogprefab.GetComponent<BattleLogScript>();
		foreach (string tag in playPoints.Keys)
		{
			tk2dSprite sprite = Child(log.gameObject, tag, typeof(tk2dSprite)).GetComponent<tk2dSprite>();
			sprite.transform.localScale = Vector3.zero;
			typeof(BattleLogScript).GetField(tag == "Dumbell" ? "DumbellTag" : tag).SetValue(log, sprite);
		}

		// the shop: a button per item id, in the scroll area of its page
		Store("EquipScrollableArea", 301, 310);
		Store("DecoScrollableArea", 101, 111);
		Store("FoodScrollableArea", 201, 211);
		Store("ExtraScrollableArea", 501, 505);
		Store("AvatarMaleScrollableArea", 401, 418);
		Store("CreditsScrollableArea", 1, 4);
		// the fridge popup: a button per food, its Use eats one, Count tells how many are left
		foreach (GameObject food in Store("popupScrollableArea", 201, 211, "FridgeItem"))
			Child(food, "Count", typeof(tk2dTextMesh));
		// the buttons a purchase swaps (banana and its disabled copy, the shields, the guard) and
		// the guard, hidden until bought
		save.bananaBuyBtn = GameObject.Find("Item201").GetComponent<tk2dUIItem>();
		save.bananaBuyDsbBtn = Child(GameObject.Find("FoodScrollableArea"), "BananaDisabled");
		save.bananaBuyDsbBtn.SetActive(false);
		save.shield1BuyButton = GameObject.Find("Item503").GetComponent<tk2dUIItem>();
		save.shield2BuyButton = GameObject.Find("Item504").GetComponent<tk2dUIItem>();
		save.securityGuardBuyButton = GameObject.Find("Item505").GetComponent<tk2dUIItem>();
		save.securityGuardObject = Child(save.gameObject, "securityGuardObject");
		save.securityGuardObject.SetActive(false);

		// the gym's own furniture; store equipment comes from Models/Equipments/<tag>
		Equipment("Bed", "Bed", "BedPlayPoint").transform.position = new Vector3(-15, 0, 15);
		Equipment("Waterpool", "WaterPool", "StartPoint").transform.position = new Vector3(15, 0, 15);
		GameObject fridge = Obj("Fridge", typeof(BoxCollider));
		fridge.tag = "Fridge";
		fridge.transform.position = new Vector3(15, 0, -10);
		// the player stands and walks on the floor; the floor is the map the main camera keeps in view
		player.GetComponent<PlayerController>().baseFloorObj = floor;
		floor.layer = LayerMask.NameToLayer("CamBoundary");
		main.CamBoundary = new LayerMask { value = 1 << floor.layer };

		// the popup offering the dropped cakes and ice creams, hidden until there are some
		code.eatPopUpScreen = Child(code.gameObject, "eatPopUpScreen", typeof(tk2dSprite)).GetComponent<tk2dSprite>();
		code.eatPopUpScreen.transform.localScale = Vector3.zero;
		// the info screen, shown by the settings panel's info button
		save.infoScreen = Child(save.gameObject, "infoScreen");
		save.infoScreen.SetActive(false);
		// the achievements page's row prefabs: a name and the mark shown once achieved
		save.achievementsprfb2 = AchievementRow("AchievementRow2");
		save.achievementsprfb3 = AchievementRow("AchievementRow3");
		save.achievementsprfb4 = AchievementRow("AchievementRow4");

		// the chat: its list area, whose rows (ChatRow) carry ChatPrefabScript, and the send buttons
		// the HUD's raycast finds by tag, just in front of the camera
		save.autoScrollableArea = Child(save.gameObject, "autoScrollableArea", typeof(tk2dUIScrollableArea)).GetComponent<tk2dUIScrollableArea>();
		save.autoScrollableArea.contentContainer = Child(save.autoScrollableArea.gameObject, "Content");
		GameObject chatRow = EngineHost.CreatePrefab("ChatRow");
		chatRow.AddComponent<ChatPrefabScript>();
		save.scrollpane = chatRow.AddComponent<tk2dUILayout>();
		save.scrollpane.bMin = new Vector3(0, -40, 0);
		save.scrollpane.bMax = new Vector3(400, 0, 0);
		Child(chatRow, "Name", typeof(tk2dTextMesh));
		Child(chatRow, "Message", typeof(tk2dTextMesh));
		TagButton(camera, "SendGlobalChat", "Sendglobalchat", new Vector3(-20, 10, 10));
		TagButton(camera, "SendCrewChat", "Sendcrewchat", new Vector3(20, 10, 10));
		Venues(code);
	}

	// The venues: the gym's floor with the three venue materials (1 World Gym, 2 Boxing Gym,
	// 3 Swimming Pool), the way back and the visit popup hidden, and on the world page each
	// venue's countdown.
	static void Venues(LBUIManager code)
	{
		_GameSaveLoad gym = GameObject.Find("BaseFloor").GetComponent<_GameSaveLoad>();
		gym.GymBase = Child(gym.gameObject, "GymBase", typeof(Renderer));
		gym.GymBase.renderer.material = new Material { name = "OwnGymBase" };
		gym.gymBaseMaterials = new[] { new Material { name = "WorldGymBase" }, new Material { name = "BoxingGymBase" }, new Material { name = "SwimmingPoolBase" } };
		gym.backFromWorldGymSprite = Child(gym.gameObject, "backFromWorldGymSprite", typeof(tk2dUIItem)).GetComponent<tk2dUIItem>();
		gym.backFromWorldGymSprite.transform.localScale = Vector3.zero;
		code.visitPopupScreen = Child(code.gameObject, "visitPopupScreen", typeof(tk2dSprite)).GetComponent<tk2dSprite>();
		code.visitPopupScreen.transform.localScale = Vector3.zero;
		code.worldBgPage = Child(code.gameObject, "worldBgPage");
		string[] timers = { "WorldGymTimer", "BoxingGymTimer", "SwimmingPoolTimer" };
		for (int type = 1; type <= 3; type++)
			Child(code.worldBgPage, timers[type - 1], typeof(WorldGymsTimerScript)).GetComponent<WorldGymsTimerScript>().worldType = type;
	}

	// A HUD button the LBUIManager's raycast finds by tag: a box held by the camera, beside the view,
	// so that no tap on the gym reaches it and a click on it reaches only it.
	static void TagButton(Camera camera, string name, string tag, Vector3 localPosition)
	{
		GameObject button = Child(camera.gameObject, name, typeof(BoxCollider));
		button.tag = tag;
		button.transform.localPosition = localPosition;
	}

	// A list row prefab: its layout, the project scripts its buttons message, and a text for a
	// name; an ApplyButton's row (prefabObj) is the row itself.
	static tk2dUILayout Row(string name, params Type[] components)
	{
		GameObject row = EngineHost.CreatePrefab(name);
		foreach (Type t in components)
			row.AddComponent(t);
		Child(row, "Name", typeof(tk2dTextMesh));
		if (row.GetComponent<ApplyButton>() != null)
			row.GetComponent<ApplyButton>().prefabObj = row;
		return row.AddComponent<tk2dUILayout>();
	}

	static tk2dUIScrollableArea ListArea(_GameSaveLoad save, string name)
	{
		tk2dUIScrollableArea area = Child(save.gameObject, name, typeof(tk2dUIScrollableArea)).GetComponent<tk2dUIScrollableArea>();
		area.contentContainer = Child(area.gameObject, name + "Content");
		return area;
	}

	// A row of the inbox, battle log or leaderboards: 100 high, with more texts than its name.
	static tk2dUILayout ListRow(tk2dUILayout row, params string[] texts)
	{
		row.bMin = new Vector3(0, -100, 0);
		row.bMax = new Vector3(400, 0, 0);
		foreach (string text in texts)
			Child(row.gameObject, text, typeof(tk2dTextMesh));
		return row;
	}

	static tk2dUILayout AchievementRow(string name)
	{
		tk2dUILayout row = Row(name);
		Child(row.gameObject, "Achieved");
		return row;
	}

	static tk2dUIProgressBar Bar(string stat)
	{
		return Child(Obj(stat), stat + "Bar", typeof(tk2dUIProgressBar), typeof(ProgressMenu)).GetComponent<tk2dUIProgressBar>();
	}

	static List<GameObject> Store(string area, int firstId, int lastId, string name = "Item")
	{
		List<GameObject> buttons = new List<GameObject>();
		GameObject scroll = Obj(area, typeof(tk2dUIScrollableArea));
		for (int id = firstId; id <= lastId; id++)
		{
			GameObject button = Child(scroll, name + id, typeof(tk2dUIItem), typeof(BuyButtonid));
			buttons.Add(button);
			button.GetComponent<BuyButtonid>().id = id;
			Child(button, "Buy");
			Child(button, "BuyLock").SetActive(false);
			Child(button, "Use").SetActive(false);
		}
		return buttons;
	}

	static readonly Dictionary<string, string> playPoints = new Dictionary<string, string>
	{
		{ "Dumbell", "DumbellPlayPoint" }, { "BenchPress", "BenchPressPlayPoint" }, { "Squats", "SquatsPlayPoint" },
		{ "Situps", "SitUpsPlayPoint" }, { "ShoulderPress", "SholderPressPlayPoint" }, { "LegPress", "LegPressPlayPoint" },
		{ "Chinups", "ChinUpsPlayPoint" }, { "Cycle", "ByCyclePlayPoint" }, { "Threadmill", "ThreadMillPlayPoint" },
		{ "PunchBag", "PunchBagPlayPoint" },
	};

	// A piece of equipment: its trigger (EquipmentCollision), the play point where the exercise
	// starts (CollisionDetector) and the point where a raider hits it (BattlePoint).
	static GameObject Equipment(string name, string tag, string playPoint, GameObject equipment = null)
	{
		equipment = equipment ?? Obj(name);
		equipment.tag = tag;
		equipment.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
		equipment.AddComponent<Pathfinding.NavmeshCut>();
		equipment.AddComponent<EquipmentCollision>();
		equipment.AddComponent<Animation>();
		Child(equipment, playPoint, typeof(CollisionDetector), typeof(BoxCollider));
		if (playPoints.ContainsKey(tag))
			Child(equipment, "BattlePoint", typeof(BattlePoint), typeof(BoxCollider)).GetComponent<BattlePoint>().equipmentName = tag;
		if (tag == "Squats")
			Child(equipment, "Bar", typeof(Animation));
		if (tag == "Situps")
		{
			// the mat's popup, shown while the player is on the mat (PlayerController.openPopupForMat)
			GameObject matPopup = Child(equipment, "matPopup");
			matPopup.SetActive(false);
			equipment.GetComponent<EquipmentCollision>().matPopup = matPopup;
		}
		return equipment;
	}

	// Each public reference of a project script that the table left empty gets a blank object
	// named after the field, a child of the script's object, with the field's component.
	static void FillReferences(GameObject root)
	{
		foreach (Component c in Components(root))
		{
			// PlayerController's references other than BaseFloor are what it picks up as the game runs;
			// a DestroyGameObject holds texts only on the popups that use them (Popup)
			if (c.GetType().Assembly != typeof(_GameSaveLoad).Assembly || c is PlayerController || c is DestroyGameObject)
				continue;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.GetValue(c) is UnityEngine.Object o && o)
					continue;
				if (f.FieldType == typeof(GameObject))
					f.SetValue(c, Child(c.gameObject, f.Name));
				else if (typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly != c.GetType().Assembly)
					f.SetValue(c, f.FieldType == typeof(Transform) ? Child(c.gameObject, f.Name).transform : Child(c.gameObject, f.Name, f.FieldType).GetComponent(f.FieldType));
			}
		}
	}

	// the components of an object and of all its descendants, active or not
	static IEnumerable<Component> Components(GameObject root)
	{
		foreach (Component c in new List<Component>(EngineHost.Components(root)))
			yield return c;
		List<Transform> children = new List<Transform>();
		foreach (Transform child in root.transform)
			children.Add(child);
		foreach (Transform child in children)
			foreach (Component c in Components(child.gameObject))
				yield return c;
	}
}
