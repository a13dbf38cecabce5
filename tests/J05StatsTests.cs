/*
 * Seeds a save with progress plus extra data and opens the main menu. It then checks that the
 * STATS and SCRAPBOOK pages render that data.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class J05StatsTests
{
	/// <summary>
	/// The callback writes into the same wrapper before SaveGameStorage, so its data is stored
	/// together with the (1, 2, 10) progress before the menu loads.
	/// </summary>
	static void StartWithProgress(System.Action<SaveGameWrapper> save)
	{
		SaveGameWrapper wrapper = Player.SaveProgress(1, 2, 10);
		save(wrapper);
		wrapper.SaveGameStorage();
		Player.ToMainMenu(keepSave: true);
	}

	[Fact]
	public void J05_StatsListTheFoundDictionaryWordsInOrder()
	{
		StartWithProgress(s => s.SetDictionary("FoundWords", new Dictionary<string, bool> { { "door", true }, { "xqz", true }, { "cat", true } }));
		Player.Pick("STATS");

		string[] screen = Player.Screen();
		Assert.Contains("STATS", screen);
		// Words appear upper-cased with CAT before DOOR, although door was added first. "xqz" is
		// flagged as found yet must not be listed.
		Assert.True(System.Array.IndexOf(screen, "CAT") < System.Array.IndexOf(screen, "DOOR"));
		Assert.DoesNotContain("XQZ", screen);
		Assert.Contains(screen, t => t.Contains("WORDS FOUND"));
		Player.Press(KeyCode.Escape);
		Assert.Contains("[STATS]", Player.Points());
	}

	[Fact]
	public void J05_ScrapbookShowsFoundQuotationsAsTextTheRestAsDots()
	{
		StartWithProgress(s => s.SetInt("quote_0", 1));
		Player.Pick("SCRAPBOOK");

		string[] texts = Player.Screen().Where(t => t.Trim().Length > 3).ToArray();
		string first = QuotationManager.GetQuotation(0);
		Assert.Contains(texts, t => first.Contains(t.Trim()) || t.Contains(first.Split('\n')[0].Trim()));
		Assert.DoesNotContain(texts, t => t.Contains(QuotationManager.GetQuotation(1).Split(' ')[1]));
		// Only quote_0 is marked found, so at least one other quotation must show as ". . ." dots.
		Assert.Contains(texts, t => t.Trim().StartsWith(". . ."));
	}
}
