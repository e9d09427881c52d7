/*
 * Lets the player pose a character's bones and facial expressions, and save or load the result as
 * a compact string. pose_value holds one bone's base angles, the offset set by sliders and the
 * slider ranges. At Start, PoseManager fills a name-keyed table of pose_value entries, plus groups
 * of Pose_Expression entries, from an XML asset. startEdit pauses the character's animation,
 * look-at and face components and reapplies stored offsets; Update then turns slider values into
 * angle offsets for the bone picked in select_bone, and EndEdit restores base angles and stashes
 * expression weights. getPoseData and importPoseData convert offsets and weights to and from a
 * checksummed JSON string.
 */
using UnityEngine;
using System.Xml.Linq;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
/// <summary>
/// Per-bone pose state: local angles are set to m_base + m_add, and each m_range entry holds a
/// slider's two end values in x and y and the slider's last position in z.
/// </summary>
public class pose_value
{
	float m_pre = 100000;
	
	public List<Vector3> m_range = new List<Vector3>();
	
	/// <summary>
	/// One character per slider: the character at index i becomes the name of slider i, so it needs
	/// at least as many characters as m_range has entries; only "x", "y", "z" and "w" change the
	/// pose.
	/// </summary>
	public string m_range_name;
	
	public Vector3 m_add = Vector3.zero;
	
	public Vector3 m_base = Vector3.zero;
	
	public Transform m_obj;
	
	public string m_name;
	
	/// <summary>
	/// Position used only for the "body" entry; a slider named "w" writes its y.
	/// </summary>
	public Vector3 m_pos = Vector3.zero;
	public void reset()
	{
		m_pre = -10000;
	}
	
	
	public void refresh()
	{
		m_pre = -10000;
	}
	
	
}
public class PoseManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first instance to wake; later instances leave it alone.
	/// </summary>
	public static PoseManager _instance = null;
	
	/// <summary>
	/// Keyed by bone name from the XML, plus bones added on first selection in select_bone.
	/// </summary>
	public Dictionary<string, pose_value> m_pose_values = new Dictionary<string, pose_value>();
	
	public GameObject m_body;
	
	public GameObject m_rootBone;
	
	/// <summary>
	/// Looked up as unit "girl01" by startEdit or initExpression; EndEdit, init and getPoseData use
	/// it without a null check, so one of those must have run first.
	/// </summary>
	private GameObject m_girl;
	
	/// <summary>
	/// Bone currently driven by the sliders; Update does nothing while it is null.
	/// </summary>
	public pose_value m_select = null;
	
	public GameObject m_select_panel;
	
	public Vector3 m_show;
	
	public string m_xml;
	
	public List<UISlider> m_sliders = new List<UISlider>();
	
	public List<UISlider> m_eyeSliders = new List<UISlider>();
	
	public List<GameObject> m_eyes = new List<GameObject>();
	
	bool m_bisEditHand = false;
	
	public GameObject m_gui;
	
	public GameObject m_turn;
	
	public GameObject m_eyesSilder;

	public GameObject m_bt_back;

	/// <summary>
	/// Set by startEdit and cleared by EndEdit; Update only moves bones while it is true.
	/// </summary>
	bool m_bIsEdit = false;
	
	public GameObject m_expressionPanel;

	//begin 表情
	public GameObject m_pack_res;
	
	public GameObject m_root;
	
	public UISprite m_frame;
	
	public string m_callName;
	
	string m_sEditTargetName = string.Empty;
	
	public GameObject m_defultType = null;
	
	public GameObject m_selectedType = null;
	
	List<Vector3> m_pos = new List<Vector3>();
	
	int m_type = 1;
	
	Color m_gray = new Color(168.0f/255.0f, 169.0f/255.0f, 171.0f/255.0f, 255.0f/255.0f);
	
	/// <summary>
	/// Horizontal spacing between expression items, also used to count how many fit in m_frame.
	/// </summary>
	private float m_offsetX = 90;
	
	/// <summary>
	/// Expression entries grouped by the XML "type" attribute; each group is shown as one tab.
	/// </summary>
	public Dictionary<int, List<Pose_Expression>> m_dicRoot = new Dictionary<int, List<Pose_Expression>>();
	
	/// <summary>
	/// Expression weights keyed by expression index, saved by EndEdit and importPoseData so that
	/// startEdit can put them back after EndEdit zeroes them on the character.
	/// </summary>
	public Dictionary<int, float> m_expressionBox = new Dictionary<int, float>();
	
	//end

	void Awake()
	{
		if (_instance == null)
			_instance = this;
	}

	/// <summary>
	/// Destroys the manager's GameObject and clears the singleton, but only for the registered
	/// instance.
	/// </summary>
	void OnDestroy()
	{
		if (_instance == this)
		{
			GameObject.Destroy(this.gameObject);
			_instance = null;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		load_xml();
	}
	//开始编辑
	public void startEdit()
	{
		if (m_girl == null)
		{
			m_girl = director._instance.get_unit("girl01");
		}
		// Components that would overwrite manual bone angles are switched off before stored
		// offsets are reapplied.
		m_girl.GetComponent<Animation>().enabled = false;
		
		m_girl.GetComponent<RootMotion.FinalIK.LookAtIK>().enabled = false;
		m_girl.GetComponent<face>().enabled = false;
		
		GirlAnchor._instance.m_NeuronRobot.gameObject.SetActive(true);
		
		// Reapplies each offset; "eye" goes to every object in m_eyes and "body" to m_body with
		// its stored position, so neither needs a bone Transform.
		foreach (KeyValuePair<string,pose_value> _kv in m_pose_values)
		{
			if (_kv.Value.m_name == "eye")
			{
				for (int i = 0; i < m_eyes.Count; ++i)
				{
					m_eyes[i].transform.localEulerAngles = _kv.Value.m_base + _kv.Value.m_add;
				}
				continue;
			}
			if (_kv.Value.m_name == "body")
			{
				m_body.transform.localEulerAngles = _kv.Value.m_base + _kv.Value.m_add;
				m_body.transform.localPosition = _kv.Value.m_pos;
				continue;
			}
			if (_kv.Value.m_obj != null)
			{	
				_kv.Value.m_obj.transform.localEulerAngles = _kv.Value.m_base + _kv.Value.m_add;
			}
		}
		// Restores weights stashed by EndEdit or importPoseData; indices never stashed are left as
		// they are.
		foreach (KeyValuePair<int, List<Pose_Expression>> _kv in m_dicRoot)
		{
			for (int i = 0; i < _kv.Value.Count; ++i)
			{
				if (m_expressionBox.ContainsKey(_kv.Value[i].m_index))
				{
					m_girl.GetComponent<editExpression>().setPoseExpression(_kv.Value[i].m_index, m_expressionBox[_kv.Value[i].m_index]);
				}				
			}
		}
		// From here Update applies slider values every frame.
		m_bIsEdit = true;
	}
	//结束编辑
	public void EndEdit()
	{
		m_girl.GetComponent<Animation>().enabled = true;
		m_girl.GetComponent<RootMotion.FinalIK.LookAtIK>().enabled = true;
		m_girl.GetComponent<face>().enabled = true;
		
		GirlAnchor._instance.m_NeuronRobot.gameObject.SetActive(false);
		// Bones go back to base angles but m_add is kept, so the next startEdit brings the pose
		// back.
		foreach (KeyValuePair<string,pose_value> _kv in m_pose_values)
		{
			if (_kv.Value.m_obj != null)
			{
				_kv.Value.m_obj.transform.localEulerAngles = _kv.Value.m_base;
			}
		}
		m_body.transform.localEulerAngles = Vector3.zero;
		m_body.transform.localPosition = Vector3.zero;
		// Each weight is read before being zeroed, so m_expressionBox keeps the edited face for
		// the next startEdit.
		foreach (KeyValuePair<int, List<Pose_Expression>> _kv in m_dicRoot)
		{
			for (int i = 0; i < _kv.Value.Count; ++i)
			{
				m_expressionBox[_kv.Value[i].m_index] = m_girl.GetComponent<editExpression>().getPoseExpression(_kv.Value[i].m_index);
				m_girl.GetComponent<editExpression>().setPoseExpression(_kv.Value[i].m_index, 0);
			}
		}
		m_bIsEdit = false;
	}
	//姿势按钮点击
	public void openEditPanel()
	{
		m_select_panel.SetActive(true);
		m_turn.SetActive(true);
	}

	public void closeEditPanel()
	{
		m_select_panel.SetActive(false);
		m_turn.SetActive(false);
		closeExpressionPanel();
	}
	
	private void load_xml( )
	{
		// Expects a root "bones" element with "face" (type, index, name), "bone" (name, type,
		// optional v0 to v3 as "a,b") and "base" (name, angle as "x,y,z") children; a missing
		// asset only logs and leaves the tables empty.
		TextAsset _ta = game_data._instance.get_object_res(m_xml) as TextAsset;
		if (_ta == null)
		{
			Debug.Log("pose骨骼数据");
			return;
		}
		StringReader _reader = new StringReader( _ta.text );
		
		XDocument _xml_document = XDocument.Load(_reader);
		
		XElement _bones = _xml_document.Element("bones");
		
		IEnumerable<XElement> _face_list = _bones.Elements("face");
		foreach (XElement _e in _face_list)
		{
			int _type = int.Parse(_e.Attribute("type").Value);
			int _index = int.Parse(_e.Attribute("index").Value);
			string _name = _e.Attribute("name").Value;
			if(!m_dicRoot.ContainsKey(_type))
			{
				m_dicRoot[_type] = new List<Pose_Expression>();
			}
			Pose_Expression _pe = new Pose_Expression();
			_pe.m_name = _name;
			_pe.m_type = _type;
			_pe.m_index = _index;
			m_dicRoot[_type].Add(_pe);
		}

		IEnumerable<XElement> _bone_list = _bones.Elements("bone");
		foreach (XElement _e in _bone_list)
		{
			pose_value _pv = new pose_value();
			
			_pv.m_range_name = _e.Attribute("type").Value;
			
			// Each present v attribute adds one range with its end values in x and y and slider
			// position 0; absent ones are skipped, so v0 and v2 alone give two ranges.
			for (int i = 0; i < 4; ++i)
			{
				if (_e.Attribute("v" + i) != null)
				{
					string[] _vs = _e.Attribute("v" + i).Value.Split(',');
					_pv.m_range.Add(new Vector3(float.Parse(_vs[0], CultureInfo.InvariantCulture), float.Parse(_vs[1], CultureInfo.InvariantCulture), 0));
				}
			}
			
			// Null when no active Transform under m_rootBone has that name; select_bone binds such
			// entries later.
			_pv.m_obj = get_bone(_e.Attribute("name").Value);
			
			_pv.reset();
			
			_pv.m_name = _e.Attribute("name").Value;
			
			m_pose_values[_e.Attribute("name").Value] = _pv;
		}
		
		// Base angles are read after all bones exist; a base for an unknown name is only logged.
		IEnumerable<XElement> _base_list = _bones.Elements("base");
		foreach (XElement _e in _base_list)
		{
			string[] _vs = _e.Attribute("angle").Value.Split(',');
			if (m_pose_values.ContainsKey(_e.Attribute("name").Value))
			{
				m_pose_values[_e.Attribute("name").Value].m_base = new Vector3(float.Parse(_vs[0], CultureInfo.InvariantCulture), float.Parse(_vs[1], CultureInfo.InvariantCulture), float.Parse(_vs[2], CultureInfo.InvariantCulture));
			}
			else
			{
				Debug.Log("Pose Dic No Have:" + _e.Attribute("name").Value);
			}
		}
		
	}
	//复位
	public void init()
	{
		// Bones go back to base angles with zero offsets and every listed expression is set to 0
		// on the character; m_expressionBox is not changed.
		foreach (KeyValuePair<string,pose_value> _kv in m_pose_values)
		{
			if (_kv.Value.m_name == "eye")
			{
				for (int i = 0; i < m_eyes.Count; ++i)
				{
					m_eyes[i].transform.localEulerAngles = _kv.Value.m_base;
				}
			}
			else if (_kv.Value.m_name == "body")
			{
				m_body.transform.localEulerAngles = _kv.Value.m_base;
				m_body.transform.localPosition = Vector3.zero;
			}
			else if (_kv.Value.m_obj != null)
			{
				_kv.Value.m_obj.transform.localEulerAngles = _kv.Value.m_base;			
			}
			else
			{
				Debug.Log("Null part Name Is " + _kv.Value.m_name);
			}
			
			_kv.Value.m_add = Vector3.zero;
			
			_kv.Value.reset();
		}
		foreach (KeyValuePair<int, List<Pose_Expression>> _kv in m_dicRoot)
		{
			for (int i = 0; i < _kv.Value.Count; ++i)
			{
				m_girl.GetComponent<editExpression>().setPoseExpression(_kv.Value[i].m_index, 0);				
			}
		}
	}
	//获取输出数据
	public string getPoseData()
	{
		// Only bones with a Transform and a non-zero offset are written, as an "x,y,z" string
		// under the bone name; expressions are written as numbers under their name when non-zero.
		LitJson.JsonData _json = new LitJson.JsonData();
		
		foreach (KeyValuePair<string,pose_value> _kv in m_pose_values)
		{
			if (_kv.Value.m_obj != null)
			{
				if (_kv.Value.m_add != Vector3.zero)
				{
					_json[_kv.Key] = string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", _kv.Value.m_add.x, _kv.Value.m_add.y, _kv.Value.m_add.z);
				}
			}
		}		
		foreach (KeyValuePair<int, List<Pose_Expression>> _kv in m_dicRoot)
		{
			for (int i = 0; i < _kv.Value.Count; ++i)
			{
				float s = m_girl.GetComponent<editExpression>().getPoseExpression(_kv.Value[i].m_index);
				if (s != 0)
				{
					_json[_kv.Value[i].m_name] = s;
				}				
			}
		}
		// The JSON is followed by "#" and its MD5 so importPoseData can verify it, then the whole
		// text is passed through sys.Gzip_data.
		string _s = _json.ToJson();
		string _md5 = lr_tool.MD5Encrypt(_s);
		
		string _result = sys.Gzip_data(_s + "#" + _md5);
		return _result;
	}
	//导入姿势
	public bool importPoseData(string data)
	{
		// Input under 20 characters is rejected before decoding; every rejection shows the same
		// prompt and returns false without touching the pose.
		if (data.Length < 20)
		{
			sys._instance.prompt_dialog_box(game_data._instance.get_t_language("button_confirm1012"));
			return false;
		}
		// Reverses getPoseData: decode, split at '#', and accept only when the MD5 of the first
		// part equals the second.
		data = sys.Dec_date(data);
		string[] _ss = data.Split('#');
		if (_ss.Length < 2)
		{
			sys._instance.prompt_dialog_box(game_data._instance.get_t_language("button_confirm1012"));
			return false;
		}	
		if (lr_tool.MD5Encrypt(_ss[0]) != _ss[1])
		{
			sys._instance.prompt_dialog_box(game_data._instance.get_t_language("button_confirm1012"));
			return false;
		}
		LitJson.JsonData _json = LitJson.JsonMapper.ToObject(_ss[0]);
		// Every known bone is set: listed bones get base plus the imported offset, and unlisted
		// ones go back to base with a zero offset, so the result does not depend on the previous
		// pose.
		foreach (KeyValuePair<string,pose_value> _kv in m_pose_values)
		{
			if (((IDictionary)_json).Contains(_kv.Key))
			{
				string[] _vs = _json[_kv.Key].ToString().Split(',');
				_kv.Value.m_add = new Vector3(float.Parse(_vs[0], CultureInfo.InvariantCulture), 
				                              float.Parse(_vs[1], CultureInfo.InvariantCulture), 
				                              float.Parse(_vs[2], CultureInfo.InvariantCulture));
				
				if (_kv.Value.m_name == "eye")
				{
					for (int i = 0; i < m_eyes.Count; ++i)
					{
						m_eyes[i].transform.localEulerAngles = _kv.Value.m_base + _kv.Value.m_add;
					}
				}
				else if (_kv.Value.m_name == "body")
				{
					m_body.transform.localEulerAngles = _kv.Value.m_base + _kv.Value.m_add;
					m_body.transform.localPosition = _kv.Value.m_pos;
				}
				else if (_kv.Value.m_obj != null)
				{	
					_kv.Value.m_obj.transform.localEulerAngles = _kv.Value.m_base + _kv.Value.m_add;
				}
				_kv.Value.refresh();
			}
			else
			{
				if(_kv.Value.m_obj != null)
				{
					if (_kv.Value.m_name == "eye")
					{
						for (int i = 0; i < m_eyes.Count; ++i)
						{
							m_eyes[i].transform.localEulerAngles = _kv.Value.m_base;
						}
					}
					else if (_kv.Value.m_name == "body")
					{
						m_body.transform.localEulerAngles = _kv.Value.m_base;
						m_body.transform.localPosition = _kv.Value.m_pos;
					}
					else if (_kv.Value.m_obj != null)
					{	
						_kv.Value.m_obj.transform.localEulerAngles = _kv.Value.m_base;
					}
				}
				_kv.Value.m_add = Vector3.zero;
				_kv.Value.reset();
			}
		}
		// Clearing the selection keeps Update from replacing the selected bone's imported offset
		// with slider values.
		m_select = null;

		// Expressions missing from the data are set to 0, and m_expressionBox is updated to match
		// so that a later startEdit keeps the imported face.
		foreach (KeyValuePair<int, List<Pose_Expression>> _kv in m_dicRoot)
		{
			for (int i = 0; i < _kv.Value.Count; ++i)
			{
				if (((IDictionary)_json).Contains(_kv.Value[i].m_name))
				{
					float _value = float.Parse(_json[_kv.Value[i].m_name].ToString());
					m_girl.GetComponent<editExpression>().setPoseExpression(_kv.Value[i].m_index, _value);
					m_expressionBox[_kv.Value[i].m_index] = _value;
				}
				else
				{
					m_girl.GetComponent<editExpression>().setPoseExpression(_kv.Value[i].m_index, 0);
					m_expressionBox[_kv.Value[i].m_index] = 0.0f;
				}
			}
		}
		return true;
	}
	
	public Transform get_bone(string bone_name)
	{
		// Walks every active Transform under m_rootBone, itself included, and returns the first
		// with a matching name, or null.
		Transform[] _bones = m_rootBone.transform.GetComponentsInChildren<Transform>();
		foreach (Transform _b in _bones)
		{
			if (_b.name == bone_name)
			{
				return _b;
			}
		}
		return null;
	}

	private void click(GameObject obj)
	{
		// Dispatches on the clicked object's name; "trunEnable" toggles the pose GUI and shows its
		// "mouse_rotation" child only while the GUI is hidden.
		if (obj.transform.name == "trunEnable")
		{
			m_gui.SetActive(!m_gui.activeSelf);
			GameObject _go = obj.transform.Find("mouse_rotation").gameObject;
			if (!m_gui.activeSelf)
			{
				_go.SetActive(true);
			}
			else
			{
				_go.SetActive(false);
			}
			return;
		}
		if (obj.transform.name == "pose")
		{
			m_gui.transform.Find("edit_value").gameObject.SetActive(false);
			m_gui.transform.Find("select_panel").gameObject.SetActive(true);
			return;
		}
		if (obj.transform.name == "exit_panel")
		{
			closeEditPanel();
			PosePage._instance.showPoseMode();
			m_select = null;
			return;
		}
		if (obj.transform.name == "exit_edit")
		{
			endHandEdit();
			return;
		}
		// These two tab buttons swap between the bone panel and the expression panel.
		if(obj.name == "bt_expression"){
			m_select_panel.SetActive(false);
			openExpressionPanel(0);
		}
		if(obj.name == "bt_body"){
			m_select_panel.SetActive(true);
			closeExpressionPanel();
		}
	}
	
	private void endHandEdit()
	{
		// Leaving a hand bone reopens that hand's sub-panel, chosen by whether the edited name
		// contains "Right"; leaving any other bone also hides the eye slider.
		if (m_bisEditHand)
		{
			if (m_sEditTargetName.Contains("Right"))
			{
				m_select_panel.transform.Find("right_hand1").gameObject.SetActive(true);
			}
			else
			{
				m_select_panel.transform.Find("left_hand1").gameObject.SetActive(true);
			}
			m_gui.transform.Find("edit_value").gameObject.SetActive(false);
		}
		else
		{
			m_gui.transform.Find("edit_value").gameObject.SetActive(false);
			m_eyesSilder.SetActive(false);
		}
		m_gui.transform.Find("select_panel").gameObject.SetActive(true);
		m_bisEditHand = false;	
		m_sEditTargetName = string.Empty;
		// With m_select cleared, Update stops driving the bone.
		m_select = null;
	}
	
	//手势按钮点击
	private void select_bone(GameObject obj)
	{
 		// The hand buttons switch the panel to one hand's sub-panel and hide the back button; the
 		// names ending in "1" switch back to the body view.
 		if (obj.transform.name == "right_hand")
		{
			m_select_panel.transform.Find("body").gameObject.SetActive(false);
			m_select_panel.transform.Find("left_hand1").gameObject.SetActive(false);
			m_select_panel.transform.Find("right_hand1").gameObject.SetActive(true);
			m_bt_back.SetActive(false);
			m_bisEditHand = true;
			return;
		}
		if (obj.transform.name == "left_hand")
		{
			m_select_panel.transform.Find("body").gameObject.SetActive(false);
			m_select_panel.transform.Find("right_hand1").gameObject.SetActive(false);
			m_select_panel.transform.Find("left_hand1").gameObject.SetActive(true);
			m_bt_back.SetActive(false);
			m_bisEditHand = true;
			return;
		}
		if (obj.transform.name == "right_hand1" || obj.transform.name == "left_hand1")
		{
			m_select_panel.transform.Find("body").gameObject.SetActive(true);
			m_select_panel.transform.Find("right_hand1").gameObject.SetActive(false);
			m_select_panel.transform.Find("left_hand1").gameObject.SetActive(false);
			m_bisEditHand = false;
			m_bt_back.SetActive(true);
			return;
		}
		// Any other button is taken as named after a bone; the panel switches to the slider view
		// before the lookup.
		m_select_panel.SetActive(false);
		m_gui.transform.Find("edit_value").gameObject.SetActive(true);
		
		m_sEditTargetName = obj.name;
		Transform _t = get_bone(obj.transform.name);
		
		if (_t == null)
		{
			Debug.Log(obj.transform.name);
			return;
		}
		if (m_pose_values.ContainsKey(_t.name))
		{
			m_select = m_pose_values[_t.name];
			// An XML bone whose Transform was not found at load is bound now, with its current
			// angles as base.
			if (m_select.m_obj == null)
			{
				m_select.m_obj = _t;
				m_select.m_base = _t.transform.localEulerAngles;
				m_select.m_add = Vector3.zero;
				m_select.reset();
			}
		}
		else
		{
			// A bone not in the XML gets sliders x, y and z spanning 180 to -180, starting at 0.5,
			// which maps to an offset of 0.
			m_select = new pose_value();
			m_select.m_obj = _t;
			m_select.m_base = _t.transform.localEulerAngles;
			m_select.m_add = Vector3.zero;
			m_select.m_range_name = "xyz";
			m_select.m_range.Add(new Vector3(180, -180, 0.5f));
			m_select.m_range.Add(new Vector3(180, -180, 0.5f));
			m_select.m_range.Add(new Vector3(180, -180, 0.5f));
			m_pose_values[_t.name] = m_select;
		}
		
		// All sliders are hidden, then one is shown per range, named from m_range_name and set to
		// its saved position; m_sliders needs at least as many entries as the bone has ranges.
		for (int i = 0; i < m_sliders.Count; ++i)
		{
			m_sliders[i].transform.parent.gameObject.SetActive(false);
		}
		
		// On bones whose name contains "Left", sliders other than "x" fill from the top.
		bool _bisLeft = false;
		if (_t.name.Contains("Left"))
		{
			_bisLeft = true;
		}
		for (int i = 0; i < m_select.m_range.Count; ++i)
		{
			m_sliders[i].transform.parent.gameObject.SetActive(true);
			m_sliders[i].name = string.Empty + m_select.m_range_name[i];
			m_sliders[i].value = m_select.m_range[i].z;
			if (_bisLeft && m_sliders[i].name != "x")
			{
				m_sliders[i].fillDirection = UIProgressBar.FillDirection.TopToBottom;
			}
			else
			{
				m_sliders[i].fillDirection = UIProgressBar.FillDirection.BottomToTop;
			}
		}
		
		// The eye slider group is shown only with the head bone.
		if (obj.name == "Robot_Head")
		{
			m_eyesSilder.SetActive(true);
		}
	}
	
	/// <summary>
	/// Same mapping as Update, but reads m_eyeSliders and writes the "eye" entry, which must exist,
	/// then rotates every object in m_eyes.
	/// </summary>
	public void eyeMove()
	{
		pose_value _eyeValue = m_pose_values["eye"];

		for (int i = 0; i < _eyeValue.m_range.Count; ++i)
		{
			float _range = Mathf.Abs(_eyeValue.m_range[i].y - _eyeValue.m_range[i].x);
			float _value = m_eyeSliders[i].value * _range + _eyeValue.m_range[i].y;
			
			Vector3 _vv = _eyeValue.m_range[i];
			_vv.z = m_eyeSliders[i].value;
			_eyeValue.m_range[i] = _vv;

			if (m_eyeSliders[i].name == "x")
			{
				_eyeValue.m_add.x = _value;
			}
			else if (m_eyeSliders[i].name == "y")
			{
				_eyeValue.m_add.y = _value;
			}
			else if (m_eyeSliders[i].name == "z")
			{
				_eyeValue.m_add.z = _value;
			}
			else if (m_eyeSliders[i].name == "w")
			{
				_eyeValue.m_pos.y = _value;
			}

			string _str = "v" + i.ToString() + ":" + _value.ToString("f2");
			m_eyeSliders[i].transform.parent.Find("name").gameObject.GetComponent<UILabel>().text = _str;
		}
		for (int i = 0; i < m_eyes.Count; ++i)
		{
			m_eyes[i].transform.localEulerAngles = _eyeValue.m_base + _eyeValue.m_add;
		}
	}
	// Update is called once per frame
	void Update ()
	{
		// Runs only during an edit with a bone selected.
		if (m_select != null && m_bIsEdit)
		{
			for (int i = 0; i < m_select.m_range.Count; ++i)
			{
				// Maps slider position s in 0..1 as value = s * |y - x| + y; with ends 180 and
				// -180, s = 0 gives -180, 0.5 gives 0, and 1 gives 180.
				float _range = Mathf.Abs(m_select.m_range[i].y - m_select.m_range[i].x);
				
				float _value = m_sliders[i].value * _range + m_select.m_range[i].y;
				
				// The slider position is saved in z so reselecting the bone restores the slider.
				Vector3 _vv = m_select.m_range[i];
				_vv.z = m_sliders[i].value;
				m_select.m_range[i] = _vv;
				
				// The slider's name picks the target: "x", "y" and "z" set the angle offset and
				// "w" sets m_pos.y; any other name only updates the label.
				if (m_sliders[i].name == "x")
				{
					m_select.m_add.x = _value;
				}
				else if (m_sliders[i].name == "y")
				{
					m_select.m_add.y = _value;
				}
				else if (m_sliders[i].name == "z")
				{
					m_select.m_add.z = _value;
				}
				else if (m_sliders[i].name == "w")
				{
					m_select.m_pos.y = _value;
				}
				
				string _str = "v" + i.ToString() + ":" + _value.ToString("f2");
				m_sliders[i].transform.parent.Find("name").gameObject.GetComponent<UILabel>().text = _str;
			}
			if (m_select.m_name == "eye")
			{
				for (int i = 0; i < m_eyes.Count; ++i)
				{
					m_eyes[i].transform.localEulerAngles = m_select.m_base + m_select.m_add;
				}
			}
			else if (m_select.m_name == "body")
			{
				m_body.transform.localEulerAngles = m_select.m_base + m_select.m_add;
				m_body.transform.localPosition = m_select.m_pos;
			}
			else
			{
				// Needs m_obj set, which select_bone ensures for the bones it selects; m_show
				// mirrors the last offset applied.
				m_select.m_obj.localEulerAngles = m_select.m_base + m_select.m_add;      
				m_show = m_select.m_add;
			}                         
		}
	}    
	private void initExpression()
	{
		if ( m_girl == null)
		{
			m_girl = director._instance.get_unit("girl01");
		}
		// Resets the scroll view's clip rectangle, clip offset and position before items are
		// rebuilt.
		m_root.GetComponent<UIPanel>().SetRect(0,292,UIManager._instance.Device_Width,292);
		m_root.GetComponent<UIPanel>().clipOffset = new Vector2(0,-292);
		m_root.transform.localPosition = new Vector3(0,160,0);
	}
	
	private void show_type(int type)
	{
		// Stops any running spring motion so it does not move the panel during the rebuild.
		if(m_root.GetComponent<SpringPanel>() != null)
		{
			m_root.GetComponent<SpringPanel>().enabled = false;
		}
		sys._instance.remove_child(m_root);
		
		initExpression();
		
		// The scroll control is hidden when every item fits; a width of 900 gives 10 slots, so 8
		// items hide it while 10 or 12 show it.
		if(m_frame.width/m_offsetX > m_dicRoot[type].Count)
		{
			m_expressionPanel.transform.Find("Control").gameObject.SetActive(false);
		}
		else
		{
			m_expressionPanel.transform.Find("Control").gameObject.SetActive(true);
		}				
		
		// One item per expression, named by its position and placed at 90-unit steps from the left
		// screen edge.
		for (int i = 0; i < m_dicRoot[type].Count; ++i)
		{			
			GameObject _go = GameObject.Instantiate(m_pack_res);	
			_go.transform.name = i.ToString();
			_go.transform.parent = m_root.transform;
			_go.transform.localPosition = new Vector3(UIManager._instance.Device_Width*-0.5f + m_offsetX * i, 150, 0);
			_go.transform.localScale = Vector3.one;
			_go.transform.localEulerAngles = Vector3.zero;
			_go.SetActive(true);
			
			_go.transform.Find("name").GetComponent<UILabel>().text = game_data._instance.get_t_language(m_dicRoot[type][i].m_name);
			UIScrollBar _so = _go.transform.Find("slider").GetComponent<UIScrollBar>();
			// The bar shows the weight divided by 100; moving it calls setPoseExpressionFromSlider
			// with the expression index and the bar value.
			_so.value = m_girl.GetComponent<editExpression>().getPoseExpression(m_dicRoot[type][i].m_index) / 100f;
			EventDelegate _de = new EventDelegate(); 
			_de.target = m_girl.GetComponent<editExpression>();
			_de.methodName = "setPoseExpressionFromSlider";
			_de.parameters[0] = new EventDelegate.Parameter(m_dicRoot[type][i].m_index);
			_de.parameters[1] = new EventDelegate.Parameter(_so, "value");
			_so.onChange.Add(_de);				
		}
	}
	
	/// <summary>
	/// Puts a tab back into its clickable, unselected look.
	/// </summary>
	private void normal(GameObject obj)
	{
		obj.GetComponent<UIButton>().enabled = true;           
		obj.GetComponent<UISprite>().enabled = true;
		obj.GetComponent<UIButton>().normalSprite = "nlfy_001";
		obj.GetComponent<UISprite>().spriteName = "nlfy_001";
		obj.GetComponent<BoxCollider>().enabled = true;
		obj.transform.Find("Label").GetComponent<UILabel>().applyGradient = true;
		obj.transform.Find("Label").GetComponent<UILabel>().gradientTop = Color.white;
		obj.transform.Find("Label").GetComponent<UILabel>().gradientBottom = m_gray;		
	}
	
	private void face_select( GameObject obj )
	{
		// The chosen tab is made unclickable by disabling its button and collider, and the
		// previous tab is restored.
		if (m_selectedType)
		{
			normal(m_selectedType);
		}
		obj.GetComponent<UIButton>().enabled = false;
		obj.GetComponent<UISprite>().spriteName = "nlfy_002";
		obj.GetComponent<BoxCollider>().enabled = false;
		obj.transform.Find("Label").GetComponent<UILabel>().applyGradient = false;
		m_selectedType = obj;
		
		// Tabs must be named with their type number, or int.Parse throws; the scroll view is moved
		// back to y 0 before the group is shown.
		m_type = int.Parse(obj.name);
		m_root.transform.localPosition = new Vector3(m_root.transform.localPosition.x, 0);
		show_type(m_type);
	}
	
	/// <summary>
	/// Always opens on the m_defultType tab, which must be set.
	/// </summary>
	public void openExpressionPanel(int startType)
	{
		m_expressionPanel.SetActive(true);
		face_select(m_defultType);
	}

	public void closeExpressionPanel()
	{
		m_expressionPanel.SetActive(false);
		sys._instance.remove_child(m_root);
	}
}


/// <summary>
/// One facial expression from the XML: m_index selects the weight on editExpression, m_type is its
/// tab group, and m_name is both its key in saved poses and the language key for its label.
/// </summary>
public class Pose_Expression
{
	public int m_index;

	public int m_type;

	public string m_name;
}
