/*
 * Each frame, Update calls the sound part's recording while m_is_record holds, and while playing
 * it advances m_playTime until it reaches the sound part's recorded time. The public calls set the
 * private play flag and keep the play audio and the head's actions in step with it.
 */
using UnityEngine;

/// <summary>
/// Runs a sing film: recording, playing, pausing and the video take, joining the sound part, the
/// girl's head and the mode panels.
/// </summary>
public class FilmManager : MonoBehaviour
{
	public static FilmManager _instance = null;

	public bool m_IsCourse = false;

	public float m_speed = 1;

	public GameObject m_editMode;

	public GameObject m_videoMode;

	public GameObject m_playMode;

	public GameObject m_recordMode;

	public head_mode m_head;

	public bool m_bIsInVideo = false;

	public bool m_is_record = false;

	public float m_playTime = 0;

	private bool m_isPlay = false;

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

	void Update()
	{
		if (m_is_record)
		{
			FilmSoundPart._instance.recording();
		}
		if (m_isPlay)
		{
			// At m_speed 2 and a 1/60 s frame, m_playTime gains about 0.033 s a frame, so a 10 s
			// recording plays out in 5 s.
			m_playTime += Time.deltaTime * m_speed;
			// The play ends at the recorded time; a video take then ends the screen recording.
			if (m_playTime >= FilmSoundPart._instance.m_record_time)
			{
				m_isPlay = false;
				m_head.actStop();
				if (m_bIsInVideo)
				{
					FilmShare._instance.TapeEnd();
				}
			}
		}
	}

	public void startRecord()
	{
		m_recordMode.SetActive(true);
		FilmSoundPart._instance.startRecord();
		m_head.actReset(true);
	}

	public void endRecord()
	{
		FilmSoundPart._instance.stopSoundPlay();
		m_head.actStop();
		m_is_record = false;
		SingPage._instance.showBtPlay();
	}

	public void createNewFilm()
	{
		m_head.initActData();
		startRecord();
	}

	public void startFilmPlay(bool isVideo)
	{
		m_bIsInVideo = isVideo;
		// Starting from zero lets Update compare the play time directly with the recorded length.
		m_playTime = 0;
		m_isPlay = true;
		FilmSoundPart._instance.play_record();
		m_head.actReset(true);
	}

	public void pauseFilmPlay(bool isVideo)
	{
		// Clearing the flag freezes m_playTime in Update, so recoverFilmPlay resumes the count
		// where it stopped.
		m_isPlay = false;
		FilmSoundPart._instance.m_play_audio.Pause();
		m_head.actPause();
	}

	public void recoverFilmPlay()
	{
		m_isPlay = true;
		FilmSoundPart._instance.m_play_audio.UnPause();
		m_head.actContinue();
	}

	public void initFilm()
	{
		m_isPlay = false;
		m_playTime = 0;
		FilmSoundPart._instance.m_play_audio.Stop();
		m_head.actReset(false);
	}
}
