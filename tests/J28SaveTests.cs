/*
 * Tests the save wrapper with Steam running and not running: values written and saved must be read
 * back after a restart of the game. Each restart goes through Start, which uses Play.NewStart to
 * reset the engine and statics. Storages with different prefixes must not clear each other's keys,
 * and a missing key must read as a default value.
 */
using System.Collections.Generic;
using System.IO;
using Steamworks;
using Xunit;

public class J28SaveTests
{
	static SaveGameWrapper Start(bool steam, bool keepSave = false)
	{
		Play.NewStart(keepSave);
		// Play.NewStart sets SteamAPI.running to true, so this line must come after it or the
		// false case would never run.
		SteamAPI.running = steam;
		return SaveGameWrapper.getInstance();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void J28_SavedValuesReadBackAfterNewStart(bool steam)
	{
		SaveGameWrapper save = Start(steam);
		save.SetInt("chapter", 2);
		save.SetFloat("gamma", 0.5f);
		save.SetString("Puzzle_2_6", "lie-true");
		save.SetDictionary("FoundWords", new Dictionary<string, bool> { { "cat", true }, { "dog", false } });
		save.SaveGameStorage();

		// keepSave reuses the same save folder, while the statics are reset, so the values below
		// can only come from what SaveGameStorage wrote.
		save = Start(steam, keepSave: true);

		Assert.Equal(steam, save.IsCloudStorageAvailable());
		// With Steam, the save is expected under storagePath/remote; without Steam, no such file
		// may appear.
		Assert.Equal(steam, File.Exists(Path.Combine(SteamAPI.storagePath, "remote", "typomansavegame.int")));
		Assert.Equal(2, save.GetInt("chapter"));
		Assert.Equal(0.5f, save.GetFloat("gamma"));
		Assert.Equal("lie-true", save.GetString("Puzzle_2_6"));
		Assert.Equal(new Dictionary<string, bool> { { "cat", true }, { "dog", false } }, save.GetDictionary("FoundWords"));
	}

	[Fact]
	public void J28_ResettingAStorageKeepsTheKeysOfAnotherPrefix()
	{
		Start(false);
		UnityStorage game = new UnityStorage(), other = new UnityStorage("other_");
		game.setInt("chapter", 2);
		other.setString("name", "x");
		other.setFloat("volume", 0.5f);
		other.resetStorage();

		Assert.Equal(2, game.getInt("chapter"));
		Assert.False(other.hasKey("name") || other.hasKey("volume"));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void J28_MissingKey(bool steam)
	{
		SaveGameWrapper save = Start(steam);

		Assert.False(save.HasKey("segment"));
		// A missing key gives 0 and an empty dictionary rather than throwing.
		Assert.Equal(0, save.GetInt("segment"));
		Assert.Empty(save.GetDictionary("FoundWords"));
	}
}
