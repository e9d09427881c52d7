/*
 * Fills the title, message and button labels, stores the two events and shows the dialog. Clicking
 * picks the event by the pressed object's name.
 */
using UnityEngine;

/// <summary>
/// A question with two buttons; each hides the dialog, then runs its event.
/// </summary>
public class select_dialog_box : MonoBehaviour
{
	public static select_dialog_box _instance = null;

	public GameObject m_gui;

	public UILabel m_title;

	public UILabel m_message;

	public UILabel m_left;

	public UILabel m_right;

	private EventDelegate m_leftEvent;

	private EventDelegate m_rightEvent;

	void Awake()
	{
		if (_instance == null)
			_instance = this;
	}

	void OnDestroy()
	{
		if (_instance == this)
		{
			GameObject.Destroy(this.gameObject);
			_instance = null;
		}
	}

	public void openSelectDialogBox(string title, string message, string left, string right, EventDelegate leftEvent, EventDelegate rightEvent)
	{
		m_title.text = title;
		m_message.text = message;
		m_left.text = left;
		m_right.text = right;
		// A later open replaces both events, so only the last pair given is kept.
		m_leftEvent = leftEvent;
		m_rightEvent = rightEvent;
		m_gui.SetActive(true);
	}

	private void click(GameObject obj)
	{
		// Any object not named bt_left runs the right event; a null event only closes the dialog.
		EventDelegate e = obj.name == "bt_left" ? m_leftEvent : m_rightEvent;
		m_gui.SetActive(false);
		if (e != null)
		{
			e.Execute();
		}
	}
}
