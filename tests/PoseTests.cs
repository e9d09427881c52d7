/*
 * Tests of the pose editor on girl01, driven by calls to Pose and by slider commands. turn reads a
 * bone's local Euler angles and expression reads an expression weight from editExpression. The
 * tests check that bone sliders turn a bone only for the length of an edit, that expression
 * sliders set the weight of their entry, and that a pose code from getPoseData restores the same
 * bones and expressions after init. A pose code is the gzip of a bone JSON, "#" and the MD5 of
 * that JSON; codes failing to parse or match are refused with a prompt.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class PoseTests
{
	private const string Head = "girl01/rootBone/Robot_Hips/Robot_Spine/Robot_Head";

	private const string Hand = "girl01/rootBone/Robot_Hips/Robot_Spine/Robot_RightArm/Robot_RightHand";

	private static Vector3 turn(string path)
	{
		return Game.Find(path).transform.localEulerAngles;
	}

	private static float expression(int index)
	{
		return Game.Find("girl01").GetComponent<editExpression>().getPoseExpression(index);
	}

	[Fact]
	public void ASliderTurnsTheChosenBoneUntilTheEditEnds()
	{
		using (Game g = new Game())
		{
			g.Run("call Pose startEdit", "call Pose openEditPanel", "click Pose/gui/select_panel/body/Robot_Head");
			Assert.True(Game.Shown("Pose/gui/edit_value"));
			// Slider 0.5 leaves an axis unchanged and 0.75 adds 15 degrees to the head's 10,
			// giving 25 and the label v0:15.00; ending the edit puts the 10 back.
			g.Run("slide Pose/gui/edit_value/v0/x 0.75", "slide Pose/gui/edit_value/v1/y 0.5", "slide Pose/gui/edit_value/v2/z 0.5");
			Assert.Equal(new Vector3(25, 0, 0), turn(Head));
			Assert.Equal("v0:15.00", Game.Text("Pose/gui/edit_value/v0/name"));
			g.Run("call Pose EndEdit");
			Assert.Equal(new Vector3(10, 0, 0), turn(Head));
		}
	}

	[Fact]
	public void AnExpressionSliderSetsThatExpression()
	{
		using (Game g = new Game())
		{
			g.Run("call Pose startEdit", "click Pose/gui/bt_expression");
			Assert.Equal("惊讶", Game.Text("Pose/gui/expression/root/2/name"));
			g.Run("slide Pose/gui/expression/root/2/slider 0.4");
			// Slider 0.4 gives weight 40, so the slider's 0 to 1 maps to 0 to 100.
			Assert.Equal(40, expression(2), 3);
			g.Run("click Pose/gui/expression/types/2");
			Assert.Equal("眨眼", Game.Text("Pose/gui/expression/root/0/name"));
			// Expression type 2 lists a single entry, so no second row exists.
			Assert.Null(Game.Find("Pose/gui/expression/root/1"));
		}
	}

	[Fact]
	public void AnExportedPoseComesBack()
	{
		using (Game g = new Game())
		{
			// German culture is set after the Game starts, so the exported code must round-trip
			// when decimals are written with a comma.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			g.Run("call Pose startEdit", "call Pose openEditPanel", "click Pose/gui/select_panel/right_hand",
				"click Pose/gui/select_panel/right_hand1/Robot_RightHand", "slide Pose/gui/edit_value/v0/x 0.77",
				"click Pose/gui/edit_value/exit_edit", "click Pose/gui/bt_expression", "slide Pose/gui/expression/root/0/slider 0.5");
			Vector3 hand = turn(Hand);
			// The call prints its result after "=> "; the pose code is what follows.
			string code = g.Run("call Pose getPoseData").Split("=> ")[1].Trim();
			g.Run("call Pose init");
			Assert.Equal(Vector3.zero, turn(Hand));
			Assert.Equal(0, expression(0));
			Assert.Contains("True", g.Run("call Pose importPoseData " + code));
			Assert.Equal(hand, turn(Hand));
			// Expression slider 0.5 comes back as weight 50.
			Assert.Equal(50, expression(0), 3);
		}
	}

	[Fact]
	public void BadCodesAreRefused()
	{
		using (Game g = new Game())
		{
			g.Run("call Pose startEdit");
			string json = "{\"Robot_Head\":\"5,0,0\"}";
			// The JSON is changed after its MD5 was taken, so the hash no longer matches.
			string changed = sys.Gzip_data("{\"Robot_Head\":\"9,0,0\"}#" + lr_tool.MD5Encrypt(json));
			foreach (string code in new string[] { "H4sIAAAAAAAA", "this is not a pose code at all", changed })
			{
				// The prompt is hidden before each attempt, and each must show the message again.
				Game.Find("sys/prompt").SetActive(false);
				Assert.Contains("False", g.Run("call Pose importPoseData " + code));
				Assert.Equal(game_data._instance.get_t_language("button_confirm1012"), Game.Text("sys/prompt/label"));
			}
			Assert.Contains("True", g.Run("call Pose importPoseData " + sys.Gzip_data(json + "#" + lr_tool.MD5Encrypt(json))));
			// The code's 5 degrees on the head's x turns up as 15.
			Assert.Equal(new Vector3(15, 0, 0), turn(Head));
		}
	}
}
