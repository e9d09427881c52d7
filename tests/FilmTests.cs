/*
 * Tests of the film feature, each driving a fresh Game with text commands and checking shown
 * panels, label text and the state of FilmSoundPart and FilmManager. The helper record feeds a
 * generated tone as microphone input, starts recording, optionally holds a touch, waits and stops,
 * which leaves the save question open. recordAndOpen goes on from there by saving under a name and
 * reopening that film from the folder list, so later steps work on a loaded film. Each test
 * disposes its Game in a using block, which clears the scene and deletes its data folder.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FilmTests
{
	/// <summary>
	/// Messages are compared with game_data's language table, so the asserts hold whatever text the
	/// table has for the key.
	/// </summary>
	private static string language(string key)
	{
		return game_data._instance.get_t_language(key);
	}

	/// <summary>
	/// Records the input for the given time from the sing page and stops, leaving the save question.
	/// </summary>
	private static void record(Game g, float peak, float seconds, bool touch = false)
	{
		// The tone is always 5 seconds long at the given peak. touch holds a press at 650 470 for
		// the whole wait; otherwise the pointer is released before and after it.
		g.Run("mic " + g.Wav(peak, 5), "click SingPage/gui/bt_rec", touch ? "touch 650 470" : "untouch", "wait " + seconds, "untouch", "click Film/ui/record/stop_record");
	}

	/// <summary>
	/// Records, saves under the name and opens the film from the folder.
	/// </summary>
	private static void recordAndOpen(Game g, float seconds, string name = "song")
	{
		record(g, 0.5f, seconds);
		// bt_left answers yes to the save question; the typed name becomes both the folder list
		// entry and the file name under sing, as the first test checks with song.snd and
		// song.head.
		g.Run("click select_dialog_box/gui/bt_left", "type File/save/gui/name " + name, "click File/save/gui/bt_ok",
			"click SingPage/gui/bt_folder", "click File/folder/gui/list/" + name);
	}

	private static float[] samples(int count)
	{
		float[] data = new float[count];
		// Reads count samples from the start of the recorded source clip, so two calls can be
		// compared sample by sample.
		FilmSoundPart._instance.m_src_clip.GetData(data, 0);
		return data;
	}

	[Fact]
	public void ASavedFilmLoadsFromTheFolder()
	{
		using (Game g = new Game())
		{
			record(g, 0.5f, 2);
			Assert.Equal(language("button_confirm1025"), Game.Text("select_dialog_box/gui/message"));
			g.Run("click select_dialog_box/gui/bt_left", "type File/save/gui/name song", "click File/save/gui/bt_ok");
			Assert.True(File.Exists(Path.Combine(g.m_dir, "sing", "song.snd")));
			Assert.True(File.Exists(Path.Combine(g.m_dir, "sing", "song.head")));
			Assert.True(Game.Shown("SingPage/gui"));
			float time = FilmSoundPart._instance.m_record_time;
			float[] recorded = samples(2000);
			// The recorded time may run a little past the 2 seconds waited, but no more than 0.2
			// s.
			Assert.InRange(time, 2f, 2.2f);

			// A second start on the same folder resets the scene, and the play button stays hidden
			// until a film is opened, so the time and samples checked below must come from the
			// saved files.
			Game again = new Game(dir: g.m_dir);
			Assert.False(Game.Shown("SingPage/gui/bt_play"));
			g.Run("click SingPage/gui/bt_folder");
			Assert.Equal("song", Game.Text("File/folder/gui/list/song/label"));
			g.Run("click File/folder/gui/list/song");
			// Compared to 4 decimal places, since the time passes through the saved head file.
			Assert.Equal(time, FilmSoundPart._instance.m_record_time, 4);
			Assert.Equal(recorded, samples(2000));
			Assert.True(Game.Shown("Film/ui/edit"));
			Assert.True(Game.Shown("SingPage/gui/bt_play"));
			Assert.False(Game.Shown("File/folder/gui"));
		}
	}

	[Fact]
	public void PlayingNormalisesTheSoundAndReplaysTheHead()
	{
		using (Game g = new Game())
		{
			// A quiet recording at peak 0.1 with the touch held; bt_right declines saving and goes
			// straight to play.
			record(g, 0.1f, 1, true);
			g.Run("click select_dialog_box/gui/bt_right", "click SingPage/gui/bt_play");
			Assert.True(Game.Shown("Film/ui/play"));
			float[] played = new float[44100];
			FilmSoundPart._instance.m_dst_clip.GetData(played, 0);
			// All of the first 44100 samples of the destination clip must be zero here.
			Assert.All(played, s => Assert.Equal(0, s));
			g.Run("wait 0.5");
			Assert.Equal(new Vector3(10, 110, 0.5f), Game.Find("girl01/point").transform.localPosition);
			Assert.True(Game.Find("girl01/head_lookat").transform.localPosition.x > 0);
		}
	}

	[Fact]
	public void TheHeadSeeksToThePlayTime()
	{
		using (Game g = new Game())
		{
			// Two touches of half a second each, first at 650 470 and then at 620 440, before the
			// recording stops.
			g.Run("mic " + g.Wav(0.5f, 5), "click SingPage/gui/bt_rec", "touch 650 470", "wait 0.5", "touch 620 440", "wait 0.5", "untouch",
				"click Film/ui/record/stop_record", "click select_dialog_box/gui/bt_right", "click SingPage/gui/bt_play");
			// 0.75 s falls inside the second half second, so seeking there must move the head
			// point to the value set by the second touch.
			FilmManager._instance.m_playTime = 0.75f;
			g.Run("call girl01 changePlayTime");
			Assert.Equal(-20, Game.Find("girl01/point").transform.localPosition.x);
		}
	}

	[Fact]
	public void TheTimeButtonPausesAndResumes()
	{
		using (Game g = new Game())
		{
			recordAndOpen(g, 5);
			g.Run("click Film/ui/edit/play_record", "click Film/ui/play/time");
			AudioSource audio = FilmSoundPart._instance.m_play_audio;
			float at = FilmManager._instance.m_playTime;
			Assert.True(Game.Shown("Film/ui/play/time/GameObject"));
			Assert.False(audio.isPlaying);
			g.Run("wait 1");
			// Exact equality: a paused film must not advance its play time at all during the wait.
			Assert.Equal(at, FilmManager._instance.m_playTime);
			g.Run("click Film/ui/play/time", "wait 1");
			Assert.True(audio.isPlaying);
			// After resuming, a 1-second wait must advance the play time by more than 0.9 s.
			Assert.True(FilmManager._instance.m_playTime > at + 0.9f);
		}
	}

	[Fact]
	public void NewAndSaveNeedAFilm()
	{
		using (Game g = new Game())
		{
			// With no film yet, saving only shows the prompt and opens no dialog.
			g.Run("click SingPage/gui/save_video");
			Assert.Equal(language("prompt_list4"), Game.Text("sys/prompt/label"));
			record(g, 0.5f, 1);
			g.Run("click select_dialog_box/gui/bt_right", "click SingPage/gui/new_video");
			Assert.Equal(language("button_confirm1023"), Game.Text("select_dialog_box/gui/message"));
			// The record panel stays hidden until the new-film question is confirmed with bt_left.
			Assert.False(Game.Shown("Film/ui/record"));
			g.Run("click select_dialog_box/gui/bt_left");
			Assert.True(Game.Shown("Film/ui/record"));
			Assert.True(FilmManager._instance.m_is_record);
		}
	}

	[Fact]
	public void AVideoNeedsFourSecondsThenPlaysAndShares()
	{
		using (Game g = new Game())
		{
			// A 2-second film is below the four seconds a video needs: only the prompt appears,
			// with no question.
			recordAndOpen(g, 2, "short");
			g.Run("click Film/ui/edit/videoTape");
			Assert.Equal(language("button_confirm1018"), Game.Text("sys/prompt/label"));
			Assert.False(Game.Shown("select_dialog_box/gui"));
		}
		using (Game g = new Game())
		{
			recordAndOpen(g, 5);
			g.Run("click Film/ui/edit/videoTape");
			Assert.Equal(language("button_confirm1017"), Game.Text("select_dialog_box/gui/message"));
			g.Run("click select_dialog_box/gui/bt_left");
			Assert.True(Game.Shown("Film/ui/video"));
			Assert.False(Game.Shown("Film/ui/edit"));
			Assert.True(FilmManager._instance.m_bIsInVideo);
			Assert.True(FilmSoundPart._instance.m_play_audio.isPlaying);
			float[] played = new float[44100];
			FilmSoundPart._instance.m_dst_clip.GetData(played, 0);
			// The recording was made at peak 0.5, yet the video's destination clip peaks at 1 to 3
			// decimal places.
			Assert.Equal(1, played.Max(), 3);
			// The share line is printed to the console, which Run captures; it must come after 4
			// seconds and by 6.
			Assert.DoesNotContain("ShareREC share", g.Run("wait 4"));
			Assert.Contains("ShareREC share", g.Run("wait 2"));
			Assert.False(Game.Shown("Film/ui/video"));
			Assert.True(Game.Shown("Film/ui/edit"));
		}
	}

	[Fact]
	public void LeavingEditModeOffersToSave()
	{
		using (Game g = new Game())
		{
			recordAndOpen(g, 1);
			// Leaving edit mode hides it and asks the save question; cancelling the save form
			// returns to the sing page.
			g.Run("click Film/ui/edit/back_edit");
			Assert.False(Game.Shown("Film/ui/edit"));
			Assert.Equal(language("button_confirm1025"), Game.Text("select_dialog_box/gui/message"));
			g.Run("click select_dialog_box/gui/bt_left");
			Assert.True(Game.Shown("File/save/gui"));
			Assert.False(Game.Shown("SingPage/gui"));
			g.Run("click File/save/gui/bt_cancel");
			Assert.True(Game.Shown("SingPage/gui"));
		}
	}

	[Fact]
	public void TheSingPagesOtherButtons()
	{
		using (Game g = new Game())
		{
			// Channel 0 hides the FBAD button; the second Game uses channel 2, where it opens the
			// clothing shop.
			Assert.False(Game.Shown("SingPage/gui/bt_FBAD"));
			Assert.Contains("OpenURL https://example.com/follow", g.Run("click SingPage/gui/bt_Attention"));
			g.Run("click SingPage/gui/bt_setting");
			Assert.True(Game.Shown("Settings/main_panel"));
			Assert.False(Game.Shown("SingPage/gui"));
			// Settings hid the sing page, so it is shown again before recording.
			g.Run("call SingPage showSingMode");
			recordAndOpen(g, 1);
			g.Run("click Film/ui/edit/seting");
			Assert.False(Game.Shown("Film/ui"));
			// Each of these buttons hides Film/ui, so it is reactivated before the next button is
			// clicked.
			Game.Find("Film/ui").SetActive(true);
			g.Run("click Film/ui/edit/edit_locker");
			Assert.True(Game.Shown("Shop/gui"));
			Assert.False(Game.Shown("Film/ui"));
			Game.Find("Film/ui").SetActive(true);
			g.Run("click Film/ui/edit/play_record", "click Film/ui/play/edit");
			Assert.True(Game.Shown("FilmPosePart/gui"));
			Assert.False(Game.Shown("Film/ui/play"));
			g.Run("call SingPage showPlayMode", "click Film/ui/play/editlist");
			Assert.True(Game.Shown("edit_list/gui"));
			Assert.False(Game.Shown("Film/ui/play"));
			g.Run("call SingPage showSingMode", "click SingPage/gui/bt_main");
			Assert.True(Game.Shown("main_gui/gui"));
			Assert.False(Game.Shown("SingPage/gui"));
		}
		using (Game g = new Game(channel: 2))
		{
			g.Run("click SingPage/gui/bt_FBAD");
			Assert.True(Game.Shown("Shop/gui/clothing"));
			Assert.False(Game.Shown("SingPage"));
		}
	}
}
