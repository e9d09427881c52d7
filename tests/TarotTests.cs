/*
 * Tests of the tarot draw, each driving a fresh Game. A click on the ball draws a stick; the
 * puzzle appears after the animation and shows the stick's title and text, which shownStick
 * matches against the tarot table. Reading the solution takes 50 diamonds and shows the stick's
 * fortunes, stars and a voice clip, and with too few diamonds it opens the shop instead. Draws are
 * counted per day in the draw_count preference, with three allowed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TarotTests
{
	/// <summary>
	/// The stick whose title the puzzle shows.
	/// </summary>
	private static s_t_tarot shownStick()
	{
		// Ids 1 to 100 are scanned for the title shown with the puzzle suffix; the content must
		// then equal the stick's puzzle with {n} turned into line breaks, and null means no stick
		// matched.
		for (int id = 1; id <= 100; id++)
		{
			s_t_tarot t = game_data._instance.get_t_tarot(id);
			if (t.m_title + "谜题" == Game.Text("Tarot/puzzle/title"))
			{
				Assert.Equal(t.m_puzzle.Replace("{n}", "\n"), Game.Text("Tarot/puzzle/content"));
				return t;
			}
		}
		return null;
	}

	[Fact]
	public void ADrawShowsItsPuzzleAfterTheAnimation()
	{
		using (Game g = new Game())
		{
			g.Run("click Tarot/ball", "wait 1");
			Assert.False(Game.Shown("Tarot/puzzle"));
			// One second after the click the puzzle is still hidden, but the draw is already
			// counted, leaving 2 of 3.
			Assert.Equal("剩余次数(2/3)", Game.Text("Tarot/tips_counts"));
			g.Run("wait 1");
			Assert.True(Game.Shown("Tarot/puzzle"));
			Assert.NotNull(shownStick());
		}
	}

	[Fact]
	public void TheReadingCostsFiftyDiamonds()
	{
		using (Game g = new Game())
		{
			PlayerPrefs.SetInt("dia", 70);
			g.Run("click Tarot/ball", "wait 2");
			s_t_tarot stick = shownStick();
			g.Run("click Tarot/puzzle/bt_solver");
			Assert.True(Game.Shown("Tarot/solver"));
			// 70 diamonds less the 50 the reading costs leaves 20; the second reading finds too
			// few, opens the shop and takes nothing.
			Assert.Equal(20, PlayerPrefs.GetInt("dia"));
			Transform view = Game.Find("Tarot/solver/content/items_view").transform;
			Assert.Equal(stick.m_luckyDegree, Game.Text("Tarot/solver/content/items_view/luckyDegree/Label"));
			List<string> items = new List<string>();
			for (int i = 0; i < view.childCount; i++)
			{
				if (view.GetChild(i).name == "item(Clone)")
				{
					items.Add(view.GetChild(i).GetComponent<UILabel>().text + ":" + view.GetChild(i).Find("Label").GetComponent<UILabel>().text);
				}
			}
			Assert.Equal(new string[] { "解签:" + stick.m_solver, "金钱运:" + stick.m_wealth, "事业运:" + stick.m_career, "健康运:" + stick.m_healthy }, items);
			for (int i = 0; i < 5; i++)
			{
				// Star i is shown only for i below the stick's m_luv, out of five stars.
				Assert.Equal(i < stick.m_luv, Game.Shown("Tarot/solver/content/items_view/stars/star" + i));
			}
			// The girl's clip is unlucky for the two degrees named here and lucky for all others.
			string clip = stick.m_luckyDegree == "中平" || stick.m_luckyDegree == "下下" ? "unlucky" : "lucky";
			Assert.Equal(clip, director._instance.get_unit("girl01").GetComponent<AudioSource>().clip.name);

			g.Run("click Tarot/solver/bt_again", "wait 2");
			Assert.True(Game.Shown("Tarot/puzzle"));
			Assert.False(Game.Shown("Tarot/solver"));
			g.Run("click Tarot/puzzle/bt_solver");
			Assert.False(Game.Shown("Tarot/solver"));
			Assert.True(Game.Shown("Shop/gui"));
			Assert.Equal(20, PlayerPrefs.GetInt("dia"));
		}
	}

	[Fact]
	public void ThreeDrawsADay()
	{
		using (Game g = new Game())
		{
			// Stores today's day index with 0 draws: a DayOfYear of 10 is written as "11,0", and
			// day 365 as "1,0".
			PlayerPrefs.SetString("draw_count", (DateTime.Now.DayOfYear % 365 + 1) + ",0");
			for (int i = 0; i < 3; i++)
			{
				g.Run("click Tarot/ball", "wait 2", "click Tarot/puzzle/bt_back", "wait 1");
				Assert.False(Game.Shown("sys/prompt"));
			}
			Assert.Equal("剩余次数(0/3)", Game.Text("Tarot/tips_counts"));
			// The fourth draw shows no puzzle, only the prompt.
			g.Run("click Tarot/ball", "wait 2");
			Assert.False(Game.Shown("Tarot/puzzle"));
			Assert.Equal(game_data._instance.get_t_language("button_confirm1019"), Game.Text("sys/prompt/label"));
		}
	}
}
