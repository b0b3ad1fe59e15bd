/*
 * Registers builders with the host: each scene name maps to a function that assembles that scene,
 * and each resource path is handed a function that builds the prefab in code. BuildMainScene adds
 * the manager components first. It then lays out the camera, grid, effects and UI, and ends by
 * assigning references between them, so later steps depend on objects made earlier. UI callbacks
 * are bound by method name through reflection in Call. Make sets each new object's parent and
 * active flag, and Part also adds a renderer with a blank material.
 */
using System;
using System.Reflection;
using UnityEngine;

// Builds the scenes and prefabs in code, as Unity would load them from the project's asset files. Art is blank.
static class Scenes
{
	public static void Register(HostOptions options)
	{
		// The lambda captures options, so the mode and dev flag reach the scene whenever the host
		// builds it.
		EngineHost.Scenes["MainScene"] = () => BuildMainScene(options);
		EngineHost.Scenes["CIScene"] = () => Make("CI").AddComponent<LHCIScene>();

		Resources.Register("PreFab/GridPanel", () => Part("GridPanel", null).AddComponent<LHGridPanel>().gameObject);
		Resources.Register("PreFab/Gizmos/SelectedBox", () => Part("SelectedBox", null));
		Resources.Register("PreFab/Tiles/BlendingTile", () =>
		{
			LHBlendingTile tile = Part("BlendingTile", null).AddComponent<LHBlendingTile>();
			tile.OriginalMaterial = new Material();
			return tile.gameObject;
		});
		Resources.Register("PreFab/UI/StageButton", () =>
		{
			GameObject button = Make("StageButton");
			button.AddComponent<UISprite>();
			button.AddComponent<UIButton>();
			// The stage number label sits on a child object, and the button's LHStageButton points
			// to it.
			button.AddComponent<LHStageButton>().StageIndex = Make("StageIndex", button.transform).AddComponent<UILabel>();
			return button;
		});
		// Registers one prefab per unit type except None, under the same path that
		// LHUnitManager.CreateUnit_ByType loads; for example, ColorRay gives
		// PreFab/Units/ColorRay. Since C# 5 a foreach variable is fresh on each pass, so every
		// lambda builds its own type.
		foreach (eUnitType type in Enum.GetValues(typeof(eUnitType)))
			if (type != eUnitType.None)
				Resources.Register("PreFab/Units/" + type, () => BuildUnit(type));
	}

	/// <summary>
	/// SetParent with worldPositionStays false keeps the new object's default local transform under
	/// the parent; a null parent leaves it at the root.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	static GameObject Part(string name, GameObject parent, bool active = true)
	{
		// The UnityEngine.Object bool conversion treats a destroyed parent, as well as null, as no
		// parent.
		GameObject go = Make(name, parent ? parent.transform : null, active);
		go.AddComponent<MeshRenderer>().material = new Material();
		return go;
	}

	/// <summary>
	/// Adds a picking box on a child object in the named layer. The box is 1 x 0.2 x 1 and centred
	/// at y 0.1, so it spans y 0 to 0.2 above the unit's origin.
	/// </summary>
	static void Collider(string name, GameObject unit, string layer)
	{
		GameObject go = Make(name, unit.transform);
		go.layer = LayerMask.NameToLayer(layer);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(1f, 0.2f, 1f);
		box.center = new Vector3(0f, 0.1f, 0f);
	}

	/// <summary>
	/// Every unit gets a rigidbody, an animator, LHPosAni, LHUnitAnimator and two picking
	/// colliders. The switch then adds the type's own unit component and parts. After it, three
	/// parts common to all types are assigned.
	/// </summary>
	static GameObject BuildUnit(eUnitType type)
	{
		GameObject root = Make(type.ToString());
		root.AddComponent<Rigidbody>();
		// The Swap clip drives LHPosAni.PosBlendRatio from 0 (the unset from) to 1 over 0.5 s,
		// then sends OnSwapComplete to the unit.
		root.AddComponent<Animator>().AddClip("Swap", new AnimationClip { length = 0.5f, componentType = "LHPosAni", propertyName = "PosBlendRatio", endEventName = "OnSwapComplete" });
		root.AddComponent<LHPosAni>();
		root.AddComponent<LHUnitAnimator>();
		// Two identical boxes on separate layers, so editor picking and in-game picking can hit
		// the unit independently.
		Collider("EditorPicking", root, "SelectableObject");
		Collider("InGamePicking", root, "InGameSelection");

		LHUnit unit;
		switch (type)
		{
			case eUnitType.Colorable:
				LHUnitColorable colorable = root.AddComponent<LHUnitColorable>();
				colorable.ObjectForColor = Part("Body", root);
				unit = colorable;
				break;
			case eUnitType.ColorSpread:
				LHUnitColorSpread spread = root.AddComponent<LHUnitColorSpread>();
				spread.ObjectColor_Short = Part("BodyShort", root);
				spread.ObjectColor_Long = Part("BodyLong", root);
				unit = spread;
				break;
			case eUnitType.ColorRay:
			// ColorRay and MultipleColorSpread share one component type and one set of parts.
			case eUnitType.MultipleColorSpread:
				LHUnitColorRay ray = root.AddComponent<LHUnitColorRay>();
				ray.ObjectForColor = Part("Body", root);
				ray.ColorSpreadDirArrow = new GameObject[4];
				ray.Rays = new LHColorRay[4];
				// Each of the four slots gets an arrow part and a ray object, whose LineRenderer
				// and ParticleSystem sit on that same object.
				for (int i = 0; i < 4; i++)
				{
					ray.ColorSpreadDirArrow[i] = Part("DirArrow" + i, root);
					ray.Rays[i] = Make("Ray" + i, root.transform).AddComponent<LHColorRay>();
					ray.Rays[i].ColorRays = ray.Rays[i].gameObject.AddComponent<LineRenderer>();
					ray.Rays[i].EndSpark = ray.Rays[i].gameObject.AddComponent<ParticleSystem>();
				}
				unit = ray;
				break;
			case eUnitType.ColorChange:
				LHUnitColorChange change = root.AddComponent<LHUnitColorChange>();
				change.ObjectForColor = Part("Body", root);
				change.ColorChangeRotate = Part("Flip", root);
				unit = change;
				break;
			case eUnitType.GrowSpread:
				LHGrowSpread grow = root.AddComponent<LHGrowSpread>();
				grow.ObjectForColor = Part("Body", root);
				grow.ObjectForColor_Button = Part("Button", root);
				grow.TopBottomArrow = Part("TopBottomArrow", root);
				grow.LeftRightArrow = Part("LeftRightArrow", root);
				unit = grow;
				break;
			// Reached by Disabled and Reflector; None never arrives here, because Register skips
			// it. The Body part is created but kept in no field.
			default:
				unit = root.AddComponent<LHUnit>();
				Part("Body", root);
				break;
		}
		// Runs for every type, since each branch assigns unit; the ghost starts inactive.
		unit.CantMoveBoxInGame = Part("CantMoveBox", root);
		unit.BlackBase = Part("BlackBase", root);
		unit.GhostForMove = Part("Ghost", root, false);
		return root;
	}

	// --- UI, bound as a scene file binds it: a click runs the named method of the target.
	static EventDelegate Call(MonoBehaviour target, string method)
	{
		// Delegate.CreateDelegate looks the method up by name on the target's type. It throws
		// ArgumentException if no matching parameterless void method exists, so a wrong name fails
		// while the scene is built, not at the click.
		return new EventDelegate((EventDelegate.Callback)Delegate.CreateDelegate(typeof(EventDelegate.Callback), target, method));
	}

	static GameObject Button(string name, Transform parent, MonoBehaviour target, string method, bool active = true)
	{
		GameObject go = Make(name, parent, active);
		go.AddComponent<UISprite>();
		UIButton button = go.AddComponent<UIButton>();
		// A null target leaves onClick empty; the palette buttons rely on this.
		if (target != null)
			button.onClick.Add(Call(target, method));
		return go;
	}

	static T Widget<T>(string name, Transform parent) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	static UIToggle Toggle(string name, Transform parent, MonoBehaviour target, string method)
	{
		UIToggle toggle = Widget<UIToggle>(name, parent);
		toggle.onChange.Add(Call(target, method));
		return toggle;
	}

	static UIInput Input(string name, Transform parent, string value, MonoBehaviour target, string method)
	{
		UIInput input = Widget<UIInput>(name, parent);
		input.value = value;
		if (target != null)
			input.onSubmit.Add(Call(target, method));
		return input;
	}

	/// <summary>
	/// Sets the anchor offsets and derives m_SlideValue as the panel's extent along its folding
	/// axis: top - bottom when vertical, otherwise right - left. TopPanel (bottom -80, top 0) gives
	/// 80, LeftPanel (0 to 160) gives 160, RightPanel (-160 to 0) gives 160 and BottomPanel (0 to
	/// 60) gives 60.
	/// </summary>
	static LHUIFolding Folding(string name, Transform parent, eUIFlodingDirection direction, int left, int right, int bottom, int top)
	{
		GameObject go = Make(name, parent);
		UISprite anchor = go.AddComponent<UISprite>();
		anchor.leftAnchor.absolute = left;
		anchor.rightAnchor.absolute = right;
		anchor.bottomAnchor.absolute = bottom;
		anchor.topAnchor.absolute = top;
		LHUIFolding folding = go.AddComponent<LHUIFolding>();
		folding.m_Anchor = anchor;
		folding.m_FoldingDirection = direction;
		folding.m_SlideValue = direction == eUIFlodingDirection.Vertical ? top - bottom : right - left;
		// Here parent must be non-null, unlike in Make.
		folding.m_Parent = parent.gameObject;
		return folding;
	}

	/// <summary>
	/// Puts all manager components on one Process object first, so later steps can hand them to the
	/// UI. It then builds the camera, grid, effects, UI panels and debug overlay, and finishes by
	/// wiring the app and game manager to what was built.
	/// </summary>
	static void BuildMainScene(HostOptions options)
	{
		GameObject process = Make("Process");
		LHProcess app = process.AddComponent<LHProcess>();
		LHGameManager gameManager = process.AddComponent<LHGameManager>();
		process.AddComponent<LHStageManager>();
		LHUserInput userInput = process.AddComponent<LHUserInput>();
		LHInput_Create inputCreate = process.AddComponent<LHInput_Create>();
		LHInput_Select inputSelect = process.AddComponent<LHInput_Select>();
		LHInput_InGame inputInGame = process.AddComponent<LHInput_InGame>();
		LHUnitManager unitManager = process.AddComponent<LHUnitManager>();

		// Camera
		GameObject cameraObject = Make("Main Camera");
		// Camera.main finds the camera by this tag.
		cameraObject.tag = "MainCamera";
		cameraObject.transform.position = new Vector3(5f, 10f, -3f);
		// Pitched 60 degrees down about the x axis, from 10 units up.
		cameraObject.transform.rotation = Quaternion.Euler(60f, 0f, 0f);
		cameraObject.AddComponent<Camera>();
		LHCamera camera = cameraObject.AddComponent<LHCamera>();
		camera.BGImage = Part("BGSpace", cameraObject).AddComponent<LHBGSpace>();

		// Grid: picking plane (Unity's 10 x 10 plane), cursor anchor, blending tiles
		GameObject gridObject = Make("Grid");
		LHGridPreFab grid = gridObject.AddComponent<LHGridPreFab>();
		grid.Anchor_GridMarker = Make("GridMarkers", gridObject.transform);
		GameObject planeObject = Part("PickingPlane", gridObject);
		planeObject.layer = LayerMask.NameToLayer("PickingPlane");
		planeObject.AddComponent<BoxCollider>().size = new Vector3(10f, 0.01f, 10f);
		grid.PickingPlane = planeObject.AddComponent<LHPickingPlane>();
		grid.PickingPlane.OriginObject = Make("GridOrigin", gridObject.transform);
		grid.PickingPlane.m_UnitManager = unitManager;
		grid.BlendingSystem = Widget<LHBlendingSystem>("BlendingSystem", gridObject.transform);
		grid.BlendingSystem.Anchor_BlendingTile = Make("BlendingTiles", grid.BlendingSystem.transform);
		inputInGame.GridPreFab = grid;
		// The gizmos get an anchor at the root, and the area selection box gets a blank texture.
		inputSelect.m_Anchor_Gizmos = Make("Gizmos");
		inputSelect.m_AreaSelectBox = new Texture();

		// Effects, sound, materials
		LHScreenEffect effect = Widget<LHScreenEffect>("ScreenEffect", null);
		effect.BGObject = Part("ClearBackground", effect.gameObject);
		effect.BGMaterials = new[] { new Material { name = "ClearBG1" }, new Material { name = "ClearBG2" } };
		effect.BGMaterialForAlpha = effect.BGMaterials[0];
		LHUnitySoundPlayer sound = Widget<LHUnitySoundPlayer>("SoundPlayer", null);
		// Every public AudioSource field of LHUnitySoundPlayer gets its own child source named
		// after the field, so adding a sound field needs no change here.
		foreach (FieldInfo field in typeof(LHUnitySoundPlayer).GetFields())
			if (field.FieldType == typeof(AudioSource))
				field.SetValue(sound, Widget<AudioSource>(field.Name, sound.transform));
		// GetMaterial clones this blank template once per colour.
		Widget<LHUnitMaterialManager_Texture>("MaterialManager", null).OriginalMaterial = new Material();

		// Editor UI: four folding side panels
		Transform uiRoot = Make("UI Root").transform;
		LHUIFolding topFold = Folding("TopPanel", uiRoot, eUIFlodingDirection.Vertical, 0, 0, -80, 0);
		LHUIFolding leftFold = Folding("LeftPanel", uiRoot, eUIFlodingDirection.Horizontal, 0, 160, 0, 0);
		LHUIFolding rightFold = Folding("RightPanel", uiRoot, eUIFlodingDirection.Horizontal, -160, 0, 0, 0);
		LHUIFolding bottomFold = Folding("BottomPanel", uiRoot, eUIFlodingDirection.Vertical, 0, 0, 0, 60);

		LHTopUI topUI = topFold.gameObject.AddComponent<LHTopUI>();
		topUI.m_UserInput = userInput;
		topUI.m_UnitManager = unitManager;
		topUI.GridPrefab = grid;
		topUI.m_Camera = camera;
		// Pairs of button name and LHTopUI method, read two at a time; the 38 entries give 19
		// buttons, e.g. Save calls SaveDataToFile. The length must stay even, or commands[i + 1]
		// runs past the end.
		string[] commands =
		{
			"Create", "CreateMode", "Select", "SelectMode", "Delete", "DeleteSelectedObject", "Cut", "CutSelectedObject",
			"Copy", "CopySelectedObject", "Paste", "PasteSelectedObject", "Rotate", "RotateSelectedObject", "New", "NewFile",
			"Save", "SaveDataToFile", "SaveForce", "SaveDataToFile_Force", "Load", "LoadDataFromFile", "LoadOld", "LoadDataFromFile_Old",
			"Undo", "Undo", "Redo", "Redo", "ZoomIn", "ZoomIn", "ZoomOut", "ZoomOut", "ToggleGrid", "ToggleGridShow",
			"ToggleHelp", "ToggleHelpLayer", "SetInGameCamera", "SetInGameCamera",
		};
		for (int i = 0; i < commands.Length; i += 2)
			Button(commands[i], topFold.transform, topUI, commands[i + 1]);
		// Both size fields start at 1 and submit to the same method.
		topUI.m_CreateSizeX = Input("SizeX", topFold.transform, "1", topUI, "OnSubmitCreateSize");
		topUI.m_CreateSizeY = Input("SizeY", topFold.transform, "1", topUI, "OnSubmitCreateSize");
		topUI.m_HelpLayer = Make("HelpLayer", uiRoot, false);
		Widget<UILabel>("HelpText", topUI.m_HelpLayer.transform).text = "Click the grid to create; Select mode to pick; X C V R Delete; Ctrl+Z / Ctrl+Y; WASD QE FH TG move the camera";

		LHFileBrowser browser = topUI.m_FileBrowser = Widget<LHFileBrowser>("FileBrowser", uiRoot);
		// The panel starts hidden until ShowBrowser opens it.
		browser.m_BrowserPanel = Make("BrowserPanel", browser.transform, false);
		browser.m_Title = Widget<UILabel>("BrowserTitle", browser.m_BrowserPanel.transform);
		// No submit handler is bound, so the typed path is read only when OK is clicked.
		browser.m_FilePath = Input("FilePath", browser.m_BrowserPanel.transform, "", null, null);
		Button("OK", browser.m_BrowserPanel.transform, browser, "OnClickOK");
		Button("X", browser.m_BrowserPanel.transform, browser, "OnClickCancel");

		// Unit palette, create options and the colour window
		LHUIUnitSelect unitSelect = leftFold.gameObject.AddComponent<LHUIUnitSelect>();
		unitSelect.m_InputCreate = inputCreate;
		// Eight palette entries: every unit type except None.
		eUnitType[] paletteTypes = { eUnitType.Disabled, eUnitType.Colorable, eUnitType.ColorSpread, eUnitType.ColorRay, eUnitType.ColorChange, eUnitType.MultipleColorSpread, eUnitType.Reflector, eUnitType.GrowSpread };
		unitSelect.m_Buttons = new GameObject[paletteTypes.Length];
		for (int i = 0; i < paletteTypes.Length; i++)
		{
			eUnitType type = paletteTypes[i];
			GameObject button = Button(type.ToString(), leftFold.transform, null, null);
			LHUIUnitSelectInfo info = button.AddComponent<LHUIUnitSelectInfo>();
			info.UnitInfo.UnitType = type;
			// Only ColorSpread starts movable. Types from ColorRay onward in enum order (ColorRay,
			// ColorChange, MultipleColorSpread, Reflector, GrowSpread) start rotatable and facing
			// Left; the rest face None. Reordering eUnitType changes this.
			info.UnitInfo.IsMovable = type == eUnitType.ColorSpread;
			info.UnitInfo.IsRotatable = type >= eUnitType.ColorRay;
			info.UnitInfo.UnitDirection = type >= eUnitType.ColorRay ? eUnitDirection.Left : eUnitDirection.None;
			// Each entry gets one hidden variation button as its child.
			info.m_Variations = new[] { Button(type + "Variation", button.transform, null, null, false) };
			unitSelect.m_Buttons[i] = button;
		}
		unitSelect.MovableCheck = Toggle("Movable", leftFold.transform, unitSelect, "OnClickMovableCheck");
		unitSelect.RotatableCheck = Toggle("Rotatable", leftFold.transform, unitSelect, "OnClickRotatableCheck");
		unitSelect.RayDir1Check = Toggle("RayDir1", leftFold.transform, unitSelect, "OnClickRayDir1Check");
		unitSelect.RayDir2Check = Toggle("RayDir2", leftFold.transform, unitSelect, "OnClickRayDir2Check");
		unitSelect.RayDir3Check = Toggle("RayDir3", leftFold.transform, unitSelect, "OnClickRayDir3Check");
		unitSelect.RayDir4Check = Toggle("RayDir4", leftFold.transform, unitSelect, "OnClickRayDir4Check");
		unitSelect.RayColor1 = Button("RayColor1", leftFold.transform, unitSelect, "OnColorPick1").AddComponent<LHUIButtonColorSet>();
		unitSelect.RayColor2 = Button("RayColor2", leftFold.transform, unitSelect, "OnColorPick2").AddComponent<LHUIButtonColorSet>();
		unitSelect.RayColor3 = Button("RayColor3", leftFold.transform, unitSelect, "OnColorPick3").AddComponent<LHUIButtonColorSet>();
		unitSelect.RayColor4 = Button("RayColor4", leftFold.transform, unitSelect, "OnColorPick4").AddComponent<LHUIButtonColorSet>();

		LHUIColorPick colorPick = unitSelect.m_ColorPickWindow = Make("ColorPick", uiRoot, false).AddComponent<LHUIColorPick>();
		colorPick.m_UnitSelectUI = unitSelect;
		// Each colour button calls OnClick plus its name, e.g. Red calls OnClickRed; the 14 names
		// are eUnitColor's values other than None.
		foreach (string color in new[] { "Transparent", "Red", "Orange", "Yellow", "Lime", "Green", "Emerald", "Blue", "Marine", "Purple", "Magenta", "White", "Gray", "Black" })
			Button(color, colorPick.transform, colorPick, "OnClick" + color);

		// Camera environment
		LHUIEnvironment environment = rightFold.gameObject.AddComponent<LHUIEnvironment>();
		environment.m_MainCamera = camera;
		environment.m_CameraSelectList = Widget<UIPopupList>("CameraList", rightFold.transform);
		// The items match eCameraMode's names before Max. The value is set before the onChange
		// handler is added, so this first choice runs no callback.
		environment.m_CameraSelectList.items.AddRange(new[] { "Perspective", "Top", "Quarter", "InGameIso" });
		environment.m_CameraSelectList.value = "Perspective";
		environment.m_CameraSelectList.onChange.Add(Call(environment, "OnCameraSelectListValueChange"));
		Button("CameraReset", rightFold.transform, environment, "OnCameraResetButtonClicked");

		// Game UI
		LHUIInGame inGame = Widget<LHUIInGame>("InGameUI", uiRoot);
		Transform inGameRoot = inGame.transform;
		inGame.GameManager = gameManager;
		inGame.TouchToNextStage = Button("TouchToNextStage", inGameRoot, inGame, "OnClickNextStage");
		Widget<UILabel>("TouchToNextStageText", inGame.TouchToNextStage.transform).text = "touch to next stage";
		inGame.LeftArrow = Button("LeftArrow", inGameRoot, inGame, "OnClickLeftArrow");
		inGame.RightArrow = Button("RightArrow", inGameRoot, inGame, "OnClickRightArrow");
		// The closed and open menu sprites both call OnClickMenu.
		inGame.Menu_Closed = Button("Menu_Closed", inGameRoot, inGame, "OnClickMenu").GetComponent<UISprite>();
		inGame.Menu_Open = Button("Menu_Open", inGameRoot, inGame, "OnClickMenu").GetComponent<UISprite>();
		inGame.StageIndex = Widget<UILabel>("StageIndex", inGameRoot);
		inGame.BuildNumber = Widget<UILabel>("BuildNumber", inGameRoot);
		inGame.WorldMapCall = Button("WorldMapCall", inGameRoot, inGame, "OnClickWorldMapCall").GetComponent<UIButton>();
		inGame.WorldMap = Widget<UISprite>("WorldMap", inGameRoot).gameObject.AddComponent<LHWorldMap>();
		Button("WorldMapCancel", inGame.WorldMap.transform, inGame, "OnWorldMapCancel");
		inGame.BGMOnOffButton = OnOffButton("BGM", inGameRoot);
		inGame.SoundOnOffButton = OnOffButton("Sound", inGameRoot);
		inGame.ExitMenu = Widget<UISprite>("ExitMenu", inGameRoot).gameObject.AddComponent<LHUIExitMenu>();
		Button("Yes", inGame.ExitMenu.transform, inGame.ExitMenu, "OnClickYes");
		Button("No", inGame.ExitMenu.transform, inGame.ExitMenu, "OnClickNo");
		inGame.BlackCurtain = Widget<LHFadeOut>("BlackCurtain", inGameRoot);
		inGame.BlackCurtain.BlackCurtain = inGame.BlackCurtain.gameObject.AddComponent<UISprite>();

		// Debug overlay
		LHScreenDebug screenDebug = Widget<LHScreenDebug>("ScreenDebug", null);
		screenDebug.MainCamera = camera;
		screenDebug.GridPreFab = grid;
		screenDebug.UserInput = userInput;
		screenDebug.TopUI = topUI;
		screenDebug.screenEffect = effect;
		screenDebug.GameManager = gameManager;
		screenDebug.AppProcess = app;

		// Final wiring: the app takes the host options, the grid and the four folds, and the game
		// manager gets three stages plus its camera, grid, effect and in-game UI.
		app.ExecuteMode = options.Mode;
		app.IsDevBuild = options.Dev;
		app.Floor = grid;
		app.TopUIFold = topFold;
		app.LeftUIFold = leftFold;
		app.RightUIFold = rightFold;
		app.BottomUIFold = bottomFold;
		app.ScreenDebug = screenDebug;
		app.BuildNumberManual = "Build 1";
		gameManager.StageIndexMax = 3;
		gameManager.MainCamera = camera;
		gameManager.GridPreFab = grid;
		gameManager.ScreenEffect = effect;
		gameManager.InGameUI = inGame;
		inputCreate.m_TopUI = topUI;
	}

	/// <summary>
	/// Both child buttons call the same OnClick on LHUIOnOffButton, and the flag starts on.
	/// </summary>
	static LHUIOnOffButton OnOffButton(string name, Transform parent)
	{
		LHUIOnOffButton onOff = Widget<UISprite>(name, parent).gameObject.AddComponent<LHUIOnOffButton>();
		onOff.OnOffFlag = true;
		onOff.OnButton = Button(name + "_On", onOff.transform, onOff, "OnClick").GetComponent<UIButton>();
		onOff.OffButton = Button(name + "_Off", onOff.transform, onOff, "OnClick").GetComponent<UIButton>();
		return onOff;
	}
}
