/*
 * Records and replays a 2D head-aim track. While running, each FixedUpdate checks for a pointer
 * hit on the box collider. A hit moves m_point there and stores it in m_control_data at m_index.
 * Without a hit, the stored sample is replayed. The index then advances. LateUpdate eases a
 * smoothed copy of the point into the look-at target. The act methods start, stop, pause and seek
 * playback.
 */
using UnityEngine;
using UnityEngine.UI;

public class head_mode : MonoBehaviour
{
	#region var
	public GameObject m_root;
	public GameObject m_point;
	public GameObject m_head_lookat;
	public BoxCollider m_box_collider;

	string m_name = "head_mode";

	int m_index = 0;

	bool m_start = false;

	Vector3 m_pos = new Vector3();

	control_data m_control_data = new control_data();
	#endregion

	#region sys
	public void actReset(bool isPlay)
	{
		m_head_lookat.transform.localPosition = Vector3.zero;
		m_point.transform.localPosition = Vector3.zero;

		m_start = isPlay;
		m_index = 0;
	}

	public void actStop()
	{
		m_start = false;
		m_index = 0;
	}

	public void actPause()
	{
		m_start = false;
	}

	public void actContinue()
	{
		m_start = true;
	}

	public void changePlayTime()
	{
		int d = m_control_data.getLength();
		// Maps the play time's share of the recorded time to a frame index over the sample count,
		// clamped to the last sample so playback cannot step past the recording.
		m_index = (int)(FilmManager._instance.m_playTime / FilmSoundPart._instance.m_record_time * d);
		if (m_index >= d)
		{
			m_index = d - 1;
		}
	}

	public void initActData()
	{
		m_control_data.clear();
		actReset(false);
	}

	public void writeData(string path)
	{
		m_control_data.save(path);
		// Saving and loading both rewind to the first sample.
		m_index = 0;
	}

	public void loadData(string path)
	{
		m_control_data.load(path);
		m_index = 0;
	}

	void update_head()
	{
		// Exponential smoothing: each frame closes deltaTime*10 of the gap, so at 60 fps it closes
		// about a sixth.
		m_pos += (m_point.transform.localPosition - m_pos) * Time.deltaTime * 10;

		Vector3 v = m_head_lookat.transform.localPosition;
		// Only x and y follow the point, scaled down by 300, so a point at x 150 gives 0.5. The
		// look-at z is kept.
		v.x = m_pos.x / 300;
		v.y = m_pos.y / 300;
		m_head_lookat.transform.localPosition = v;
	}
	#endregion

	#region unity
	void FixedUpdate()
	{
		if (!m_start)
		{
			return;
		}

		bool f = false;
		if (m_box_collider.gameObject.activeSelf)
		{
			// Checks pointers 0 and 1. The first one whose ray hits the box within distance 2 is
			// used.
			for (int i = 0; i < 2; i++)
			{
				if (sys._instance.get_mouse_button(i))
				{
					Vector3 v = m_root.transform.position;
					Ray r = UICamera.currentCamera.ScreenPointToRay(sys._instance.get_mouse_position(i));
					RaycastHit h;
					if (m_box_collider.Raycast(r, out h, 2))
					{
						v = m_root.transform.InverseTransformPoint(h.point);
						m_point.transform.localPosition = v;
						m_control_data.set_value(m_index, v);
						f = true;
						break;
					}
				}
			}
		}

		if (!f)
		{
			m_point.transform.localPosition = m_control_data.get_value(m_index);
		}

		m_index++;
	}

	void LateUpdate()
	{
		update_head();
	}
	#endregion
}
