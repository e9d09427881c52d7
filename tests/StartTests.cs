/*
 * Tests of start-up, of the loading spinner and of the sky box. The first test drives Scenes and
 * Host directly on its own folder, so it clears the scene and deletes the folder itself; the
 * others use Game.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstRunWaitsHalfASecondThenLaterRunsLoadAtOnce()
	{
		string dir = Path.Combine(Path.GetTempPath(), "start-" + System.Guid.NewGuid().ToString("N"));
		Scenes.Start(dir, "http://127.0.0.1:9/", 0);
		Host.Frame(Shell.FrameTime);
		// After one frame of a first run nothing is loaded and "ver" is not yet stored; 15 more
		// frames load every root listed.
		Assert.Null(Game.Find("SingPage"));
		Assert.False(PlayerPrefs.HasKey("ver"));
		for (int i = 0; i < 15; i++)
		{
			Host.Frame(Shell.FrameTime);
		}
		Assert.Equal("1", PlayerPrefs.GetString("ver"));
		foreach (string root in new string[] { "SingPage/gui", "Film/ui", "File/folder", "Tarot/ball", "Pose/gui", "Login/text", "girl01/head", "game_data" })
		{
			Assert.NotNull(Game.Find(root));
		}
		Assert.Null(Game.Find("IOSDesStart"));

		// The second start on the same folder finds "ver" set, so the sing page is shown after a
		// single frame.
		Scenes.Start(dir, "http://127.0.0.1:9/", 0);
		Host.Frame(Shell.FrameTime);
		Assert.True(Game.Shown("SingPage/gui"));
		Host.Clear();
		Directory.Delete(dir, true);
	}

	[Fact]
	public void LoadingTurnsWhileShown()
	{
		using (Game g = new Game())
		{
			g.Run("call Loading showGui", "wait 1");
			Assert.True(Game.Shown("Loading/gui"));
			float z = Game.Find("Loading/gui/loading").transform.localEulerAngles.z;
			// After a second shown the spinner has turned below -50 degrees; once hidden its angle
			// must stay exactly where it stopped.
			Assert.True(z < -50);
			g.Run("call Loading hideGui", "wait 1");
			Assert.False(Game.Shown("Loading/gui"));
			Assert.Equal(z, Game.Find("Loading/gui/loading").transform.localEulerAngles.z);
		}
	}

	[Fact]
	public void SkyChangesOnlyToAKnownBox()
	{
		using (Game g = new Game())
		{
			// An unknown box name leaves the default sky00 in place; a known one replaces it with
			// a single active clone.
			g.Run("call Skybox changeBox nosuch");
			Assert.NotNull(Game.Find("Skybox/root/sky00"));
			g.Run("call Skybox changeBox sky01");
			Transform root = Game.Find("Skybox/root").transform;
			Assert.Equal(1, root.childCount);
			Assert.Equal("sky01(Clone)", root.GetChild(0).name);
			Assert.True(root.GetChild(0).gameObject.activeSelf);
		}
	}
}
