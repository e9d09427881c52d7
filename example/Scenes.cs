// The Unity host's part: builds the start scene and App_Main in code, as the editor's scenes
// would hold them, with the objects and names that the scripts' fields and Find calls use.
using System.Collections.Generic;
using RootMotion.FinalIK;
using UnityEngine;

/// <summary>
/// Each scene builder is registered with Host by name. obj, add, hidden and button create objects
/// from a slash path. That one string gives both the object's name and its place in the hierarchy,
/// matching the paths that the scripts' Find calls and the Shell commands use.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Clears what a former start left, then loads the start scene; App_Main loads from there.
	/// </summary>
	public static void Start(string dataDir, string server, int channel)
	{
		Host.Clear();
		// Set before any scene is built, so FileFolder and FileSave combine their sing folder
		// paths with dataDir.
		Application.persistentDataPath = dataDir;
		// Registered before Start loads, since App_Main is not loaded here but reached from the
		// start scene.
		Host.RegisterScene("App_Main", buildAppMain);
		Host.RegisterScene("Start", () =>
		{
			game_data data = add<game_data>("game_data");
			data.m_server_load_url = server + "load";
			data.m_server_save_url = server + "save";
			data.m_AttentionURL = "https://example.com/follow";
			// The number is cast as it is: 1 is channel_android_universal, while Program's default
			// 0 matches no named member.
			data.m_distribution_channel = (e_distribution_channel)channel;
			// The left side runs first, so IOSDesStart exists before its log child is made and
			// given the UILabel that becomes m_log.
			add<IOSDesStart>("IOSDesStart").m_log = add<UILabel>("IOSDesStart/log");
		});
		Host.LoadScene("Start");
	}

	/// <summary>
	/// Returns the object at a slash path and creates each missing level from the root down. For
	/// "a/b/c" with nothing built, the last '/' splits off "c", and the recursive call for "a/b"
	/// makes "a" and then "b" as its parent.
	/// </summary>
	private static GameObject obj(string path)
	{
		// An existing object is reused, so repeated calls on one path, as for girl01 and Film, put
		// several components on the same object.
		GameObject go = GameObject.Find(path);
		if (go == null)
		{
			int i = path.LastIndexOf('/');
			go = new GameObject(path.Substring(i + 1));
			// A path with no slash (i is -1) becomes a root object named by the whole path; a
			// leading slash (i is 0) also leaves it at the root.
			if (i > 0)
			{
				go.transform.parent = obj(path.Substring(0, i)).transform;
			}
		}
		return go;
	}

	/// <summary>
	/// Adds a new component on every call, even when the object already has one of that type.
	/// </summary>
	private static T add<T>(string path) where T : Component, new()
	{
		return obj(path).AddComponent<T>();
	}

	/// <summary>
	/// Deactivates the object right after finding or making it and still returns it, so scripts
	/// keep fields to parts they show later with SetActive(true).
	/// </summary>
	private static GameObject hidden(string path)
	{
		GameObject go = obj(path);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Wires a UIButtonMessage so that Shell's click command can send function to target. Handlers
	/// such as FileSave.click branch on the name of the object they are given, so these object
	/// names are part of the behaviour.
	/// </summary>
	private static void button(string path, string target, string function)
	{
		UIButtonMessage m = add<UIButtonMessage>(path);
		m.target = obj(target);
		m.functionName = function;
	}

	/// <summary>
	/// Each name is appended to parent and may itself hold slashes, as "select_panel/exit_panel"
	/// does in buildPose, which makes a deeper child.
	/// </summary>
	private static void buttons(string parent, string target, string function, params string[] names)
	{
		foreach (string n in names)
		{
			button(parent + "/" + n, target, function);
		}
	}

	private static void buildAppMain()
	{
		// sys.prompt_dialog_box shows the prompt and looks up a child named "label", which the
		// next line supplies.
		add<sys>("sys").m_prompt = hidden("sys/prompt");
		add<UILabel>("sys/prompt/label");
		add<game_player>("game_player");
		add<cmessage_center>("cmessage_center");
		add<UIManager>("UIManager");
		// buildGirl runs before director, buildSing and buildPose, because those take girl01 or
		// its components. buildSing reads girl01's head_mode with GetComponent, which would find
		// nothing if the girl were built later.
		buildGirl();
		add<director>("director").m_units.Add(obj("girl01"));
		add<GirlAnchor>("GirlAnchor").m_NeuronRobot = hidden("GirlAnchor/NeuronRobot").transform;
		add<CamRootControl>("CamRoot").m_cam = obj("CamRoot/cam");
		// The same Camera component becomes the current UI camera.
		UICamera.currentCamera = add<Camera>("CamRoot/cam");
		obj("CamRoot/cam/head");
		Loading loading = add<Loading>("Loading");
		loading.m_gui = hidden("Loading/gui");
		loading.m_loading = obj("Loading/gui/loading").transform;
		add<main_gui>("main_gui").m_gui = hidden("main_gui/gui");
		add<Settings_Manager>("Settings").m_main_panel = hidden("Settings/main_panel");
		// Unlike most pages, TarotPage's gui is left shown, as are the gui objects of SingPage and
		// Tarot below.
		add<TarotPage>("TarotPage").m_gui = obj("TarotPage/gui");
		add<PosePage>("PosePage").m_gui = hidden("PosePage/gui");
		ShopManager shop = add<ShopManager>("Shop");
		shop.m_gui = hidden("Shop/gui");
		shop.m_clothing = hidden("Shop/gui/clothing");
		add<FilmPosePart>("FilmPosePart").m_gui = hidden("FilmPosePart/gui");
		add<edit_list>("edit_list").m_gui = hidden("edit_list/gui");
		buildDialog();
		buildLogin();
		// sky00 is the only child of the skybox root built here.
		add<SkyboxManager>("Skybox").m_root = obj("Skybox/root");
		obj("Skybox/root/sky00");
		buildSing();
		buildFile();
		buildTarot();
		buildPose();
	}

	private static void buildGirl()
	{
		add<Animation>("girl01");
		// The look-at solver aims at head_lookat, the same object head_mode keeps as
		// m_head_lookat.
		add<LookAtIK>("girl01").solver.target = obj("girl01/head_lookat").transform;
		add<face>("girl01");
		add<editExpression>("girl01");
		// face.girlBroadcast and sys.stop_sound both look up this AudioSource on girl01.
		add<AudioSource>("girl01");
		head_mode head = add<head_mode>("girl01");
		head.m_root = obj("girl01");
		head.m_point = obj("girl01/point");
		head.m_head_lookat = obj("girl01/head_lookat");
		// The head collider is 100 by 100 by 1, and its object sits at local (0, 100, 1).
		head.m_box_collider = add<BoxCollider>("girl01/head");
		head.m_box_collider.size = new Vector3(100, 100, 1);
		obj("girl01/head").transform.localPosition = new Vector3(0, 100, 1);
		// Builds the bone chain under rootBone/Robot_Hips. The first path creates Robot_Spine and
		// the other two reuse it, so all three hang from one spine.
		foreach (string bone in new string[] { "Robot_Spine/Robot_Head", "Robot_Spine/Robot_RightArm/Robot_RightHand", "Robot_Spine/Robot_LeftArm/Robot_LeftHand" })
		{
			obj("girl01/rootBone/Robot_Hips/" + bone);
		}
		obj("girl01/body/eye_l");
		obj("girl01/body/eye_r");
	}

	private static void buildDialog()
	{
		select_dialog_box box = add<select_dialog_box>("select_dialog_box");
		box.m_gui = hidden("select_dialog_box/gui");
		box.m_title = add<UILabel>("select_dialog_box/gui/title");
		box.m_message = add<UILabel>("select_dialog_box/gui/message");
		box.m_left = add<UILabel>("select_dialog_box/gui/bt_left/Label");
		box.m_right = add<UILabel>("select_dialog_box/gui/bt_right/Label");
		// select_dialog_box.click runs the left event only for an object named bt_left, so these
		// two names decide which event runs.
		buttons("select_dialog_box/gui", "select_dialog_box", "click", "bt_left", "bt_right");
	}

	private static void buildLogin()
	{
		Login_Validate login = add<Login_Validate>("Login");
		login.m_userName = add<UIInput>("Login/user");
		login.m_password = add<UIInput>("Login/password");
		login.m_loginText = add<UILabel>("Login/text");
		// All three Login buttons call the same click method on Login.
		buttons("Login", "Login", "click", "bt_login", "bt_toStartGame", "go_taptap");
	}

	private static void buildSing()
	{
		SingPage sing = add<SingPage>("SingPage");
		// SingPage's gui and record button start shown; of its objects, only the play button
		// starts hidden.
		sing.m_gui = obj("SingPage/gui");
		sing.m_btRes = obj("SingPage/gui/bt_rec");
		sing.m_btPlay = hidden("SingPage/gui/bt_play");
		buttons("SingPage/gui", "SingPage", "click", "bt_main", "bt_rec", "bt_play", "bt_folder", "bt_setting", "bt_FBAD", "bt_Attention");
		buttons("SingPage/gui", "SingPage", "folderEvent", "new_video", "save_video", "edit_video");

		FilmManager film = add<FilmManager>("Film");
		// The four film modes start hidden; FileFolder.click later turns on the edit mode.
		film.m_recordMode = hidden("Film/ui/record");
		film.m_editMode = hidden("Film/ui/edit");
		film.m_playMode = hidden("Film/ui/play");
		film.m_videoMode = hidden("Film/ui/video");
		// Read after buildGirl has added head_mode to girl01; FileSave and FileFolder write and
		// load a film's head data through this field.
		film.m_head = obj("girl01").GetComponent<head_mode>();
		add<FilmSoundPart>("Film").m_play_audio = add<AudioSource>("Film");
		add<FilmShare>("Film").m_enter = obj("Film/ui/edit/videoTape");
		add<SingClickEvent>("Film/ui");
		button("Film/ui/record/stop_record", "Film/ui", "recordMode");
		// back_edit exists under both edit and play; the two are told apart by the function each
		// calls, editMode or playMode.
		buttons("Film/ui/edit", "Film/ui", "editMode", "edit_locker", "play_record", "seting", "videoTape", "back_edit");
		buttons("Film/ui/play", "Film/ui", "playMode", "time", "back_edit", "edit", "editlist");
		hidden("Film/ui/play/time/GameObject");
	}

	private static void buildFile()
	{
		FileManager files = add<FileManager>("File");
		// FileSave has no static instance of its own, so other code reaches it through this field.
		files.m_save = add<FileSave>("File/save");
		files.m_save.m_gui = hidden("File/save/gui");
		files.m_save.m_name = add<UIInput>("File/save/gui/name");
		buttons("File/save/gui", "File/save", "click", "bt_ok", "bt_cancel");
		files.m_folder = add<FileFolder>("File/folder");
		files.m_folder.m_gui = hidden("File/folder/gui");
		// The hidden item is the template that FileFolder.openFileFolder clones for each saved
		// film. That method finds the child by the name "label", and each clone carries the button
		// added two lines below.
		files.m_folder.m_item = hidden("File/folder/gui/list/item");
		add<UILabel>("File/folder/gui/list/item/label");
		button("File/folder/gui/list/item", "File/folder", "click");
		button("File/folder/gui/bt_back", "File/folder", "click");
	}

	private static void buildTarot()
	{
		TarotManager tarot = add<TarotManager>("Tarot");
		tarot.m_gui = obj("Tarot/gui");
		tarot.m_puzzlePanel = hidden("Tarot/puzzle");
		tarot.m_puzzleTitle = add<UILabel>("Tarot/puzzle/title");
		tarot.m_puzzleContent = add<UILabel>("Tarot/puzzle/content");
		buttons("Tarot/puzzle", "Tarot", "click", "bt_solver", "bt_back");
		tarot.m_solverPanel = hidden("Tarot/solver");
		buttons("Tarot/solver", "Tarot", "click", "bt_again", "bt_back");
		tarot.m_root = obj("Tarot/solver/content");
		add<UIScrollView>("Tarot/solver/content");
		add<UILabel>("Tarot/solver/content/items_view/luckyDegree/Label");
		// Five star objects, star0 to star4, make up the tarot's star row.
		for (int i = 0; i < 5; i++)
		{
			tarot.m_luvStars.Add(obj("Tarot/solver/content/items_view/stars/star" + i));
		}
		tarot.m_par = add<ParticleSystem>("Tarot/par");
		tarot.m_tips = obj("Tarot/tips");
		tarot.m_tipsCounts = add<UILabel>("Tarot/tips_counts");
		// The result template has a label both on itself and on a Label child.
		tarot.m_solverRes = hidden("Tarot/item");
		add<UILabel>("Tarot/item");
		add<UILabel>("Tarot/item/Label");
		// The ball opens the puzzle panel through showPuzzlePanel.
		button("Tarot/ball", "Tarot", "showPuzzlePanel");
	}

	private static void buildPose()
	{
		PoseManager pose = add<PoseManager>("Pose");
		// "app/pose" is the resource path given to PoseManager.
		pose.m_xml = "app/pose";
		pose.m_rootBone = obj("girl01/rootBone");
		pose.m_body = obj("girl01/body");
		// Uses the eye objects that buildGirl already created under girl01/body.
		pose.m_eyes.Add(obj("girl01/body/eye_l"));
		pose.m_eyes.Add(obj("girl01/body/eye_r"));
		pose.m_gui = obj("Pose/gui");
		pose.m_turn = hidden("Pose/trunEnable");
		hidden("Pose/trunEnable/mouse_rotation");
		button("Pose/trunEnable", "Pose", "click");
		pose.m_select_panel = hidden("Pose/gui/select_panel");
		pose.m_bt_back = obj("Pose/gui/select_panel/exit_panel");
		// "select_panel/exit_panel" is both m_bt_back and one of the click buttons, so obj reuses
		// the object just made.
		buttons("Pose/gui", "Pose", "click", "pose", "select_panel/exit_panel", "bt_expression", "bt_body");
		buttons("Pose/gui/select_panel/body", "Pose", "select_bone", "Robot_Head", "Robot_RightArm", "Robot_LeftArm", "Robot_Spine");
		buttons("Pose/gui/select_panel", "Pose", "select_bone", "right_hand", "left_hand");
		hidden("Pose/gui/select_panel/right_hand1");
		hidden("Pose/gui/select_panel/left_hand1");
		// These two buttons are children of the hidden right_hand1 and left_hand1 panels.
		buttons("Pose/gui/select_panel", "Pose", "select_bone", "right_hand1/Robot_RightHand", "left_hand1/Robot_LeftHand");
		hidden("Pose/gui/edit_value");
		button("Pose/gui/edit_value/exit_edit", "Pose", "click");
		// Three value rows, v0 to v2, each with a name label and a slider added to m_sliders in
		// that order.
		for (int i = 0; i < 3; i++)
		{
			pose.m_sliders.Add(add<UISlider>("Pose/gui/edit_value/v" + i + "/slider"));
			add<UILabel>("Pose/gui/edit_value/v" + i + "/name");
		}
		pose.m_eyesSilder = hidden("Pose/gui/eyes");
		// Makes the slider paths Pose/gui/eyes/x0/x and Pose/gui/eyes/y0/y; each slider's onChange
		// calls eyeMove on PoseManager.
		foreach (string axis in new string[] { "x", "y" })
		{
			UISlider eye = add<UISlider>("Pose/gui/eyes/" + axis + "0/" + axis);
			add<UILabel>("Pose/gui/eyes/" + axis + "0/name");
			EventDelegate move = new EventDelegate();
			move.target = pose;
			move.methodName = "eyeMove";
			eye.onChange.Add(move);
			pose.m_eyeSliders.Add(eye);
		}
		pose.m_expressionPanel = hidden("Pose/gui/expression");
		obj("Pose/gui/expression/Control");
		pose.m_frame = add<UISprite>("Pose/gui/expression/frame");
		// The expression frame is 900 wide.
		pose.m_frame.width = 900;
		pose.m_root = obj("Pose/gui/expression/root");
		add<UIPanel>("Pose/gui/expression/root");
		// Two expression type buttons, "1" and "2", each send face_select to Pose; type 1 becomes
		// m_defultType after the loop.
		foreach (string type in new string[] { "1", "2" })
		{
			string path = "Pose/gui/expression/types/" + type;
			add<UIButton>(path);
			add<UISprite>(path);
			add<BoxCollider>(path);
			add<UILabel>(path + "/Label");
			button(path, "Pose", "face_select");
		}
		pose.m_defultType = obj("Pose/gui/expression/types/1");
		// The hidden item, with a name label and a scroll bar, is the expression template kept in
		// m_pack_res.
		pose.m_pack_res = hidden("Pose/gui/expression/item");
		add<UILabel>("Pose/gui/expression/item/name");
		add<UIScrollBar>("Pose/gui/expression/item/slider");
	}
}
