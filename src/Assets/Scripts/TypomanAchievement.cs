/// <summary>
/// Turns game events into achievement, stat and leaderboard calls on AchievementWrapper, and into
/// progress flags in SaveGameWrapper. Some unlocks depend on flags set earlier. HeroDied counts
/// deaths and marks a death in chapter 2 segment 15. WorldScramblerUsed marks scrambler use.
/// UnlockChapter3 then checks the scrambler flag and the death count through UnlockManually and
/// UnlockTypoman. ResetProgress clears both of those values, the found-word dictionary, and the
/// crafted-words stat and leaderboard, but not the fire-run flag.
/// </summary>
public class TypomanAchievement {
    public TypomanAchievement()
    {
	}

    public static void UnlockVersatile()
    {
        // Reads SOLVED_WITH_NEW_WORD and writes it back one higher, so each call counts one more
        // toward GEN_VERSATILE, with 10 passed alongside.
        AchievementWrapper.getInstance().setStatForAchievement("GEN_VERSATILE", "SOLVED_WITH_NEW_WORD", AchievementWrapper.getInstance().getStat("SOLVED_WITH_NEW_WORD") + 1, 10, true);
    }

    public static void UnlockProloge()
    {
        AchievementWrapper.getInstance().registerAchievement("FINISH_C00");
    }

    public static void UnlockChapter1()
    {
        AchievementWrapper.getInstance().registerAchievement("FINISH_C01");
    }

    public static void UnlockChapter2()
    {
        AchievementWrapper.getInstance().registerAchievement("FINISH_C02");
    }

    public static void UnlockChapter3()
    {
        AchievementWrapper.getInstance().registerAchievement("FINISH_C03");
		UnlockManually ();
		UnlockTypoman();
    }

    public static void UnlockEpilog()
    {
        AchievementWrapper.getInstance().registerAchievement("FINISH_EPILOGUE");
    }

    public static void UnlockTheUnburned()
    {
        // The flag reads 0 until HeroDied records a death in the fire run, and
        // ResetHeroDiedInFireRun sets it back to 0.
        if (SaveGameWrapper.getInstance().GetInt("HERO_DIED_IN_FIRE_RUN") == 0)
        {
            AchievementWrapper.getInstance().registerAchievement("C02_UNBURNT");
        }
    }

    public static void HeroDiedInFireRun()
    {
        SaveGameWrapper.getInstance().SetInt("HERO_DIED_IN_FIRE_RUN", 1);
    }

    public static void ResetHeroDiedInFireRun()
    {
        SaveGameWrapper.getInstance().SetInt("HERO_DIED_IN_FIRE_RUN", 0);
   	}

    public static void UnlockTarget()
    {
        AchievementWrapper.getInstance().registerAchievement("C03_TARGET");
    }

    public static void UnlockFearFire()
    {
        if (MainCamera.FearEffectActive())
        {
            AchievementWrapper.getInstance().registerAchievement("C02_FEARFIRE");
        } 
    }

    public static void UnlockSuitUp()
    {
        AchievementWrapper.getInstance().registerAchievement("GEN_SUIT_UP");
    }

    public static void UnlockManually()
    {
        if (SaveGameWrapper.getInstance().GetInt("WORD_SCRAMBLER_USED") == 0)
        {
            AchievementWrapper.getInstance().registerAchievement("GEN_MANUALLY");
        }
    }

    public static void WorldScramblerUsed()
    {
        SaveGameWrapper.getInstance().SetInt("WORD_SCRAMBLER_USED", 1);
    }

    public static void HeroDied()
    {
		// Chapter 2 segment 15 is the segment counted as the fire run; a death there blocks
		// UnlockTheUnburned until the flag is reset.
		if (Menu.segmentNumber == 15 && Menu.chapterNumber == 2)
        {
            HeroDiedInFireRun();
        }
        SaveGameWrapper.getInstance().SetInt("HERO_DIED", SaveGameWrapper.getInstance().GetInt("HERO_DIED") + 1);
    }

    public static void UnlockTypoman()
    {
        // Counts every recorded death: 5 deaths still unlock, 6 do not.
        if (SaveGameWrapper.getInstance().GetInt("HERO_DIED") <= 5)
        {
            AchievementWrapper.getInstance().registerAchievement("GEN_TYPOMAN");
        }
    }

    public static void UnlockHypocrite()
    {
        AchievementWrapper.getInstance().registerAchievement("C03_HYPOCRITE");
    }

    public static int GetNumberOfCraftedWords()
    {
        return AchievementWrapper.getInstance().getStat("FOUND_WORDS_STAT");
    }

    public static void SetNumberOfCraftedWords(int _numberOfWords)
    {
        bool _force = false;
        // Forces the update on the first word and on every tenth, for example 1, 10 and 20, and
        // not on 11.
        if( _numberOfWords == 1 || _numberOfWords % 10 == 0 ){
            _force = true;
        }
        // Picks the tier from the count: up to 30 goes to GEN_CRAFT_1 with 30, 31 to 100 goes to
        // GEN_CRAFT_2 with 100, and above 100 goes to GEN_CRAFT_3 with 300, so 45 updates
        // GEN_CRAFT_2.
        if (_numberOfWords > 100)
        {
            AchievementWrapper.getInstance().setStatForAchievement("GEN_CRAFT_3", "FOUND_WORDS_STAT", _numberOfWords, 300, _force);
        }
        else if (_numberOfWords > 30)
        {
            AchievementWrapper.getInstance().setStatForAchievement("GEN_CRAFT_2", "FOUND_WORDS_STAT", _numberOfWords, 100, _force);
        }
        else
        {
            AchievementWrapper.getInstance().setStatForAchievement("GEN_CRAFT_1", "FOUND_WORDS_STAT", _numberOfWords, 30, _force);
        }

		AchievementWrapper.getInstance().UpdateLeaderboard ("LEA_CRAF_WORD", _numberOfWords);
    }

	public static void RefreshFoundWordsLeaderboard()
	{
		AchievementWrapper.getInstance().RefreshLeaderboard ("LEA_CRAF_WORD" );
	}

    public static void SetNumberOfFoundQuotations(int _numberOfWords)
    {
        // The argument only picks the tier; the value sent is read from
        // QuotationManager.getNumberOfFoundQuotes, and above 12 the bound becomes
        // QuotationManager.staticQoutationsCount.
        if (_numberOfWords > 12)
        {
            AchievementWrapper.getInstance().setStatForAchievement("GEN_QUOT_2", "QUOTES_STAT", QuotationManager.getNumberOfFoundQuotes(), QuotationManager.staticQoutationsCount, true);
        }
        else
        {
            AchievementWrapper.getInstance().setStatForAchievement("GEN_QUOT_1", "QUOTES_STAT", QuotationManager.getNumberOfFoundQuotes(), 12, true);
        }
    }

    public static void CreatedLie(int _chapter, int _segment)
    {
        // Only six places count as lies: chapter 2 segments 6, 11 and 13, and chapter 3 segments
        // 3, 7 and 8; every other pair returns here.
        if (_chapter != 2 && _chapter != 3)
        {
            return;
        }

        if (_chapter == 2 && _segment != 6 && _segment != 11 && _segment != 13)
        {
            return;
        }

        if (_chapter == 3 && _segment != 3 && _segment != 7 && _segment != 8)
        {
            return;
        }

        // Builds a key such as LIAR_2_11; once it is saved, the same place never adds to LIE_STAT
        // again, so the stat can reach at most the 6 passed with it.
        string myKey = "LIAR_" + _chapter + "_" + _segment;
        if (!SaveGameWrapper.getInstance().HasKey(myKey))
        {
            SaveGameWrapper.getInstance().SetInt(myKey, 1);
            AchievementWrapper.getInstance().setStatForAchievement("GEN_LIAR", "LIE_STAT", AchievementWrapper.getInstance().getStat("LIE_STAT") + 1, 6, true );
        }
    }

    public static void SolvedPuzzle(string _name, int _chapter, int _segment, string _word)
    {
        // Builds a key such as name_1_4, whose saved value holds every word used for that puzzle,
        // joined by dashes.
        string _key = _name + "_" + _chapter.ToString() + "_" + _segment.ToString();
        if (SaveGameWrapper.getInstance().HasKey(_key))
        {
            // Splitting on '-' means a word that itself contains a dash would be read back as two
            // words.
            string[] _words = SaveGameWrapper.getInstance().GetString(_key).Split('-');
            for (int i = 0; i < _words.Length; i++)
            {
                if (_words[i] == _word)
                {
                    return;
                }
            }
            // Puts the new word first, so a saved "cat-dog" with new word "rat" becomes
            // "rat-cat-dog", and only such a second or later distinct word counts toward
            // GEN_VERSATILE.
            string _string = _word;
            for (int i = 0; i < _words.Length; i++)
            {
                _string = _string + "-" + _words[i];
            }
            SaveGameWrapper.getInstance().SetString(_key, _string);

            // Achievement Unlock
            UnlockVersatile();
        }
        else
        {
            // The first word for a puzzle is stored without adding to any stat.
            SaveGameWrapper.getInstance().SetString(_key, _word);
        }
    }

    public static int GetPlayerNumberCraftedWords()
    {
        return AchievementWrapper.getInstance().GetPlayerValueForLeaderboard ("LEA_CRAF_WORD");
    }

    public static int GetPlayerRankForNumberCraftedWords()
    {
        return AchievementWrapper.getInstance().GetPlayerRankForLeaderboard ("LEA_CRAF_WORD");
    }

    public static int GetNumberOfEntitiesForNumberCraftedWords()
    {
		return AchievementWrapper.getInstance().GetNumberOfEntriesForLeaderboard ("LEA_CRAF_WORD");
    }

	public static int GetMaxForNumberCraftedWords()
	{
		return AchievementWrapper.getInstance().GetMaxForLeaderboard ("LEA_CRAF_WORD");
	}

	public static void ResetProgress()
	{		
		AchievementWrapper.getInstance().ResetEveryThing ();
		SaveGameWrapper.getInstance().SetInt("WORD_SCRAMBLER_USED", 0);
		SaveGameWrapper.getInstance().SetInt("HERO_DIED", 0);
		// Replaces the saved found-word set with an empty dictionary.
		SaveGameWrapper.getInstance().SetDictionary ("FoundWords", new System.Collections.Generic.Dictionary<string, bool>());
		AchievementWrapper.getInstance().setStat("FOUND_WORDS_STAT", 0);

		AchievementWrapper.getInstance().ResetLeaderboard ("LEA_CRAF_WORD");
	}
}
