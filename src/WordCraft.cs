/*
 * Every 0.3 seconds, after a one-second delay, the class collects the letters listed in
 * segmentLetters, sorts them left to right and splits them into rows by height. It then chains
 * touching active letters into horizontal words and compares each word string with several word
 * lists: the per-asset allowed words, just words, golden and white-bubble words (which use pools
 * of sonars), monster and transformer words, and easter egg words. Update runs every frame and
 * keeps the letters of each recognised word packed together when the hero pushes or stands on
 * them. Much of the state lives in static lists that other classes also use. Several of them are
 * parallel: allowedWords, staticWCAssets, wcActivated and the sonar arrays share the asset index
 * aI, and justWords shares its index with its two bool lists. Awake must load the word files and
 * build the sonar pools before the first scan runs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using myClasses;


public class WordCraft : MonoBehaviour
{
  //
  //SCRIPTS
  //
  private World worldScript;
  /// <summary>
  /// Left null in Awake and filled lazily by GetHeroController once World.hero exists. Methods that
  /// read it, such as HeroIsBesidesWord, assume it has been found.
  /// </summary>
  private HeroController myHeroController;
  //
  //WORDCRAFT INFOS
  //
  public static List<Transform> segmentLetters;
  /// <summary>
  /// Kept parallel to segmentLetters after each sort, so entry k is the Letter component of
  /// segmentLetters[k].
  /// </summary>
  public static List<Letter> letterScripts;
  /// <summary>
  /// Letters of each word found in the current scan, indexed by hWcI. The list is rebuilt on every
  /// scan, so an hWcI value is only meaningful until the next scan.
  /// </summary>
  public static List<List<Letter>> horizontalWordsLetters;
  /// <summary>
  /// Word strings parallel to horizontalWordsLetters. Each string is built by appending every
  /// active letter's character in list order.
  /// </summary>
  public static List<string> horizontalWordCrafts;

  /// <summary>
  /// Indexed by asset index aI. One entry can hold several words joined with '-', for example
  /// "heavy-solid". The entry "bb" is skipped as a cache word, and RemoveWcWordFromWc sets an entry
  /// to the empty string.
  /// </summary>
  public static List<string> allowedWords;
  /// <summary>
  /// ResetWCForObject restores entries from this copy, and ResetAllowedWords rebuilds the whole
  /// list from savedAllowedWords.
  /// </summary>
  public static string [] allowedWordsBackup;
  public static string [] savedAllowedWords;
  /// <summary>
  /// Letter arrays of the words recognised in the current scan. CheckWordCrafts clears it at the
  /// start of each scan, and KeepAllowedWordsLettersTogether reads it every frame.
  /// </summary>
  public static List<Letter[]> allowedWordsList;
  public static GameObject [] staticWCAssets;
  /// <summary>
  /// Per asset: whether any word matched it during the current scan. If it is still false at the
  /// end of CompareAllowedHorizontalWords, the asset is reset.
  /// </summary>
  public static bool [] allowedWordsWordcrafted;
  /// <summary>
  /// Per asset: whether the asset is currently word-crafted. It separates a first activation from
  /// later switches between the active state and the too-far state.
  /// </summary>
  public static bool[] wcActivated;
  public static Sonar [] wcSonarScripts;
  public static Animator [] wcSonarAnimators;
  /// <summary>
  /// Set during a first activation when IsSonarWord allows a sonar. It is cleared as soon as the
  /// sonar has been created.
  /// </summary>
  public static bool [] instantiateSonar;

  /// <summary>
  /// Parallel to justWordsCrafted and justWordsActivated. Every add or remove must touch all three
  /// lists at the same index, or the flags will belong to the wrong word.
  /// </summary>
  public static List<string> justWords;
  public static List<bool> justWordsCrafted;
  public static List<bool> justWordsActivated; 
  //
  //LETTER ANIMATIONS
  //
  private float lightLetterTimeOffset;
  /// <summary>
  /// Stays false until the first scan has finished. PlayWordCraftSound checks it, so words that are
  /// already complete when the scene starts make no sound.
  /// </summary>
  public static bool wordcraftCached;
  //
  public static float allowedWordsLetterDistance;
  public static float letterWcTriggerSizeDiference;
  public static float letterWcTriggerSizeDiferenceHalfDistance;
  /// <summary>
  /// Multiplied by Time.deltaTime to give the lerp factor per frame. At 60 fps that is about 0.167,
  /// so each frame closes roughly a sixth of the remaining gap.
  /// </summary>
  public float distanceLerpSpeed;

  public GameObject wordcraftSonarPrefab;
  /// <summary>
  /// Range used when an asset has no volume triggers: a word whose centre lies within 25 units of
  /// the asset counts as reaching it.
  /// </summary>
  private float sonarRadius;
  public LayerMask assetLayerMask;
  private Transform sonarColliderTransform;
  private CircleCollider2D sonarCollider;
	//
	//DEBUG WORDS
	//
	public bool debugWords;
  //
  //WHITE BUBBLE STUFF
  //
  private static List<string> whiteBubbleWords;
  /// <summary>
  /// Pool of ten white-bubble sonars. The GameObject, Sonar, Transform, collider and Animator
  /// arrays all share one slot index.
  /// </summary>
  private GameObject [] whiteBubbleSonars;
  private static Sonar [] whiteBubbleSonarScripts;
  private static Transform [] whiteBubbleSonarTransforms;
  public static CircleCollider2D [] whiteBubbleSonarColliders;
  private static Animator[] whiteBubbleSonarAnimators;
  /// <summary>
  /// Next slot to try. GetInactiveWhiteSonar moves it to the first parked sonar when the current
  /// slot is in use.
  /// </summary>
  private int whiteBubbleSonarIndex;
  //
  //GOLDEN LIGHT WC
  //
  public static List<string> goldenWords;
  public static List<string> badWords;
  /// <summary>
  /// Pool of ten golden sonars with parallel arrays, built the same way as the white-bubble pool.
  /// </summary>
  private GameObject [] goldenSonars;
  private static Sonar [] goldenSonarScripts;
  private static Transform [] goldenSonarTransforms;
  public static CircleCollider2D[] goldenSonarColliders;
  /// <summary>
  /// Extra collider checked by OtherGoldenLightIntersects. A null value means it never intersects.
  /// </summary>
  public static CircleCollider2D otherGoldenCollider;
  private static Animator[] goldenSonarAnimators;
  private Audio[] goldenSonarAudio;
  private int goldenSonarIndex;

  //
  //HERO EASTEREGGS
  //
  private static List<string> heroEasterEggReactionsWords;
  /// <summary>
  /// One flag per reaction word. A reaction fires once and can fire again only after its word has
  /// left the scene and CheckIfHeroEasterEggReactionWordStillCrafted has cleared the flag.
  /// </summary>
  private static bool[] heroEasterEggReactionsActivated;
  /// <summary>
  /// Set when any easter egg fires and cleared by EasterEggToJustWords about 2.5 seconds later.
  /// While it is true, EasterEggIsInAllowedWords adds matching words to the keep-together list.
  /// </summary>
  private static bool easterEggReactionsWordcrafting;

  private static List<string> heroEasterEggTransformWords;
  private static bool[] heroEasterEggTransformationActivated;
  /// <summary>
  /// Offset of 20 added to hero-transform indexes before they are stored in Letter.easterEggIndex.
  /// This keeps them in a separate numeric range from reaction indexes.
  /// </summary>
  private static int easterEggsHeroTransformsStartIndex;
  public static WorldEasterEggs worldEasterEggsScript;
  private static List<string> worldEasterEggWords;
  private static bool[] worldEasterEggsActive;
  /// <summary>
  /// Offset of 40 used in the same way for world easter egg indexes.
  /// </summary>
  private static int worldEasterEggsStartIndex;
  public static Collider2D healingFeather;

  /// <summary>
  /// Fixed values written into the letter index fields for special cases: 100 for monster and
  /// special words, 101 for heavy, 200 for golden just-word state.
  /// </summary>
  public Dictionary<SpecialWcEnum,int> specialIndexes;
  public enum SpecialWcEnum {specialWcIndex = 0, goldenJwIndex = 1, heavyIndex = 2};
  /// <summary>
  /// Words treated as monsters when just-word indexes are cleared. Awake fills it with "lie" only.
  /// </summary>
  private string [] monsterWordcrafts;
  private string debugWord;
  public static float letterHeight;
  private static int wcAudioIndex;
  /// <summary>
  /// Reallocated with one zero counter per allowed word at the start of each CompareWords. The
  /// counters are filled lazily by SetWordCountForAsset.
  /// </summary>
  private int[] wordcraftedCountForEveryAsset;
  /// <summary>
  /// Both flags gate the per-frame keep-together pass in Update. usingScrambler also keeps letters
  /// kinematic after MakeKinematic releases them.
  /// </summary>
  public static bool usingScrambler, keepTogetherAllowed;
  public Lexicon mLexicon;
  /// <summary>
  /// Words the player has found, loaded from the save under the key "FoundWords" and written back
  /// by AddToCreatedWords.
  /// </summary>
  Dictionary <string,bool> mCreatedWords;
  /// <summary>
  /// Static, so it survives between scenes. Awake only creates it when it is still null. Words in
  /// it are not recorded as newly found.
  /// </summary>
  private static Dictionary< string, bool > wordsAlreadyCraftedInScene;
  
  /// <summary>
  /// The steps must stay in this order. InitializeWc creates the lists that the scan uses.
  /// inactiveSonarPositions must be set before the pools are instantiated at that position. Each
  /// word file must be loaded before its activation array is sized from its count.
  /// </summary>
  void Awake()
  {
    //SCRIPTS
    worldScript = GameObject.Find("World").GetComponent<World>();
    //WORDCRAFT
    segmentLetters = new List<Transform>();
    horizontalWordsLetters = new List<List<Letter>>();
    horizontalWordCrafts = new List<string>();
    allowedWordsList = new List<Letter[]>();
    lightLetterTimeOffset = 0.1f;
    InitializeWc();
    letterWcTriggerSizeDiference = 0.35f;
    letterWcTriggerSizeDiferenceHalfDistance = letterWcTriggerSizeDiference / 2f; 
    allowedWordsLetterDistance = 0.3f + letterWcTriggerSizeDiferenceHalfDistance;
    distanceLerpSpeed = 10f;

    // The first scan runs one second after Awake, then every 0.3 seconds. CheckWordCrafts returns
    // early while the game is paused at timeScale 0.
    InvokeRepeating("CheckWordCrafts", 1f, 0.3f);
    sonarRadius = 25f;
    InitializeSonarCollider();
    // Pooled sonars parked at exactly this position count as free. GetInactiveGoldenSonar and
    // GetInactiveWhiteSonar compare positions for exact equality with this value.
    World.inactiveSonarPositions = new Vector3(-200f,-700f,0);
  //
  //MANIPULATE WORDS BY GOLDEN LETTERS
  //  
    GetWordsFromTxt("GoldenWords/goldenWords", ref goldenWords);
    GetWordsFromTxt("BadWords/badWords", ref badWords);
    GetGoldenSonars();
  //
  // WHITE BUBBLE LETTERS
  //
    GetWordsFromTxt("WhiteBubbleWords/whiteBubbleWords", ref whiteBubbleWords);
    GetWhiteBubbleSonars();
  //
  //HERO EASTEREGGS
  //
    GetWordsFromTxt("EasterEggs/EasterEggWords/heroReactions",ref heroEasterEggReactionsWords);
    GetWordsFromTxt("EasterEggs/EasterEggWords/heroTransforms",ref heroEasterEggTransformWords);
    // Added at runtime to this GameObject and stored statically, so CheckWorldEasterEggs can
    // forward world easter egg words to it.
    worldEasterEggsScript = gameObject.AddComponent<WorldEasterEggs>();
    GetWordsFromTxt("EasterEggs/EasterEggWords/worldEasterEggs",ref worldEasterEggWords);

    InitializeHeroEasterEggActivationBools();
    InitializeHeroTransformationActivationBools();
    InitializeWorldEasterEggActivationBools();
    easterEggReactionsWordcrafting = false;
    easterEggsHeroTransformsStartIndex = 20;
    worldEasterEggsStartIndex = 40;
  //
  // ASSET DEFINED PARAMETERS
  //
    DefineSpecialIndexes();
    monsterWordcrafts = new string [1];
    monsterWordcrafts[0] = "lie";
    letterHeight = 1.57f;
    usingScrambler = false;

    debugWords = false;
    keepTogetherAllowed = true;

    mCreatedWords = SaveGameWrapper.getInstance().GetDictionary("FoundWords");
    // Reuses the lexicon that Menu already loaded when there is one. Otherwise the two dictionary
    // files are loaded here.
    if(Menu.mLexicon == null)
    {
      mLexicon = new Lexicon("Dictionary/en-bilals.dict", "Dictionary/en-US-antonyms.dic");
    }
    else  mLexicon = Menu.mLexicon;

    if(wordsAlreadyCraftedInScene == null)
      wordsAlreadyCraftedInScene = new Dictionary< string, bool >();

  }
  //
  void Update()
  {
    // Polls every frame because the hero may be spawned after Awake.
    GetHeroController();
    // Packing runs only when there is at least one recognised word, the scrambler is off and
    // packing is allowed.
    if (allowedWordsList.Count > 0 && !usingScrambler && keepTogetherAllowed)
    {    
      KeepAllowedWordsLettersTogether();       
    }
  }

  /// <summary>
  /// Sets the per-asset arrays to length 1 and empties the lists. Any code that fills allowedWords
  /// must resize these arrays to match before a scan runs, because the scan indexes them by aI.
  /// </summary>
  void InitializeWc()
  {
    allowedWords = new List<string>();
    allowedWordsWordcrafted = new bool[1];
    wcActivated = new bool[1];
    staticWCAssets = new GameObject[1];
    wcSonarScripts = new Sonar[1];
    wcSonarAnimators = new Animator[1];
    instantiateSonar = new bool[1];
    justWords = new List<string>();
    justWordsActivated = new List<bool>(1);
    justWordsCrafted = new List<bool>(1);
    wordcraftCached = false;
  }

  /// <summary>
  /// Restores the backup entry at _index unless allowedWords already contains that word, then
  /// removes each of its '-' parts from the three just-word lists. For example, a backup
  /// "heavy-solid" removes "heavy" and "solid" if they are present. An index past the end of the
  /// backup returns without changes.
  /// </summary>
  public static void ResetWCForObject(int _index)
  {
    if(allowedWordsBackup.Length  <= _index)
      return;

    if(!allowedWords.Contains(allowedWordsBackup[_index]))
    {
      allowedWords[_index] = allowedWordsBackup[_index];
      string[] words = allowedWordsBackup[_index].Split('-');
      for (int j = 0; j < words.Length; j++)
      {
        int i = justWords.IndexOf(words[j]);
        if (i != -1)
        {
          justWords.RemoveAt(i);
          justWordsCrafted.RemoveAt(i);
          justWordsActivated.RemoveAt(i);
        }
      }
    }
  }

  public static void SetWordsAlreadyCraftedInScene(string[] words)
  {
    // Replaces the whole set. Dictionary.Add throws if the array holds the same word twice.
    wordsAlreadyCraftedInScene = new Dictionary<string, bool>();
    for(int i = 0 ; i < words.Length ; ++i)
      wordsAlreadyCraftedInScene.Add(words[i], true);
  }

  public static bool isGoldenWord( string word)
  {
    return goldenWords.Contains(word);
  }

  public static bool isWhiteBubbleWord( string word)
  {
    return whiteBubbleWords.Contains(word);
  }

  /// <summary>
  /// Loads a text asset from Resources and makes each line one entry, unchanged. Only '\n' splits
  /// lines, so a trailing newline gives an empty last entry and any '\r' stays part of the word.
  /// Matching against these lists uses exact string comparison.
  /// </summary>
  void GetWordsFromTxt(string path, ref List<string> wordList)
  {
    TextAsset fileStream = Resources.Load<TextAsset>(path);
    string[] lines = fileStream.text.Split('\n');
    wordList = new List<string>();
    for (int i = 0; i < lines.Length; i++)
    {
      wordList.Add(lines[i]);
    }
  }

  static void InitializeHeroEasterEggActivationBools()
  {
    // Sized from the loaded reaction list, so it has to be called after GetWordsFromTxt has filled
    // heroEasterEggReactionsWords.
    heroEasterEggReactionsActivated = new bool[heroEasterEggReactionsWords.Count];
    for (int i = 0; i < heroEasterEggReactionsActivated.Length; i++)
    {
      heroEasterEggReactionsActivated[i] = false;
    }
  }

  static void InitializeHeroTransformationActivationBools()
  {
    heroEasterEggTransformationActivated = new bool[heroEasterEggTransformWords.Count];
    for (int i = 0; i < heroEasterEggTransformationActivated.Length; i++)
    {
      heroEasterEggTransformationActivated[i] = false;
    }
  }

  static void InitializeWorldEasterEggActivationBools()
  {
    worldEasterEggsActive = new bool[worldEasterEggWords.Count];
    for (int i = 0; i < worldEasterEggsActive.Length; i++)
    {
      worldEasterEggsActive[i] = false;
    }
  }

  /// <summary>
  /// Rebuilds all three activation arrays with every flag false, using the current word list
  /// counts.
  /// </summary>
  public static void ResetEasterEggsActivationBools()
  {
    InitializeHeroEasterEggActivationBools();
    InitializeHeroTransformationActivationBools();
    InitializeWorldEasterEggActivationBools();
  }

  /// <summary>
  /// Instantiates ten golden sonars at the parked position under a new "Golden_Sonars" object,
  /// which is parented to the object tagged "world". Each sonar's collider is taken from its first
  /// child. Pool slot i refers to the same sonar in every parallel array.
  /// </summary>
  void GetGoldenSonars()
  {
    int numGoldenSonars = 10;
    GameObject goldenSonarPrefab = Resources.Load("GoldenWords/Wordcraft_Sonar_Gold") as GameObject;
    Transform worldTransform = GameObject.FindGameObjectWithTag("world").transform;
    GameObject goldenSonarFolder = new GameObject();
    goldenSonarFolder.name = "Golden_Sonars";
    Transform goldenSonarFolderTransform = goldenSonarFolder.transform;
    goldenSonarFolderTransform.parent = worldTransform;
    goldenSonars = new GameObject[numGoldenSonars];
    goldenSonarScripts = new Sonar[numGoldenSonars];
    goldenSonarTransforms = new Transform [numGoldenSonars];
    goldenSonarAnimators = new Animator[numGoldenSonars];
    goldenSonarAudio = new Audio[numGoldenSonars];
    goldenSonarColliders = new CircleCollider2D[numGoldenSonars];
    for (int i = 0; i < numGoldenSonars; i++)
    {
      goldenSonars[i] = Instantiate(goldenSonarPrefab, World.inactiveSonarPositions, Quaternion.identity);
      goldenSonarScripts[i] = goldenSonars[i].GetComponent<Sonar>();
      goldenSonarTransforms[i] = goldenSonars[i].transform;
      goldenSonarColliders[i] = goldenSonarTransforms[i].GetChild(0).GetComponent<CircleCollider2D>();
      goldenSonarTransforms[i].parent = goldenSonarFolderTransform;
      goldenSonarAnimators[i] = goldenSonars[i].GetComponent<Animator>();
      goldenSonarAudio[i] = goldenSonars[i].GetComponent<Audio>();
    }
    goldenSonarIndex = 0;
  }

  /// <summary>
  /// Builds the white-bubble pool the same way under "WhiteBubble_Sonars". This pool has no audio
  /// array.
  /// </summary>
  void GetWhiteBubbleSonars()
  {
    int numWhiteBubbleSonars = 10;
    GameObject whiteBubbleSonarPrefab = Resources.Load("WhiteBubbleWords/Wordcraft_Sonar_White") as GameObject;
    Transform worldTransform = GameObject.FindGameObjectWithTag("world").transform;
    GameObject whiteBubbleSonarFolder = new GameObject();
    whiteBubbleSonarFolder.name = "WhiteBubble_Sonars";
    Transform whiteBubbleSonarFolderTransform = whiteBubbleSonarFolder.transform;
    whiteBubbleSonarFolderTransform.parent = worldTransform;
    whiteBubbleSonars = new GameObject[numWhiteBubbleSonars];
    whiteBubbleSonarScripts = new Sonar[numWhiteBubbleSonars];
    whiteBubbleSonarTransforms = new Transform[numWhiteBubbleSonars];
    whiteBubbleSonarAnimators = new Animator[numWhiteBubbleSonars];
    whiteBubbleSonarColliders = new CircleCollider2D[numWhiteBubbleSonars];
    for (int i = 0; i < numWhiteBubbleSonars; i++)
    {
      whiteBubbleSonars[i] = Instantiate(whiteBubbleSonarPrefab, World.inactiveSonarPositions, Quaternion.identity);
      whiteBubbleSonarScripts[i] = whiteBubbleSonars[i].GetComponent<Sonar>();
      whiteBubbleSonarTransforms[i] = whiteBubbleSonars[i].transform;
      whiteBubbleSonarColliders[i] = whiteBubbleSonarTransforms[i].GetChild(0).GetComponent<CircleCollider2D>();
      whiteBubbleSonarTransforms[i].parent = whiteBubbleSonarFolderTransform;
      whiteBubbleSonarAnimators[i] = whiteBubbleSonars[i].GetComponent<Animator>();
    }
    whiteBubbleSonarIndex = 0;
  }

  /// <summary>
  /// These three values are written into letter index fields and compared against later, for
  /// example by ResetGoldenJwIndexes for value 200.
  /// </summary>
  void DefineSpecialIndexes()
  {
    specialIndexes = new Dictionary<SpecialWcEnum, int>();
    specialIndexes.Add(SpecialWcEnum.specialWcIndex, 100);
    specialIndexes.Add(SpecialWcEnum.heavyIndex, 101);
    specialIndexes.Add(SpecialWcEnum.goldenJwIndex, 200);
  }

  void InitializeSonarCollider()
  {
    // The child named "WordCraft_Sonar_Collider" supplies one shared circle collider with radius
    // 25. DoesSonarIntersectsAsset moves it to each word it tests.
    sonarColliderTransform = transform.FindChild("WordCraft_Sonar_Collider");
    sonarCollider = sonarColliderTransform.GetComponent<CircleCollider2D>();
    sonarCollider.radius = sonarRadius;
  }

  void GetHeroController()
  {      
    if (myHeroController == null)
    {
      if (World.hero)
      {
        myHeroController = World.hero.GetComponent<HeroController>();
      }
    }
  }

  /// <summary>
  /// True when no hero controller has been found yet, or when the given letter is the one the hero
  /// is lifting.
  /// </summary>
  bool LetterLifted(Transform letter)
  {
    bool letterLifted = false;
    if(myHeroController == null ||  (myHeroController && myHeroController.liftedLetter == letter) )
    {
      letterLifted = true;
    }
    return letterLifted;
  }

  /// <summary>
  /// True when letter 2's top or bottom edge lies inside letter 1's trigger span. For example,
  /// letter 1 spanning y 0 to 1.6 and letter 2 spanning 1 to 2.6 match through the second clause,
  /// because letter 2's bottom at 1 is between 0 and 1.6.
  /// </summary>
  bool LettersAtSameHeight(Letter letterScript1, Letter letterScript2)
  {
    bool sameHeight = false;
    if (letterScript1.TriggerBound(0,"top") >= letterScript2.TriggerBound(0,"top") && letterScript1.TriggerBound(0,"bottom") <= letterScript2.TriggerBound(0,"top") || letterScript1.TriggerBound(0,"bottom") <= letterScript2.TriggerBound(0,"bottom") && letterScript1.TriggerBound(0,"top") >= letterScript2.TriggerBound(0,"bottom")) 
    {
      sameHeight = true;
    }
    return sameHeight;
  }

  /// <summary>
  /// Tests the last letter of the newest row first, then the last letter of every row from the
  /// first onward. The letter is appended to the first row that matches. The caller must pass at
  /// least one non-empty row.
  /// </summary>
  bool SameHeightAsAnyIn(List<List<Transform>> myLetters, Transform myLetter)
  {  
    bool foundHeightPartner = false;
    if (LettersAtSameHeight(myLetters[myLetters.Count-1][myLetters[myLetters.Count - 1].Count-1].GetComponent<Letter>(), myLetter.GetComponent<Letter>()))
    {
      myLetters[myLetters.Count - 1].Add(myLetter);
      foundHeightPartner = true;
    }
    else
    {
      for (int i = 0; i < myLetters.Count; i++)
      {
        if (LettersAtSameHeight(myLetters[i][myLetters[i].Count - 1].GetComponent<Letter>(), myLetter.GetComponent<Letter>()))
        {
          myLetters[i].Add(myLetter);
          foundHeightPartner = true;
          break;
        }
      }
    }
    return foundHeightPartner;
  }

  /// <summary>
  /// Splits the horizontally sorted letters into height rows in the order the rows first appear,
  /// then concatenates the rows. Order inside a row stays left to right. letterScripts is rebuilt
  /// to stay parallel.
  /// </summary>
  void ReorganizeAccordingToVerticalPosition()
  {
    List<List<Transform>> orderedSegmentLetters = new List<List<Transform>>();
    for (int i = 0; i < segmentLetters.Count; i++)
    {
      if (i == 0)
      {
        orderedSegmentLetters.Add(new List<Transform>());
        orderedSegmentLetters[0].Add(segmentLetters[i]);
      }
      else
      {
        if (!SameHeightAsAnyIn(orderedSegmentLetters, segmentLetters[i]))
        {
          orderedSegmentLetters.Add(new List<Transform>());
          orderedSegmentLetters[orderedSegmentLetters.Count - 1].Add(segmentLetters[i]);
        }        
      }
    }
    segmentLetters = new List<Transform>();
    letterScripts = new List<Letter>();
    for (int i = 0; i < orderedSegmentLetters.Count; i++)
    {
      segmentLetters.AddRange(orderedSegmentLetters[i]);
    }
    for (int i = 0; i < segmentLetters.Count; i++)
    {
      letterScripts.Add(segmentLetters[i].GetComponent<Letter>());
    }
  }

  /// <summary>
  /// An insertion sort by x position into a freshly built list. A letter at or left of the current
  /// first letter goes to the front. Otherwise the list is walked back from its end, and the letter
  /// is inserted after the first letter whose x is not greater. For example, x values 5, 2, 8, 6
  /// become [5], then [2,5], then [2,5,8], then [2,5,6,8].
  /// </summary>
  void SortLettersHorizontaly()
  {
    // List.Remove drops only the first null entry, if there is one.
    segmentLetters.Remove(null); 
    Transform[] unsortedLetters = segmentLetters.ToArray();
    segmentLetters = new List<Transform>(); 
    letterScripts = new List<Letter>();
    for (int j = 0; j < unsortedLetters.Length; j++)
    {
      if (j == 0)
      {
        segmentLetters.Add(unsortedLetters[j]);
        letterScripts.Add(unsortedLetters[j].GetComponent<Letter>());
      }
      else {
        if (unsortedLetters[j].position.x <= segmentLetters[0].transform.position.x)
        {
          segmentLetters.Insert(0, unsortedLetters[j]);
          letterScripts.Insert(0, unsortedLetters[j].GetComponent<Letter>());
        }
        else {
          for (int x = 1; x < j+1; x++)
          {
            if (x == 1)
            {
              if (unsortedLetters[j].position.x >= segmentLetters[j - x].transform.position.x) 
              {
                segmentLetters.Add(unsortedLetters[j]);
                letterScripts.Add(unsortedLetters[j].GetComponent<Letter>());
                break;
              }
            }
            if (unsortedLetters[j].position.x >= segmentLetters[j-x].transform.position.x)
            {
              int index = j - x+1;
              segmentLetters.Insert(index, unsortedLetters[j]);
              letterScripts.Insert(index, unsortedLetters[j].GetComponent<Letter>());
              break;
            }
          }
        }
      }
    }
    // The rows have to be formed after the sort, because each row keeps the order of this list.
    ReorganizeAccordingToVerticalPosition();
  }

  void ResetWordIndexes()
  {
    foreach (Letter letterScript in letterScripts)
    {
      // -1 marks a letter that belongs to no word. CheckHorizontalWords uses this to decide
      // whether to start a new word.
      letterScript.horizontalListIndex = -1;
    }     
  }

  /// <summary>
  /// Letter i and letter i+nextI touch when i's right trigger edge reaches or passes the other's
  /// left edge and their vertical spans overlap. An index past the end of the array gives false.
  /// </summary>
  bool LettersTogether(Letter[] thisLetterScript, int i, int nextI)
  {
    bool lettersNear = false;   
    if (i + nextI < thisLetterScript.Length && thisLetterScript[i].TriggerBound(0, "right") - thisLetterScript[i + nextI].TriggerBound(0, "left") >= 0f && thisLetterScript[i].TriggerBound(0, "top") - thisLetterScript[i + nextI].TriggerBound(0, "bottom") >= 0f && thisLetterScript[i].TriggerBound(0, "bottom") - thisLetterScript[i + nextI].TriggerBound(0, "top") <= 0f)
    {
      lettersNear = true;
    }
    return lettersNear;
  }

  void AddLetterToWord(Letter thisLetterScript, int wordCount)
  {
    // Inactive letters are skipped without any signal, so a word can contain fewer letters than
    // the run of touching letters.
    if (thisLetterScript.letterActive)
    {
      horizontalWordsLetters[wordCount].Add(thisLetterScript);
      thisLetterScript.horizontalListIndex = wordCount;
      horizontalWordCrafts[wordCount] += thisLetterScript.thisLetter;
    }
  }

  /// <summary>
  /// Starts a word only if both letters are active. wordCount is incremented first so that it
  /// equals the index of the list added next.
  /// </summary>
  void startNewWord(Letter[] thisLetterScripts, int i, int nextI, ref int wordCount)
  {
    if (thisLetterScripts[i].letterActive && thisLetterScripts[i + nextI].letterActive)
    {
      wordCount++;
      horizontalWordsLetters.Add(new List<Letter>());
      horizontalWordCrafts.Add(string.Empty);
      //
      AddLetterToWord(thisLetterScripts[i], wordCount);
      AddLetterToWord(thisLetterScripts[i + nextI], wordCount);
    }
  }

  /// <summary>
  /// For each letter, the next one to three letters in sorted order are tested. The first one that
  /// touches joins letter i's word, or starts a new two-letter word with it. Near the end of the
  /// list the window shrinks: with 5 letters and i=3, Clamp(2,1,4) is 2, so only j=1 is tested. The
  /// letterBehaviour check applies to letters i and i+1 only.
  /// </summary>
  void CheckHorizontalWords(ref int wordCount)
  {
    for (int i = 0; i < letterScripts.Count - 1; i++)
    {
      LetterBehaviour myLetterBehaviour = letterScripts[i].letterBehaviour;
      LetterBehaviour nextMyLetterBehaviour = letterScripts[i+1].letterBehaviour;
      if (  myLetterBehaviour && nextMyLetterBehaviour )
      {
        for (int j = 1; j < Mathf.Clamp(letterScripts.Count - i, 1, 4); j++)
        {
          if (LettersTogether(letterScripts.ToArray(), i, j))
          {
            if (letterScripts[i].horizontalListIndex == -1)
            {
              startNewWord(letterScripts.ToArray(), i, j, ref wordCount);
            }
            else
            {
              AddLetterToWord(letterScripts[i + j], letterScripts[i].horizontalListIndex);
            }
            break;
          }
        }
      }
    }
  }

  void DebugWords()
  {
    DebugConsole.Clear();
    for (int i = 0; i < horizontalWordCrafts.Count; i++)
    {
      DebugConsole.Log(horizontalWordCrafts[i]);
    }
  }

  void GetWords()
  {
    // Starting at -1 makes the first word that startNewWord creates get index 0.
    int wordCount = -1;
    horizontalWordCrafts = new List<string>();
    horizontalWordsLetters = new List<List<Letter>>();
    // The order matters: sort and form rows, clear the old word indexes, then chain letters into
    // words.
    SortLettersHorizontaly();
    ResetWordIndexes();
    CheckHorizontalWords(ref wordCount);
    if (debugWords)
    {
      DebugWords();
    }
  }

  IEnumerator LetterIgnoreAllUpdates(LetterBehaviour letterBehaviour)
  {
    yield return new WaitForSeconds(1f);
    // After one second, sets ignoreAllUpdates on the letter's behaviour.
    letterBehaviour.ignoreAllUpdates = true;
  }

  void LightLetter(Letter letterScript, string stateName, float waitTime, float colorIndex)
  {
    letterScript.LightLetter(waitTime, stateName, colorIndex);
  }

  void DeactivateLights(Letter thisLetter, int i)
  {
    LetterBehaviour thisLetterBehaviour = thisLetter.letterBehaviour;
    GameObject lightObject = null;
    if (thisLetterBehaviour)
    {
      lightObject = thisLetter.letterBehaviour.lightObject;
    }
    if (lightObject)
    {
      // Even values of i switch the letter's light object on and odd values switch it off. Letters
      // without a behaviour or a light object are left unchanged.
      if (i % 2 == 0)
      {
        lightObject.SetActive(true);
      }
      else
      {
        lightObject.SetActive(false);
      }
    }
  }

  public void KeepJustWordsEffectLooping(Letter letterScript, bool condition)
  {
    // Writes the "to_far" animator bool only when it differs from the current value.
    if (letterScript.animator && letterScript.animator.GetBool("to_far") != condition)
    {
      letterScript.animator.SetBool("to_far", condition);
    }
  }

  /// <summary>
  /// Staggers letter j by j times 0.1 seconds, so a four-letter word lights up at 0, 0.1, 0.2 and
  /// 0.3 seconds. The "to_far" bool then matches letterToFar.
  /// </summary>
  public void AnimateLetters(Letter[] wordLetters, string stateName, float wcColorIndex, bool letterToFar)
  {
    for (int j = 0; j < wordLetters.Length; j++)
    {
      LightLetter(wordLetters[j], stateName, j * lightLetterTimeOffset, wcColorIndex);              
      if (letterToFar)
      {
        KeepJustWordsEffectLooping(wordLetters[j], true);
      }
      else
      {
        KeepJustWordsEffectLooping(wordLetters[j], false);
      }         
    }
  }

  /// <summary>
  /// Marks the letters as active for asset aIndex and clears their too-far index, so a letter is
  /// never in both states for an asset at once.
  /// </summary>
  void PassWcIndex(Letter[] wordLetters, int aIndex)
  {
    foreach (Letter letter in wordLetters)
    {     
      letter.horizontalWCIndex = aIndex;
      letter.horizontalWCToFarIndex = -1;      
    }
  }

  /// <summary>
  /// Sets only the too-far index. Callers such as CheckSonarRadiusBounds call it on its own, or
  /// after SwitchWcIndexes has cleared the active index.
  /// </summary>
  void PassWcToFarIndex(Letter[] wordLetters, int aIndex)
  {
     foreach (Letter letter in wordLetters)
    {     
      letter.horizontalWCToFarIndex = aIndex;                
    }
  }

  /// <summary>
  /// Stores the just-word list index and clears the too-far index.
  /// </summary>
  void PassJustWordsHorizontalIndex(Letter[] wordLetters, int jwIndex)
  {
    foreach (Letter letter in wordLetters)
    {      
      letter.justWordsHorizontalIndex = jwIndex;
      letter.horizontalWCToFarIndex = -1;               
    }
  }

  public void PlayWordCraftSound(int soudIndex, Vector3 wcPosition)
  {
    // Plays only after the first scan has finished and only while the word's position is on
    // camera. The clip and volume are chosen by soudIndex on audio source 1.
    if (wordcraftCached && CameraManager.ObjectsInView(wcPosition))
    {
      Sound.ReplaceClipAndPlayAudio(World.audioSources[1], AudioMixer.staticWordCraftSound[soudIndex], AudioMixer.staticWordcraftVolume[soudIndex], false, 0f, true);
    }
  }

  /// <summary>
  /// Clears the animator bool named by stateName and the letter indexes that belong to that state.
  /// Any other state name is only logged. Afterwards the rigidbody becomes dynamic again unless the
  /// letter is absoluteFixed.
  /// </summary>
  public void ResetLetter(Letter letter, string stateName)
  {
    letter.animator.SetBool(stateName, false);
    switch (stateName)
    {
      case "activate":
        letter.horizontalWCIndex = -1;
        letter.horizontalWCToFarIndex = -1;
        break;
      case "justWord":
        letter.justWordsHorizontalIndex = -1;
        letter.horizontalWCToFarIndex = -1;
        break;     
      default:
        Debug.Log("there is no statename named " + stateName + "in WordCraft.ResetLetter");          
        break;
    }
    if (letter.letterBehaviour.thisRigisbody2D && !letter.letterBehaviour.absoluteFixed)
    {
      letter.letterBehaviour.thisRigisbody2D.isKinematic = false;
    }
  }

  /// <summary>
  /// After the wait, clears both the "activate" and "justWord" states. The local behaviour variable
  /// is not used.
  /// </summary>
  public IEnumerator ResetAllAnimations(Letter letterScript, float waitTime)
  {
    yield return new WaitForSeconds(waitTime);
    LetterBehaviour myLetterBehaviour = letterScript.letterBehaviour;
    ResetLetter(letterScript, "activate");
    ResetLetter(letterScript, "justWord");

  }

  /// <summary>
  /// Resets only those letters of word hWci that are currently in the given state, judged by their
  /// index fields.
  /// </summary>
  public void ResetLettersInHorizontalWordsList(string stateName, int hWci)
  {
    for (int j = 0; j < horizontalWordsLetters[hWci].Count; j++)
    {
      if ((horizontalWordsLetters[hWci][j].horizontalWCIndex != -1 && stateName == "activate") ||
          (horizontalWordsLetters[hWci][j].horizontalWCToFarIndex != -1 && stateName == "justWord") ||
          (horizontalWordsLetters[hWci][j].justWordsHorizontalIndex != -1 && stateName == "justWord"))
      {
        ResetLetter(horizontalWordsLetters[hWci][j], stateName);
      }      
    }
  }

  /// <summary>
  /// Scans every letter in the current scan, not just one word, and resets each letter whose state
  /// index equals aIndex.
  /// </summary>
  public void ResetLetters(int aIndex, string stateName)
  {
    for (int j = 0; j < letterScripts.Count; j++)
    {
      if ((letterScripts[j].horizontalWCIndex == aIndex && stateName == "activate") ||
         (letterScripts[j].horizontalWCToFarIndex == aIndex && stateName == "justWord") ||       
         (letterScripts[j].justWordsHorizontalIndex == aIndex && stateName == "justWord"))
      {
        ResetLetter(letterScripts[j], stateName);
      }
      
    }
  }

  IEnumerator LetterActivationState(bool condition, Animator letterAnimator, int letterIndex)
  {
    // The delay comes from the letter's position j in letterScripts, not its position in the word.
    // A letter at index 20 therefore waits 2 seconds.
    yield return new WaitForSeconds(letterIndex*lightLetterTimeOffset);
    letterAnimator.SetBool("activate", condition);
  }

  /// <summary>
  /// Moves every letter that is active for asset aI to the too-far state for aI. Their "activate"
  /// bools turn off with staggered delays.
  /// </summary>
  void SwitchWcIndexes(int aI)
  {
    for (int j = 0; j < letterScripts.Count; j++)
    {
      if (letterScripts[j].horizontalWCIndex == aI)
      {
        letterScripts[j].horizontalWCIndex = -1;  
        letterScripts[j].horizontalWCToFarIndex = aI;
        StartCoroutine(LetterActivationState(false, letterScripts[j].animator, j));
      }      
    }
  }

  /// <summary>
  /// The reverse of SwitchWcIndexes: letters that are too far for aI become active for aI, and
  /// their "justWord" bool is cleared at once.
  /// </summary>
  void SwitchJustWordIndexes(int aI)
  {
    for (int j = 0; j < letterScripts.Count; j++)
    {
      if (letterScripts[j].horizontalWCToFarIndex == aI)
      {
        letterScripts[j].horizontalWCToFarIndex = -1;   //the letters that go to far from the asset
        letterScripts[j].horizontalWCIndex = aI;
        letterScripts[j].animator.SetBool("justWord", false);       
      }      
    }
  }

  /// <summary>
  /// Looks for Assets on the object first, then in its children. Returns null when the asset is
  /// null or destroyed.
  /// </summary>
  static Assets AssetScript(GameObject asset)
  {
    Assets assetScript = null;
    if (asset)
    {
      if (asset.GetComponent<Assets>())
      {
        assetScript = asset.GetComponent<Assets>();
      }
      else
      {
        assetScript = asset.GetComponentInChildren<Assets>();
      }
    }
    return assetScript;
  }

  public void ActivateAsset(GameObject asset, bool condition, string wordCraft, Transform centerLetter)
  {
    Assets assetScript = AssetScript(asset);
    // An empty word means the activation word stored on the asset is used and then cleared.
    // ResetWordCraft relies on this when it deactivates an asset.
    if (wordCraft == string.Empty)
    {
      wordCraft = assetScript.activationWordCraft;
      assetScript.activationWordCraft = string.Empty;
    }
    assetScript.ActivateAsset(condition, wordCraft, centerLetter);
  }

  /// <summary>
  /// Every call instantiates a new sonar and overwrites the stored animator and script for aI.
  /// Earlier sonars are no longer referenced here.
  /// </summary>
  void InstantiateWcSonar(Vector3 wordCenter, int aI)
  {
    GameObject instantiatedSonar = Instantiate(wordcraftSonarPrefab, wordCenter, Quaternion.identity);
    wcSonarAnimators[aI] = instantiatedSonar.GetComponent<Animator>();
    wcSonarScripts[aI] = instantiatedSonar.GetComponent<Sonar>();
  }

  /// <summary>
  /// x is the first letter's x plus half the straight-line distance from the first letter to the
  /// last, and y is the first letter's y. Letters at (2,1) and (6,1) give (4,1,0). If the heights
  /// differ, the Euclidean distance counts: (0,0) and (3,4) give a distance of 5 and a centre x of
  /// 2.5. The result is zero if either end transform is missing.
  /// </summary>
  public static Vector3 WordCenter(int hWcI)
  {
    Vector3 wordCenter = Vector3.zero;
    if (horizontalWordsLetters[hWcI][0].thisTransform && horizontalWordsLetters[hWcI][horizontalWordsLetters[hWcI].Count - 1].thisTransform)
    {
      float wordDistance = Vector3.Distance(horizontalWordsLetters[hWcI][0].thisTransform.position, horizontalWordsLetters[hWcI][horizontalWordsLetters[hWcI].Count - 1].thisTransform.position);
      wordCenter = new Vector3(horizontalWordsLetters[hWcI][0].thisTransform.position.x + wordDistance * 0.5f, horizontalWordsLetters[hWcI][0].thisTransform.position.y, 0f);
    }
    return wordCenter;
  }

  /// <summary>
  /// Returns 0 when the asset no longer exists. The callers in this class check the asset before
  /// using the distance.
  /// </summary>
  float DistanceToAsset(int hWcI, int aI)
  {
    float distance = 0f;
    if (staticWCAssets[aI])
    {
      distance = Vector3.Distance(WordCenter(hWcI), staticWCAssets[aI].transform.position);
    }
    return distance;
  }

  bool KeepWordCraftAnimation(string wordCraft)
  {
    bool keepAnimation = false;
    // Only "escape" keeps its animation. CheckSonarRadiusBounds then runs the special handling and
    // takes the letters out of word crafting.
    switch (wordCraft)
    {
      case "escape":
        keepAnimation = true;
        break;      
      default:
        break;
    }
    return keepAnimation;
  }

  /// <summary>
  /// Freezes the letter (kinematic, no gravity, fixed) and sets its colliders from
  /// disableColliders. It then nests masterTransform under originalParent and originalParent under
  /// the container slot. If the hero is touching this letter, the hero lets go of it. With
  /// lerpToContainerCenter set, the letter moves to the slot at speed 2.
  /// </summary>
  void ParentLetterToContainer(LetterBehaviour myLetterBehaviour, Transform container, bool lerpToContainerCenter, bool disableColliders = false)
  {
    myLetterBehaviour.letterIsInAnimationContainer = true;
    myLetterBehaviour.keepOriginalParent = true;
    myLetterBehaviour.absoluteFixed = true;
    myLetterBehaviour.thisRigisbody2D.isKinematic = true;
    myLetterBehaviour.thisRigisbody2D.gravityScale = 0f;
    myLetterBehaviour.forceKinematic = true;
    myLetterBehaviour.enableColliders = !disableColliders;
    myLetterBehaviour.letterScript.masterTransform.parent = myLetterBehaviour.originalParent;
    myLetterBehaviour.originalParent.parent = container;
    if (myLetterBehaviour.thisTransform == World.letterBeingTouched)
    {
      myHeroController.ClearLetter();
    }
    if (lerpToContainerCenter)
    {
      ConfigureLetterLerp(myLetterBehaviour, container, 2f);
    }	
  }

  void ParentLettersToAnimationContainers(int hWcI, Transform floatingContainer, bool lerpToAnimationContainer, bool disableColliders = false)
  {
    for (int i = 0; i < horizontalWordsLetters[hWcI].Count; i++)
    {
      // The container must hold one slot per letter at GetChild(0).GetChild(i).GetChild(0), or
      // GetChild throws.
      ParentLetterToContainer(horizontalWordsLetters[hWcI][i].letterBehaviour, floatingContainer.GetChild(0).GetChild(i).GetChild(0), lerpToAnimationContainer, disableColliders);
    }
  } 

  /// <summary>
  /// Spawns the "Escape_Float_Container" at the word centre, registers it in
  /// World.additionalGameObjects, parents the letters to it with colliders disabled and without a
  /// lerp, then triggers its animation.
  /// </summary>
  void FloatingLoopHole(int hWcI)
  { 
    GameObject floatingContainer = Instantiate(SpecialPrefabs.staticSpecialPrefabs["Escape_Float_Container"], WordCenter(hWcI), Quaternion.identity);
    World.additionalGameObjects.Add(floatingContainer);
    ParentLettersToAnimationContainers(hWcI, floatingContainer.transform, false, true);
    Animator floatingContainerAnimator = floatingContainer.GetComponentInChildren<Animator>();
    floatingContainerAnimator.SetTrigger("activate");
  }

  /// <summary>
  /// Sets both fixed flags on each letter. Other code reads them: AllLettersConditionsApply leaves
  /// these letters out of packing, and ResetLetter no longer makes them dynamic.
  /// </summary>
  public void FixLetters(Letter[] letters)
  {
    foreach (Letter letter in letters)
    {
      letter.fixedLetter = true;
      letter.letterBehaviour.absoluteFixed = true;
    }
  }

  /// <summary>
  /// Writes the same special index into every letter. With buildingMonster set, the letter
  /// behaviours are also flagged.
  /// </summary>
  public void DefineSpecialLetterWordCraftIndex(Letter [] letters, int thisSpecialWcIndex, bool buildingMonster)
  {
    foreach(Letter letter in letters)
    {
      letter.horizontalWCIndex = thisSpecialWcIndex;
      if (buildingMonster)
      {
        letter.letterBehaviour.buildingMonster = true;
      }
    }
  }

  /// <summary>
  /// Moves the letter to the world origin and makes it kinematic after the wait, unless its lie
  /// build has failed in the meantime.
  /// </summary>
  IEnumerator PositionToZero(Letter letter, float waitTime)
  {
    yield return new WaitForSeconds(waitTime);
    LetterBehaviour letterBehaviour = letter.letterBehaviour;
    if (!letterBehaviour.GetBuildingLieFailed())
    {
      letter.masterTransform.position = Vector3.zero;
      letter.letterBehaviour.thisRigisbody2D.isKinematic = true;
    }
  }

  /// <summary>
  /// Records the start position and target, then switches on the letter behaviour's lerp. The
  /// actual movement happens in LetterBehaviour.
  /// </summary>
  void ConfigureLetterLerp(LetterBehaviour myLetterBehaviour, Transform lerpToTransform, float speed)
  {
    myLetterBehaviour.startPosition = myLetterBehaviour.thisTransform.position;
    myLetterBehaviour.definedPositionTransform = lerpToTransform;
    myLetterBehaviour.lerpToDefinedPositionSpeed = speed;
    myLetterBehaviour.lerpToDefinedPosition = true;
  }

  /// <summary>
  /// For each letter: lerp to its slot at speed 2, clear its animations and hide its sprite at 1.4
  /// seconds, then disable its colliders and move it to the origin at 1.8 seconds.
  /// </summary>
  void ConfigureLieLetters(Letter [] letters, Transform [] lerpToPositions)
  { 
    for (int i = 0; i < letters.Length; i++)
    {
      LetterBehaviour myLetterBehaviour = letters[i].letterBehaviour;
      ConfigureLetterLerp(myLetterBehaviour, lerpToPositions[i], 2f);
      StartCoroutine(ResetAllAnimations(letters[i], 1.4f));
      StartCoroutine(myLetterBehaviour.EnableLetterSprite(false, 1.4f));
      StartCoroutine(EnableLetterColliders(myLetterBehaviour, false, 1.8f));
      StartCoroutine(PositionToZero(letters[i], 1.8f));     
    }     
  }

  void ConfigureLettersLerp(Letter [] letters, Transform [] lerpToPositions, float lerpSpeed)
  {
    for (int i = 0; i < letters.Length; i++)
    {
      LetterBehaviour myLetterBehaviour = letters[i].letterBehaviour;
      ConfigureLetterLerp(myLetterBehaviour, lerpToPositions[i], lerpSpeed);
    }      
  }

  /// <summary>
  /// True when any letter of the word is locked for monster crafting. BuildMonster then does
  /// nothing.
  /// </summary>
  bool MonsterCraftingLocked(Letter [] monsterLetters)
  {
    bool monsterLocked = false;
    for (int i = 0; i < monsterLetters.Length; i++)
    {
      if (monsterLetters[i].letterBehaviour.monsterCraftingLocked)
      {
        monsterLocked = true;  
        break;
      }
    }
    return monsterLocked;
  }

  /// <summary>
  /// Tags the letters with special index 100 and the monster flag, clears any just-word state in
  /// the word, and lights the letters with colour 0.5. Sound 0 plays at the word centre.
  /// </summary>
  void WordcraftMonsterLetters(Letter [] monsterLetters, int hWcI)
  {
    DefineSpecialLetterWordCraftIndex(monsterLetters, specialIndexes[SpecialWcEnum.specialWcIndex], true); 
    ResetLettersInHorizontalWordsList("justWord", hWcI);
    AnimateLetters(monsterLetters, "activate", 0.5f, false);
    PlayWordCraftSound(0, WordCenter(hWcI));
  }

  Vector3 SetMonsterPosition(Vector3 position, Vector2 offset)
  {
    position.x += offset.x;
    position.y += offset.y;
    return position;
  }

  /// <summary>
  /// The monster starts inactive and is registered to be destroyed on death. If it has a
  /// MovingPlatformParenting component, that component is initialised before activation.
  /// </summary>
  GameObject InstantiateInactiveMonsterBuildUp(UnityEngine.Object prefab, Vector3 position)
  {
    GameObject monster = Instantiate(prefab, position, Quaternion.identity) as GameObject;
    World.destroyOnDeathAdditionalGameObjects.Add(monster);
    monster.SetActive(false);
    if (monster.GetComponent<MovingPlatformParenting>())
    {
      monster.GetComponent<MovingPlatformParenting>().IniTialize();
    }
    return monster;
  }

  /// <summary>
  /// Needs at least two letters: the monster is placed at the second letter, lowered by half that
  /// letter's scale. A hate monster found in the scene is told about the build. The letters then
  /// lerp into the lie's animated letter slots, and ActivateLie finishes the build 1.4 seconds
  /// later.
  /// </summary>
  void InstantiateLie(Letter [] lieLetters)
  {
    HateMonster hateMonsterScript = SearchForHate();
    GameObject lieMonster = InstantiateInactiveMonsterBuildUp(SpecialPrefabs.staticSpecialPrefabs["Lie_Monster_WC"], SetMonsterPosition(lieLetters[1].masterTransform.position, new Vector2(0f, -lieLetters[1].letterBehaviour.halfscale.y)));  
    if(hateMonsterScript != null)
    {
      hateMonsterScript.BuildingLieEvent(lieMonster);
    }
    Lie lieMonsterScript = lieMonster.GetComponent<Lie>();
    lieMonsterScript.justMonsterSprites.SetActive(false);
    for (int i = 0; i < lieLetters.Length; i++)
    {
      LetterBehaviour myLetterBehaviour = lieLetters[i].letterBehaviour;
      myLetterBehaviour.SetBuildingLieFailed(false);
      myLetterBehaviour.SetShouldBePartOfLie(true);
    }

    ConfigureLettersLerp(lieLetters, lieMonsterScript.lieAnimatedLetters, 2f);
    StartCoroutine(ActivateLie(lieMonster, lieMonsterScript, 1.4f, hateMonsterScript, lieLetters));

  }

  /// <summary>
  /// Activates the monster, then at once clears the animations, sprites and colliders of the
  /// letters. The letters move to the origin waitTime + 0.4 seconds later.
  /// </summary>
  void ActivateMonster(float waitTime, GameObject monster, Letter [] wsletters)
  {
    monster.SetActive(true);
    for (int i = 0; i < wsletters.Length; i++)
    {
      LetterBehaviour myLetterBehaviour = wsletters[i].letterBehaviour;
      StartCoroutine(ResetAllAnimations(wsletters[i], 0f));
      StartCoroutine(myLetterBehaviour.EnableLetterSprite(false, 0f));
      StartCoroutine(EnableLetterColliders(myLetterBehaviour, false, 0));
      StartCoroutine(PositionToZero(wsletters[i], waitTime+0.4f));
    }
  }

  /// <summary>
  /// The letters start lerping into the build-up's letter slots at once, and the monster is
  /// activated after the given seconds. For a mirrored build-up, when the hero is left of the spawn
  /// x, the "mirrowed" bool is set on every animator and the animation events are told the spawn is
  /// mirrored.
  /// </summary>
  IEnumerator ActivateBuildUpinSeconds(float seconds, GameObject monsterBuildUp, Letter [] wsletters, float instantiationPosition, bool hasMirrowedBuildUp)
  {
    ConfigureLettersLerp(wsletters, monsterBuildUp.GetComponent<MonsterBuildUp>().buildUpLetters, 2f); 
    yield return new WaitForSeconds(seconds);
    ActivateMonster(seconds, monsterBuildUp, wsletters);
    SimpleAnimationEvents myAnimationEvents = monsterBuildUp.GetComponentInChildren<SimpleAnimationEvents>();

    myAnimationEvents.doNotReplaceInstantiationAsset = true;
    if (hasMirrowedBuildUp)
    {
      
      if (myHeroController.thisTransform.position.x < instantiationPosition)
      {
        Animator [] animators = monsterBuildUp.GetComponentsInChildren<Animator>();
        for (int i = 0; i < animators.Length; i++)
        {
          animators[i].SetBool("mirrowed", true);
        }
        myAnimationEvents.mirrowedInstantiation = true;
      }
    }
  }

  void InstantiateMonsterBuildUp(string prefabName, Vector3 position, Letter [] monsterLetters, bool hasMirrowedBuildup)
  {
    GameObject monsterBuildUp = InstantiateInactiveMonsterBuildUp(SpecialPrefabs.staticSpecialPrefabs[prefabName], position);
    StartCoroutine(ActivateBuildUpinSeconds(1.4f, monsterBuildUp, monsterLetters, position.x, hasMirrowedBuildup));
  } 

  /// <summary>
  /// Spawn positions: hate uses letter 2 raised by half its scale, doom uses letter 1 shifted by
  /// (1, -half scale), fear uses letter 1 shifted by (1, 0). A word must therefore have at least
  /// three letters for "hate" and two for "doom" and "fear". After spawning, the letters leave word
  /// crafting and move to layer 9.
  /// </summary>
  void BuildMonster(string wordCraft, int hWcI)
  {
    Letter [] monsterLetters = horizontalWordsLetters[hWcI].ToArray();      
    if (!MonsterCraftingLocked(monsterLetters))
    {
      WordcraftMonsterLetters(monsterLetters, hWcI);
      switch (wordCraft)
      {
        case "lie":
        InstantiateLie(monsterLetters);        
        break; 
        case "hate":
        InstantiateMonsterBuildUp("HATE_BUILDUP", SetMonsterPosition(monsterLetters[2].masterTransform.position, new Vector2(0f, monsterLetters[2].letterBehaviour.halfscale.y)), monsterLetters, false);
        break;
        case "doom":
        InstantiateMonsterBuildUp("DOOM_BUILDUP", SetMonsterPosition(monsterLetters[1].masterTransform.position, new Vector2(1f, -monsterLetters[1].letterBehaviour.halfscale.y)), monsterLetters, true);
        break;
        case "fear":
        InstantiateMonsterBuildUp("FEAR_BUILDUP", SetMonsterPosition(monsterLetters[1].masterTransform.position, new Vector2(1f, 0f)), monsterLetters, true);
        break;
        default:       
        break;        
      }
      RemoveLettersFromWordCraft(hWcI, false, 0f, true);         
    }       
  }

  /// <summary>
  /// After the wait, the lie is enabled and one frame passes. If any letter has been destroyed by
  /// then, the monster is disabled and every letter is returned to normal play on layer 10, flagged
  /// as a failed lie. Otherwise the letters are hidden and the lie enters its build-up, with
  /// colliders enabled 0.62 seconds later. The hate monster's buildingLie flag is cleared in both
  /// cases.
  /// </summary>
  IEnumerator ActivateLie(GameObject lieMonster, Lie lieScript, float waitTime, HateMonster hateMonsterScript, Letter [] lieLetters)
  { 
    yield return new WaitForSeconds(waitTime);
    lieMonster.SetActive(true);
    yield return new WaitForEndOfFrame();
    bool toLate = false;
    for (int i = 0; i < lieLetters.Length; i++)
    { 
      LetterBehaviour myLetterBehaviour = lieLetters[i].letterBehaviour;
      if (myLetterBehaviour.letterDestroyed)
      {
        lieMonster.SetActive(false);
        toLate = true;
        break;
      }
    }
    if (!toLate)
    {
      for (int i = 0; i < lieLetters.Length; i++)
      {
        LetterBehaviour myLetterBehaviour = lieLetters[i].letterBehaviour;
        StartCoroutine(ResetAllAnimations(lieLetters[i], 0f));     
        StartCoroutine(myLetterBehaviour.EnableLetterSprite(false, 0f));
        StartCoroutine(EnableLetterColliders(myLetterBehaviour, false, 0f));
        StartCoroutine(PositionToZero(lieLetters[i], waitTime+0.4f));
      }
      lieScript.enableColliders = false;
      lieMonster.GetComponent<Rigidbody2D>().isKinematic = true;
      lieScript.GoToBuildUp();
      if (!lieScript.lieDied)
      {
        lieScript.justMonsterSprites.SetActive(true);
      }
      StartCoroutine(lieScript.EnableAllColliders(true, 0.62f, false));
      yield return new WaitForSeconds(waitTime + 0.2f);
      if (lieMonster)
      {
        lieMonster.tag = "lie_monster";
      }
      yield return new WaitForSeconds(waitTime + 1.8f);        
    }
    else
    {
      for (int i = 0; i < lieLetters.Length; i++)
      {
        LetterBehaviour myLetterBehaviour = lieLetters[i].letterBehaviour;
        StartCoroutine(ResetAllAnimations(lieLetters[i], 0f));      
        myLetterBehaviour.SetBuildingLieFailed(true);
        myLetterBehaviour.letterScript.fixedLetter = false;
        myLetterBehaviour.letterScript.letterBehaviour.absoluteFixed = false;
        myLetterBehaviour .definedPositionTransform = null;
        myLetterBehaviour.buildingMonster = false;
        myLetterBehaviour.SetShouldBePartOfLie(false);
        myLetterBehaviour.forceKinematic = false;
        myLetterBehaviour.letterScript.addLetterToWc = true;
        myLetterBehaviour.letterScript.AddLetterToWC();
        myLetterBehaviour.letterScript.masterTransform.gameObject.layer = 10;
        Debug.Log("building lie failed");
      }
    }
    if (hateMonsterScript)
    {
      hateMonsterScript.buildingLie = false;
    }    
  }

  /// <summary>
  /// Sets buildingLie on every HateMonster found among objects tagged "monster", but returns only
  /// the last one found, or null.
  /// </summary>
  HateMonster SearchForHate()
  { 
    HateMonster hateMonsterScript = null;
    GameObject[] monsters = GameObject.FindGameObjectsWithTag("monster");
    if (monsters != null)
    {
      for (int i = 0; i < monsters.Length; i++)
      {
        if (monsters[i].GetComponent<HateMonster>())
        {
          hateMonsterScript = monsters[i].GetComponent<HateMonster>();
          hateMonsterScript.buildingLie = true;
        }
      }
    }
    return hateMonsterScript;
  }

  /// <summary>
  /// True when any enabled golden sonar collider overlaps the first trigger of any letter in the
  /// word. The break only leaves the inner loop, which does not change the result.
  /// </summary>
  bool LettersIntersectGoldenWordCraft(int hWcI)
  {
    bool sonarIntersects = false;
    for (int i = 0; i < goldenSonars.Length; i++)
    {
      if (goldenSonarColliders[i].enabled)
      {
        for (int j = 0; j < horizontalWordsLetters[hWcI].Count; j++)
        {
          if (goldenSonarColliders[i].bounds.Intersects(horizontalWordsLetters[hWcI][j].wcTriggers[0].bounds))
          {
            sonarIntersects = true;
            break;
          }
        }
      }      
    }
    return sonarIntersects;
  }

  void PassWcIndexToLetter(Letter letter)
  {
    // Gives the letter special index 100 and clears its too-far index.
    letter.horizontalWCIndex = specialIndexes[SpecialWcEnum.specialWcIndex];
    letter.horizontalWCToFarIndex = -1;
  }

  /// <summary>
  /// Triggers the container animation, then for each letter i: mark it special, light it with a
  /// 0.1-second stagger, and parent it to slot i. By default the letter is also taken out of word
  /// crafting after the given offset. From one second later on it ignores updates.
  /// </summary>
  public void WordCraftAndParentToAnimationContainers(GameObject animationContainer, int hWcI, float removeFromWCTimeOffset, bool lerpToAnimationContainers, bool disableColliders, bool removeFromWC = true)
  {
    Animator animationContainerAnimator = animationContainer.GetComponentInChildren<Animator>();
    animationContainerAnimator.SetTrigger("activate");
    for (int i = 0; i < horizontalWordsLetters[hWcI].Count; i++)
    {
      PassWcIndexToLetter(horizontalWordsLetters[hWcI][i]);
      LightLetter(horizontalWordsLetters[hWcI][i], "activate", i * lightLetterTimeOffset, 0f);
      ParentLetterToContainer(horizontalWordsLetters[hWcI][i].letterBehaviour, animationContainer.transform.GetChild(0).GetChild(i).GetChild(0), lerpToAnimationContainers);
      if (removeFromWC) RemoveLetterFromWordCraft(horizontalWordsLetters[hWcI][i], disableColliders, removeFromWCTimeOffset, false);
      StartCoroutine(LetterIgnoreAllUpdates(horizontalWordsLetters[hWcI][i].letterBehaviour));
    }    
  }

  /// <summary>
  /// Spawns the named special prefab at the word centre under the world's spawn parent and
  /// registers it in World.additionalGameObjects.
  /// </summary>
  GameObject AnimationContainer(int hWcI, string specialAssetsDictionaryString)
  {
    GameObject animationContainer = Instantiate(SpecialPrefabs.staticSpecialPrefabs[specialAssetsDictionaryString], WordCenter(hWcI), Quaternion.identity);
    animationContainer.transform.parent = worldScript.spawnParent;
    World.additionalGameObjects.Add(animationContainer);
    return animationContainer;
  }

  /// <summary>
  /// Stops each letter's parent object from being reset or destroyed on death: its instantiation
  /// index becomes -1 and it is removed from World.destroyOnDeathAdditionalGameObjects.
  /// </summary>
  void AvoidResetOnDeath(int hWcI)
  {
    for (int i = 0; i < horizontalWordsLetters[hWcI].Count; i++)
    {
      InstantiationValuesManager instantiationValuesManager = horizontalWordsLetters[hWcI][i].letterBehaviour.originalParent.GetComponent<InstantiationValuesManager>();
      instantiationValuesManager.instantiationIndex = -1;
      instantiationValuesManager.resetOnDeath = false;
      World.destroyOnDeathAdditionalGameObjects.Remove(horizontalWordsLetters[hWcI][i].letterBehaviour.originalParent.gameObject);      
    }
  }

  void SwitchSpecialWordCrafts(string wordCraft, int hWcI)
  {
    // "escape" and "rain" act only in one chapter and segment each. "lie" and the other monster
    // words fix the letters and build the monster wherever they are crafted.
    switch (wordCraft)
    {
      case "escape":
      if (Menu.chapterNumber == 1 && Menu.segmentNumber == 8)
      {              
        FixLetters(horizontalWordsLetters[hWcI].ToArray());
        FloatingLoopHole(hWcI);
      }
      break;
      case "rain":
      if (Menu.chapterNumber == 2 && Menu.segmentNumber == 10)
      {                
        FixLetters(horizontalWordsLetters[hWcI].ToArray());
        GameObject animationContainer = AnimationContainer(hWcI, "Rain_Cloud_CH_2");
        AvoidResetOnDeath(hWcI);
        WordCraftAndParentToAnimationContainers(animationContainer, hWcI, 0.3f, true, true, true);
      }
      break;
      case "lie":
      FixLetters(horizontalWordsLetters[hWcI].ToArray());
      BuildMonster(wordCraft, hWcI);
      break;
      case "hate":
      case "doom":
      case "fear":
      FixLetters(horizontalWordsLetters[hWcI].ToArray());
      BuildMonster(wordCraft, hWcI);
      break;      
      default:    
      break;    
    }      
  }
 
  IEnumerator EnableLetterColliders(LetterBehaviour thisLetterBehaviour, bool condition, float waitTime)
  {
    yield return new WaitForSeconds(waitTime);
    // A letter whose lie build has failed keeps its colliders, whatever condition was requested.
    if(!thisLetterBehaviour.GetBuildingLieFailed())
    { 
      thisLetterBehaviour.enableColliders = condition;
    }
  }

  /// <summary>
  /// Removes the letter from word crafting for good: fixed and kinematic, every word-craft trigger
  /// disabled, and its word index cleared. Colliders can be disabled after a delay, and the object
  /// can move to layer 9.
  /// </summary>
  void RemoveLetterFromWordCraft(Letter letter, bool disableColliders, float disbleColliderTimeOffset, bool changeLayerToGround)
  {
    LetterBehaviour letterBehaviour = letter.letterBehaviour;
    letterBehaviour.absoluteFixed = true;
    if(disableColliders) StartCoroutine(EnableLetterColliders(letterBehaviour, false, disbleColliderTimeOffset));
    if (changeLayerToGround)  letter.masterTransform.gameObject.layer = 9;
    letterBehaviour.thisRigisbody2D.isKinematic = true;
    letterBehaviour.forceKinematic = true;
    letter.RemoveFromWCForEver();
    foreach (BoxCollider2D wcTrigger in letter.wcTriggers)
    {
      wcTrigger.enabled = false;
    }     
    letter.horizontalListIndex = -1;
  }

  public void ResetHorizontalListIndexes(int hwci)
  {
    for (int j = 0; j < horizontalWordsLetters[hwci].Count; j++)
    {
      horizontalWordsLetters[hwci][j].horizontalListIndex = -1;
    }
  }

  /// <summary>
  /// Applies RemoveLetterFromWordCraft to every letter of word hwcI with the same options.
  /// </summary>
  public void RemoveLettersFromWordCraft(int hwcI, bool disableColliders, float disbleColliderTimeOffset, bool changeLayerToGround)
  {
    foreach (Letter letter in horizontalWordsLetters[hwcI])
    {
      RemoveLetterFromWordCraft(letter, disableColliders, disbleColliderTimeOffset, changeLayerToGround);
    }
  }

  bool SonarIntersectsObject()
  {
    return false;
  }

  /// <summary>
  /// True when the shared sonar collider's bounds overlap the bounds of any volume trigger. An
  /// empty array gives false.
  /// </summary>
  bool SonarColliderIntersects(Collider2D[] assetVolumeTriggers)
  {
    bool intersects = false;
    foreach (Collider2D volTrigger in assetVolumeTriggers)
    {
      if (sonarCollider.bounds.Intersects(volTrigger.bounds))
      {
        intersects = true;
        break;
      }
    }
    return intersects;
  }

  /// <summary>
  /// Moves the shared sonar collider to the word centre, then tests the asset. If it has a
  /// WCDistanceTrigger with volume triggers, bounds overlap decides. Otherwise the word centre must
  /// be within 25 units of the asset; a centre 20 units away counts as reaching it. A missing asset
  /// gives false.
  /// </summary>
  bool DoesSonarIntersectsAsset(int hWcI, int aI)
  {
    bool intersects = false;
    if (sonarColliderTransform.position != WordCenter(hWcI))
    {
      sonarColliderTransform.position = WordCenter(hWcI);
    }
    if (staticWCAssets[aI])
    {
      WCDistanceTrigger wcDistanceTriggerScript = staticWCAssets[aI].GetComponent<WCDistanceTrigger>();
      if (wcDistanceTriggerScript)
      {
        Collider2D [] volTriggers = wcDistanceTriggerScript.volumeTriggers;
        if (volTriggers.Length > 0)
        {
          if (SonarColliderIntersects(volTriggers)) intersects = true;
        }
        else if (DistanceToAsset(hWcI, aI) <= sonarRadius) intersects = true; 
      }
      else if (DistanceToAsset(hWcI, aI) <= sonarRadius) intersects = true;      
    }
    return intersects;
  }
  
  void PlayWordToFarSound(Vector3 wcPosition)
  {
    // Plays clip 3, the too-far sound, only when the word is on camera.
    if (CameraManager.ObjectsInView(wcPosition))
    {
      Sound.ReplaceClipAndPlayAudio(World.audioSources[1], AudioMixer.staticWordCraftSound[3], AudioMixer.staticWordcraftVolume[3], false, 0f, true);
    }
  }

  /// <summary>
  /// Within range: activate the asset with the word and the middle letter (Count/2, so index 2 for
  /// both four- and five-letter words), light the letters, play the current sound and record the
  /// asset index. "escape" then also runs its special handling and leaves word crafting. Out of
  /// range: loop the just-word animation, record the too-far index and play the too-far sound.
  /// </summary>
  void CheckSonarRadiusBounds(bool doesSonarIntersectAsset, int hWcI, int aI, string wordCraft)
  {
    if (staticWCAssets[aI])
    {     
      if (doesSonarIntersectAsset )
      {
        ActivateAsset(staticWCAssets[aI], true, horizontalWordCrafts[hWcI], horizontalWordsLetters[hWcI][horizontalWordsLetters[hWcI].Count/2].masterTransform);
        AnimateLetters(horizontalWordsLetters[hWcI].ToArray(), "activate", 0f, false);
        PlayWordCraftSound(wcAudioIndex, WordCenter(hWcI));
        PassWcIndex(horizontalWordsLetters[hWcI].ToArray(), aI);
        if (KeepWordCraftAnimation(wordCraft))
        {
          SwitchSpecialWordCrafts(wordCraft, hWcI);        
          RemoveLettersFromWordCraft(hWcI, true, 1f, false);
        }
      }
      else
      {        
        AnimateLetters(horizontalWordsLetters[hWcI].ToArray(), "justWord", 0f, true);  
        PassWcToFarIndex(horizontalWordsLetters[hWcI].ToArray(), aI);
        PlayWordToFarSound(WordCenter(hWcI));      
      }  
    }
  }

  /// <summary>
  /// Switch from active to too far: the letters change state, the asset is deactivated, and a new
  /// sonar is created at the word centre in its "to_far" state.
  /// </summary>
  void GotoJustWords(int hWcI,int aI)
  {
    SwitchWcIndexes(aI);
    AnimateLetters(horizontalWordsLetters[hWcI].ToArray(), "justWord", 0f, true);
    ActivateAsset(staticWCAssets[aI], false, horizontalWordCrafts[hWcI], horizontalWordsLetters[hWcI][horizontalWordsLetters[hWcI].Count/2].masterTransform);
    InstantiateWcSonar(WordCenter(hWcI), aI);
    wcSonarAnimators[aI].SetBool("to_far", true);
    PlayWordToFarSound(WordCenter(hWcI));
  }  

  /// <summary>
  /// Switch from too far to active. It uses the sonar animator already stored for aI, so a sonar
  /// must have been created for this asset earlier.
  /// </summary>
  void GotoWordCraft(int hWcI, int aI)
  {
    SwitchJustWordIndexes(aI);    
    AnimateLetters(horizontalWordsLetters[hWcI].ToArray(), "activate", 0f, false);
    ActivateAsset(staticWCAssets[aI], true, horizontalWordCrafts[hWcI], horizontalWordsLetters[hWcI][horizontalWordsLetters[hWcI].Count/2].masterTransform);
    wcSonarAnimators[aI].SetBool("to_far", false);
    PlayWordCraftSound(wcAudioIndex, WordCenter(hWcI));
  }

  /// <summary>
  /// Does nothing unless the asset is activated. It deactivates the asset, clears the asset's word,
  /// word index, first letter and word count, resets the letters in both states for aI, and puts
  /// any sonar into its "no_wc" state.
  /// </summary>
  public void ResetWordCraft(int aI)
  {
    if (wcActivated[aI])
    {
      wcActivated[aI] = false;
      if (staticWCAssets[aI])
      {
        ActivateAsset(staticWCAssets[aI], false, string.Empty, null);
        Assets assetScript = AssetScript(staticWCAssets[aI]);
        assetScript.usedWcWord = string.Empty;
        assetScript.hWcI = -1;
        assetScript.firstWCLetter = null;
        assetScript.wordcraftedWordsCount = -1;
      }
      ResetLetters(aI, "activate");
      ResetLetters(aI, "justWord");     
      if (wcSonarAnimators[aI])
      {
        wcSonarAnimators[aI].SetBool("no_wc", true);
      }
      if (wcSonarScripts[aI])
      {
        wcSonarScripts[aI].ResetHWcI();
      }
    }
  }

  /// <summary>
  /// Sends "no_wc" to every stored sonar and clears its word index. Empty slots are skipped.
  /// </summary>
  public void ResetAllWcSonars()
  {
    for (int i = 0; i < wcSonarAnimators.Length; i++)
    {
      if (wcSonarAnimators[i])
      {
        wcSonarAnimators[i].SetBool("no_wc", true);
        wcSonarScripts[i].ResetHWcI();
      }
    }
  }

  bool WordCraftIsMonster(string myWordcraft)
  {
    bool isMonster = false;
    for (int i = 0; i < monsterWordcrafts.Length; i++)
    {
      if (myWordcraft == monsterWordcrafts[i])
      {
        isMonster = true;
        break;
      }
    }
    return isMonster;
  }

  /// <summary>
  /// Clears just-word state 200 from letters that are in no word. Letters inside a word are cleared
  /// too, unless the word is in monsterWordcrafts.
  /// </summary>
  void ResetGoldenJwIndexes()
  {
    for (int i = 0; i < letterScripts.Count; i++)
    {
      if (letterScripts[i].horizontalListIndex == -1)
      {
        if (letterScripts[i].justWordsHorizontalIndex == specialIndexes[SpecialWcEnum.goldenJwIndex]/*200*/)
        {
          ResetLetter(letterScripts[i], "justWord");
        }
      }
      else if (letterScripts[i].horizontalListIndex != -1)
      {
        if (!WordCraftIsMonster(horizontalWordCrafts[letterScripts[i].horizontalListIndex]) && letterScripts[i].justWordsHorizontalIndex == specialIndexes[SpecialWcEnum.goldenJwIndex]/*200*/)
        {
          ResetLetter(letterScripts[i], "justWord");
        }
      }
    }
  }

  /// <summary>
  /// Uses the same rule and the same index 200 as ResetGoldenJwIndexes.
  /// </summary>
  void ResetWhiteBubbleJwIndexes()
  {
    for (int i = 0; i < letterScripts.Count; i++)
    {
      if (letterScripts[i].horizontalListIndex == -1)
      {
        if (letterScripts[i].justWordsHorizontalIndex == specialIndexes[SpecialWcEnum.goldenJwIndex]/*200*/)
        {
          ResetLetter(letterScripts[i], "justWord");
        }
      }
      else if (letterScripts[i].horizontalListIndex != -1)
      {
        if (!WordCraftIsMonster(horizontalWordCrafts[letterScripts[i].horizontalListIndex]) && letterScripts[i].justWordsHorizontalIndex == specialIndexes[SpecialWcEnum.goldenJwIndex]/*200*/)
        {
          ResetLetter(letterScripts[i], "justWord");
        }
      }
    }
  }

  /// <summary>
  /// True only when the asset is already bound to a different word and this word's centre is
  /// horizontally closer than the recorded distance. With the asset at x 10 and a recorded distance
  /// of 4, a word centred at x 12 is 2 away and counts as closer.
  /// </summary>
  private bool WordIsCloser(int hWcI, Assets assetScript){
    bool wordIsCloser = false;
    if(assetScript.hWcI != -1){
      float assetPosition = assetScript.thisTransform.position.x;
      if(assetScript.hWcI != hWcI){
        if(Mathf.Abs(assetPosition - WordCenter(hWcI).x) < assetScript.distanceToWcWord)
          wordIsCloser = true;
      }
    }
    return  wordIsCloser;
  }

  /// <summary>
  /// Adds one to the asset's counter for each word in this scan equal to the asset's first word.
  /// </summary>
  void SetWordCountForAsset(Assets assetScript, int aI){
    for(int j = 0; j < horizontalWordCrafts.Count; j++){
      if(horizontalWordCrafts[j] == assetScript.wordCraftWords[0])
        wordcraftedCountForEveryAsset[aI]++;
    }
  }

  /// <summary>
  /// True when the word equals the asset's current word but starts with a different letter, meaning
  /// a second copy of that word.
  /// </summary>
  bool SameWordTwice(Assets assetScript, int hWcI){
    return ( horizontalWordCrafts[hWcI] == assetScript.wordCraftWords[0] && (horizontalWordsLetters[hWcI][0] != assetScript.firstWCLetter) );
  }

  /// <summary>
  /// Destroys each letter of the word after 2 seconds and removes it from word crafting for good.
  /// </summary>
  void DestroySecondWordLetters(int hWcI)
  {
    Debug.Log("DestroySecondWordLetters");
    for(int i = 0 ;  i < horizontalWordsLetters[hWcI].Count ; ++i)
    {
      horizontalWordsLetters[hWcI][i].letterBehaviour.DestroyLetter(2f, "destroy", null);
      horizontalWordsLetters[hWcI][i].RemoveFromWCForEver();           
    }
  }

  bool IsHeavySolidSegment()
  {
    return Menu.chapterNumber == 3 && Menu.segmentNumber == 3;
  }

  /// <summary>
  /// Returns true when word hWcI is one of the asset's words, whose list is built lazily from
  /// allowedWords[aI] split on '-'. An asset already in use is reset if fewer copies of its word
  /// exist than before, or if a different matching word is closer. An unused asset binds to the
  /// word and moves it to the front of the list, which is the position SameWordTwice and
  /// SetWordCountForAsset read. A second copy on an activated asset is destroyed (except in chapter
  /// 3, segment 3), and the method returns false.
  /// </summary>
  bool HorizontalWordCraftsMatchAllowedWords(int aI, int hWcI)
  {
    bool wordMatch = false;
    Assets assetScript = AssetScript(staticWCAssets[aI]);
    if (assetScript)
    {

      if(assetScript.wordCraftWords == null || assetScript.wordCraftWords.Count == 0){
        string [] words = allowedWords[aI].Split('-');
        assetScript.wordCraftWords = new List<string>(words);
      }

      for (int j = 0; j < assetScript.wordCraftWords.Count; j++)
      {
        if (horizontalWordCrafts[hWcI] == assetScript.wordCraftWords[j])
        {
          //Verify If there's a more adequate word for this asset
          if(assetScript.usedWcWord != string.Empty){
            if(wordcraftedCountForEveryAsset[aI] == 0)
              SetWordCountForAsset(assetScript, aI);

            // Example: the asset last counted 2 copies of its word and this scan finds 1, so 1 < 2
            // and the asset is reset.
            if(wordcraftedCountForEveryAsset[aI] < assetScript.wordcraftedWordsCount)
              ResetWordCraft(aI);

            if(WordIsCloser(hWcI,assetScript) && (assetScript.wordCraftWords[j] != assetScript.usedWcWord))
              ResetWordCraft(aI);

            //Count how many words crafted this asset is affected by, heavywagon needs 2 words, so it can't crafted with only 1, ex. just 'heavy'
            assetScript.wordcraftedWordsCount = wordcraftedCountForEveryAsset[aI];
          }

          //Define if this asset can be wcAsset (become wordcraftable) 
          if (!wcActivated[aI])
          {			  
            assetScript.usedWcWord = assetScript.wordCraftWords[j];
            assetScript.activationWordCraft = assetScript.wordCraftWords[j];
            assetScript.hWcI = hWcI;
            assetScript.firstWCLetter = horizontalWordsLetters[hWcI][0];           
            assetScript.distanceToWcWord = Mathf.Abs(WordCenter(hWcI).x - assetScript.thisTransform.position.x);

            //keed every wordcraft assets activeted this wordcraft
            if (assetScript.wordCraftWords.Count>1)
            {
              string myWord = assetScript.wordCraftWords[j];
              assetScript.wordCraftWords.Remove(myWord);
              assetScript.wordCraftWords.Insert(0, myWord);
            }
          }
          else
          {
            //Avoid double connecting
            if (!IsHeavySolidSegment() && SameWordTwice(assetScript, hWcI))
            {
              DestroySecondWordLetters(hWcI);
              // Leaves the loop before wordMatch is set, so a destroyed duplicate does not count
              // as a match.
              break;
            }
          }
          wordMatch = true;
          break;
        }
      }
    }
    return wordMatch;
  }

  bool AllowedIsCacheWord(int aI)
  {
    bool isCacheWord = false;
    // The entry "bb" marks an asset that CompareAllowedHorizontalWords never tries to match.
    if ( allowedWords[aI] == "bb" )
    {
      isCacheWord = true;
    }
    return isCacheWord;
  }

  void CheckKinematics(int hWcI)
  {
  }

  /// <summary>
  /// Checks each '-' part of the word. "solid", "steel" and "heavy" turn the sonar off and set
  /// sound index 2. "ongine" turns it off once a memorised phase exists. For example, "heavy-wagon"
  /// stops at "heavy" and returns false.
  /// </summary>
  bool IsSonarWord(string wordCraft)
  {
    bool isSonarWord = true;
    string [] words = wordCraft.Split('-');
    foreach (string s in words)
    {
      switch (s)
      {
        case "solid":
        case "steel":
        case "heavy":
          isSonarWord = false;
          wcAudioIndex = 2;
        break;

        case "ongine":
          if(World.GetMemorizedPhase() > -1)
            isSonarWord = false;
        break;

        default:
        break;
      }
      if (!isSonarWord)
      {
        break;
      }     
    }
    return isSonarWord;
  }

  /// <summary>
  /// Overwrites or adds the word, then looks at whether the dictionary grew. Only a new word shows
  /// the found-word popup, updates the achievement count and writes the save.
  /// </summary>
  public void AddToCreatedWords(string _name)
  {
    int tmp_int = mCreatedWords.Count;
    mCreatedWords[_name] = true;

    if(tmp_int < mCreatedWords.Count)
    {
      WordsFoundManager.ShowNewWord(_name);
      TypomanAchievement.SetNumberOfCraftedWords(mCreatedWords.Count);
      SaveGameWrapper.getInstance().SetDictionary("FoundWords",mCreatedWords);
    }
  }

  void ResetEasterEggsIndexes(int hWcI)
  {
    for (int j = 0; j < horizontalWordsLetters[hWcI].Count; j++)
    {
      // Clears any easter egg claim on these letters, so a word that matches an asset or a golden
      // or white list is no longer handled as an easter egg.
      if (horizontalWordsLetters[hWcI][j].easterEggIndex != -1)
      {
        horizontalWordsLetters[hWcI][j].easterEggIndex = -1;
      }
    }
  }

  /// <summary>
  /// Runs once per asset on every scan and goes through every current word. Lexicon words are
  /// recorded as found on each pass, and the dictionary removes duplicates. A matching word either
  /// activates the asset for the first time or switches it between active and too far as it moves
  /// in or out of range. If nothing matched, the asset is reset.
  /// </summary>
  void CompareAllowedHorizontalWords(int aI)
  {
    if (Time.timeScale == 0f)
      return;
    allowedWordsWordcrafted[aI] = false;
    bool doesSonarIntersectAsset = false;
    for (int j = 0; j < horizontalWordCrafts.Count; j++)
    {
      if(mLexicon.Contains(horizontalWordCrafts[j]) && !wordsAlreadyCraftedInScene.ContainsKey(horizontalWordCrafts[j]))
      {
        AddToCreatedWords(horizontalWordCrafts[j]);
      }
      else if (horizontalWordCrafts[j] == "ongine")
      {
        AddToCreatedWords("on");
      }
      if (!AllowedIsCacheWord(aI))
      {
        if (HorizontalWordCraftsMatchAllowedWords(aI, j))
        {
          ResetEasterEggsIndexes(j);
          doesSonarIntersectAsset = DoesSonarIntersectsAsset(j, aI);
          allowedWordsWordcrafted[aI] = true;       
          // Letters of "ongine" are left out of the keep-together list. Every other matched word
          // is packed each frame.
          if (allowedWords[aI] != "ongine")
          {
            allowedWordsList.Add(horizontalWordsLetters[j].ToArray());            
          }
          if (!wcActivated[aI])
          {     
            // Resets the sound to 0 before IsSonarWord, which may change it to 2 for heavy words.
            wcAudioIndex = 0;     
            if (IsSonarWord(allowedWords[aI]))
            {
              instantiateSonar[aI] = true;
            }
            CheckSonarRadiusBounds(doesSonarIntersectAsset, j, aI, allowedWords[aI]);
            wcActivated[aI] = true;
            if (instantiateSonar[aI])
            {    
              InstantiateWcSonar(WordCenter(j), aI);
              wcSonarAnimators[aI].SetBool("to_far", !doesSonarIntersectAsset);
              instantiateSonar[aI] = false;
            }
          }
          else if (!doesSonarIntersectAsset && horizontalWordsLetters[j][0].horizontalWCIndex != -1)
          {
            GotoJustWords(j, aI);
          }            
          else if (doesSonarIntersectAsset && horizontalWordsLetters[j][0].horizontalWCToFarIndex != -1)
          {
            GotoWordCraft(j, aI);
          }
          // The sonar receives the word's current index on every scan, because indexes are rebuilt
          // with each scan.
          if (wcSonarScripts[aI])
          {
            wcSonarScripts[aI].PassHWcI(j);
          }
        }
        else {
          CheckKinematics(j);
        }
      }
    }
    if (!allowedWordsWordcrafted[aI])
    { 
      ResetWordCraft(aI);
    }
  }

  void PlayJustWordsSound(Vector3 wcPosition)
  {
    if (CameraManager.ObjectsInView(wcPosition))
    {
      // Random.Range with integer bounds excludes the upper bound, so one of clips 4, 5 or 6
      // plays.
      int thisIndex = Random.Range(4,7);
      Sound.ReplaceClipAndPlayAudio(World.audioSources[1], AudioMixer.staticWordCraftSound[thisIndex], AudioMixer.staticWordcraftVolume[thisIndex], false, 0f, true);
    }
  }

  /// <summary>
  /// Recomputes whether the just word is on screen. When it first appears, its letters take the
  /// just-word index and animation, play a sound and become dynamic. When it disappears, every
  /// letter that carries its index is reset.
  /// </summary>
  void CompareHorizontalJustWords(int jwI)
  {
    justWordsCrafted[jwI] = false; 
    for (int j = 0; j < horizontalWordCrafts.Count; j++)
    {
      if (horizontalWordCrafts[j] == justWords[jwI])
      {
        justWordsCrafted[jwI] = true; 
        if (!justWordsActivated[jwI])
        {
          //Check if there's a just word animation missing and give the hWci to that animation
          PassJustWordsHorizontalIndex(horizontalWordsLetters[j].ToArray(), jwI);
          AnimateLetters(horizontalWordsLetters[j].ToArray(), "justWord", 0f, false);                       
          justWordsActivated[jwI] = true;
          PlayJustWordsSound(WordCenter(j));
          KillKinematics(horizontalWordsLetters[j].ToArray());
        }
      }
    }
    if (!justWordsCrafted[jwI] && justWordsActivated[jwI])
    {
      justWordsActivated[jwI] = false;
      letterScripts.Where(letter => letter.justWordsHorizontalIndex == jwI).ToList().ForEach(letter => ResetLetter(letter, "justWord"));
    }
  }

  bool TransformerWordcraft(string wordCraft)
  {
    bool transformerWordcraft = false;
    // These five words are handled by SwitchSpecialWordCrafts during the assetless pass, without
    // needing an asset.
    switch (wordCraft)		
    {      
      case "lie":
      case "rain":
      case "hate":
      case "doom":
      case "fear":
      transformerWordcraft = true;
      break;
      default:
      break;          
    }
    return transformerWordcraft;
  }

  void PassGoldenIndex(Letter [] wordLetters, int goldenIndex)
  {
    foreach (Letter letter in wordLetters)
    {
      // Writes the index only when it differs.
      if (letter.goldenIndex != goldenIndex)
      {
        letter.goldenIndex = goldenIndex;
      }
    }
  }

  void PassWhiteBubbleIndex(Letter[] wordLetters, int whiteBubbleIndex)
  {
    foreach (Letter letter in wordLetters)
    {
      if (letter.whiteBubbleIndex != whiteBubbleIndex)
      {
        letter.whiteBubbleIndex = whiteBubbleIndex;
      }
    }
  }

  /// <summary>
  /// Turns the sonar off, disables its collider, clears its word index and moves it back to the
  /// parked position, which makes the slot free again.
  /// </summary>
  public static void ResetGoldenSonar(int index)
  {
    goldenSonarAnimators[index].SetBool("activate", false);
    goldenSonarAnimators[index].SetTrigger("reset");
    goldenSonarColliders[index].enabled = false;
    goldenSonarScripts[index].ResetHWcI();
    goldenSonarTransforms[index].position = World.inactiveSonarPositions;
  }

  public void ResetGoldenSonars()
  {
    for (int i = 0; i < goldenSonars.Length; i++)
    {
      ResetGoldenSonar(i);
    }
  }

  /// <summary>
  /// Clears the golden and white-bubble indexes on every letter in the current scan. The sonars
  /// themselves are not touched.
  /// </summary>
  public void ResetBubbleIndexes()
  {
    foreach (Letter letter in letterScripts)
    {
      letter.goldenIndex = -1;
      letter.whiteBubbleIndex = -1;
    }
  }

  public static void ResetWhiteBubbleSonar(int index)
  {
    whiteBubbleSonarAnimators[index].SetBool("activate", false);
    whiteBubbleSonarAnimators[index].SetTrigger("reset");
    whiteBubbleSonarColliders[index].enabled = false;
    whiteBubbleSonarScripts[index].ResetHWcI();
    whiteBubbleSonarTransforms[index].position = World.inactiveSonarPositions;
  }

  public void ResetWhiteBubbleSonars()
  {
    for (int i = 0; i < whiteBubbleSonars.Length; i++)
    {
      ResetWhiteBubbleSonar(i);
    }
  }

  /// <summary>
  /// Moves goldenSonarIndex to the first parked sonar. If none is parked, the index stays where it
  /// was.
  /// </summary>
  void GetInactiveGoldenSonar()
  {
    for (int i = 0; i < goldenSonarTransforms.Length; i++)
    {
      if (goldenSonarTransforms[i].position == World.inactiveSonarPositions)
      {
        goldenSonarIndex = i;
        break;
      }
    }
  }

  Vector3 SonarPseudoActivationPosition(Vector3 sonarPosition)
  { //the updateWCLIst could not take the change of position if it's the asme position, so we change it only by 1 and it works.
    // The parked position (-200, -700, 0) becomes (-199, -700, 0). The sonar then no longer equals
    // the parked position and counts as in use.
    sonarPosition.x++; 
    return sonarPosition;
  }

  /// <summary>
  /// A letter's golden index encodes its pool slot and its word as slot × 100 + word index; slot 3
  /// with word 7 gives 307. If the first letter does not yet carry this code, a free sonar is
  /// claimed, switched on, nudged off the parked position and attached to that letter. goldenIndex
  /// is then replaced with the encoded value, and the sonar receives the word index.
  /// </summary>
  void ActivateGoldenSonar(int hWcI, Letter[] wordLetters, ref int goldenIndex)
  {
    if (wordLetters[0].goldenIndex != wordLetters[0].goldenSonarIndex * 100 + goldenIndex)
    {
      if (goldenSonarTransforms[goldenSonarIndex].position != World.inactiveSonarPositions)
      {
        GetInactiveGoldenSonar();
      }
      goldenSonarAnimators[goldenSonarIndex].SetBool("activate", true);
      goldenSonarAudio[goldenSonarIndex].PlayAudio_Source_Audio(0+"-"+0);
      goldenSonarColliders[goldenSonarIndex].enabled = true;
      goldenSonarTransforms[goldenSonarIndex].position = SonarPseudoActivationPosition(goldenSonarTransforms[goldenSonarIndex].position);
      wordLetters[0].goldenSonar = goldenSonarTransforms[goldenSonarIndex];
      wordLetters[0].wordcraftScript = this;
      wordLetters[0].goldenSonarIndex = goldenSonarIndex;
    }

    int letterGoldenIndex = wordLetters[0].goldenSonarIndex * 100 + goldenIndex;
    if (goldenIndex != letterGoldenIndex)
    {
      goldenIndex = letterGoldenIndex;
    }
    wordLetters[0].goldenSonar.GetComponent<Sonar>().PassHWcI(hWcI);
  }

  void GetInactiveWhiteSonar()
  {
    for (int i = 0; i < whiteBubbleSonarTransforms.Length; i++)
    {
      if (whiteBubbleSonarTransforms[i].position == World.inactiveSonarPositions)
      {
        whiteBubbleSonarIndex = i;
        break;
      }
    }
  }

  /// <summary>
  /// Same slot × 100 + word index scheme as ActivateGoldenSonar, for the white-bubble pool and
  /// without audio.
  /// </summary>
  void ActivateWhiteBubbleSonar(int hWcI, Letter[] wordLetters, ref int thisWhiteBubbleIndex)
  {
    if (wordLetters[0].whiteBubbleIndex != wordLetters[0].whiteSonarIndex * 100 + thisWhiteBubbleIndex)
    {
      if (whiteBubbleSonarTransforms[whiteBubbleSonarIndex].position != World.inactiveSonarPositions)
      {
        GetInactiveWhiteSonar();
      }
      whiteBubbleSonarAnimators[whiteBubbleSonarIndex].SetBool("activate", true);
      whiteBubbleSonarColliders[whiteBubbleSonarIndex].enabled = true;
      whiteBubbleSonarTransforms[whiteBubbleSonarIndex].position = SonarPseudoActivationPosition(whiteBubbleSonarTransforms[whiteBubbleSonarIndex].position);
      wordLetters[0].whiteBubbleSonar = whiteBubbleSonarTransforms[whiteBubbleSonarIndex];
      wordLetters[0].wordcraftScript = this;
      wordLetters[0].whiteSonarIndex = whiteBubbleSonarIndex;
    }

    int letterWhiteBubbleIndex = wordLetters[0].whiteSonarIndex * 100 + thisWhiteBubbleIndex;
    if (thisWhiteBubbleIndex != letterWhiteBubbleIndex)
    {
      thisWhiteBubbleIndex = letterWhiteBubbleIndex;
    }
    wordLetters[0].whiteBubbleSonar.GetComponent<Sonar>().PassHWcI(hWcI);
  }

  /// <summary>
  /// For a golden word, clears easter egg claims and keeps a sonar on the word. The encoded index
  /// is recorded as used in this scan and the letters join the keep-together list. Only a word that
  /// is new or changed lights up and writes the code into its letters.
  /// </summary>
  void CheckGoldenWordcrafts(string word, int hWcI, List<int> usedGoldenIndexes)
  {
    if (goldenWords.Contains(word))
    {        
      ResetEasterEggsIndexes(hWcI);
      int goldenIndex = goldenWords.IndexOf(word);
      Letter[] wordLetters = horizontalWordsLetters[hWcI].ToArray();    
      if (wordLetters[0].goldenIndex != wordLetters[0].goldenSonarIndex * 100 + goldenIndex)
      {
        AnimateLetters(wordLetters, "activate", 1f, false);
        ActivateGoldenSonar(hWcI, wordLetters, ref goldenIndex);
        PassGoldenIndex(wordLetters, goldenIndex);
        allowedWordsList.Add(wordLetters);
        usedGoldenIndexes.Add(goldenIndex);
      }
      else
      {
        ActivateGoldenSonar(hWcI, wordLetters, ref goldenIndex);
        usedGoldenIndexes.Add(goldenIndex);
        allowedWordsList.Add(wordLetters);
      }
    }
  }

  /// <summary>
  /// Unlike the golden path, this runs the animation and rewrites the letter indexes on every scan
  /// the word is present.
  /// </summary>
  void CheckWhiteBubbleWordcrafts(string word, int hWcI, List<int> usedWhiteBubbleIndexes)
  {
    if (whiteBubbleWords.Contains(word))
    {
      ResetEasterEggsIndexes(hWcI);
      int whiteBubbleIndex = whiteBubbleWords.IndexOf(word);
      Letter [] wordLetters = horizontalWordsLetters[hWcI].ToArray();
      AnimateLetters(wordLetters, "activate", 0.0f, false);
      ActivateWhiteBubbleSonar(hWcI, wordLetters, ref whiteBubbleIndex);
      PassWhiteBubbleIndex(wordLetters, whiteBubbleIndex);
      allowedWordsList.Add(wordLetters);
      usedWhiteBubbleIndexes.Add(whiteBubbleIndex);
    }
  }

  /// <summary>
  /// Linear search for the letter's encoded index among the codes used in this scan.
  /// </summary>
  bool UsedGoldenWordIndexesContains(int letterGoldenIndex, int[] usedGoldenIndexes)
  {
    bool usedWordIndexConatins = false;
    for (int i = 0; i < usedGoldenIndexes.Length; i++)
    {
      if (letterGoldenIndex == usedGoldenIndexes[i])
      {
        usedWordIndexConatins = true;
        break;
      }
    }
    return usedWordIndexConatins;
  }

  bool UsedWhiteBubbleWordIndexesContains(int letterWhiteBubbleIndex, int[] usedWhiteBubbleIndexes)
  {
    bool usedWordIndexConatins = false;
    for (int i = 0; i < usedWhiteBubbleIndexes.Length; i++)
    {
      if (letterWhiteBubbleIndex == usedWhiteBubbleIndexes[i])
      {
        usedWordIndexConatins = true;
        break;
      }
    }
    return usedWordIndexConatins;
  }

  IEnumerator ResetGoldenSonarPosition(int sonarIndex)
  {
    // Parks the sonar after 2 seconds. Until then its position is not the parked one, so the pool
    // does not hand out this slot.
    yield return new WaitForSeconds(2f);
    goldenSonarTransforms[sonarIndex].position = World.inactiveSonarPositions;
  }

  IEnumerator ResetWhiteBubbleSonarPosition(int sonarIndex)
  {
    yield return new WaitForSeconds(2f);
    whiteBubbleSonarTransforms[sonarIndex].position = World.inactiveSonarPositions;
  }

  /// <summary>
  /// Finds the pool slot by the letter's stored sonar transform, switches the sonar off at once,
  /// parks it after 2 seconds and detaches it from the letter.
  /// </summary>
  public void ResetGoldenSonarWithLetter(Letter thisLetter)
  {
    int myGoldenSonarIndex = System.Array.IndexOf(goldenSonarTransforms, thisLetter.goldenSonar);
    goldenSonarAnimators[myGoldenSonarIndex].SetBool("activate", false);
    goldenSonarColliders[myGoldenSonarIndex].enabled = false;
    goldenSonarScripts[myGoldenSonarIndex].ResetHWcI();
    StartCoroutine(ResetGoldenSonarPosition(myGoldenSonarIndex));
    thisLetter.goldenSonar = null;
  }

  public void ResetWhiteBubbleSonarWithLetter(Letter thisLetter)
  {
    int myWhiteBubbleSonarIndex = System.Array.IndexOf(whiteBubbleSonarTransforms, thisLetter.whiteBubbleSonar);
    whiteBubbleSonarAnimators[myWhiteBubbleSonarIndex].SetBool("activate", false);
    whiteBubbleSonarColliders[myWhiteBubbleSonarIndex].enabled = false;
    whiteBubbleSonarScripts[myWhiteBubbleSonarIndex].ResetHWcI();
    StartCoroutine(ResetWhiteBubbleSonarPosition(myWhiteBubbleSonarIndex));
    thisLetter.whiteBubbleSonar = null;
  }

  /// <summary>
  /// Releases any sonar held by the letter, clears both golden indexes and turns off its "activate"
  /// bool.
  /// </summary>
  void ResetGoldenLetter(Letter thisLetter)
  {
    if (thisLetter.goldenSonar)
    {
      ResetGoldenSonarWithLetter(thisLetter);
    }
    thisLetter.goldenIndex = -1;
    thisLetter.goldenSonarIndex = -1;
    
    thisLetter.animator.SetBool("activate", false);
  }

  void ResetWhiteBubbleLetter(Letter thisLetter)
  {
    if (thisLetter.whiteBubbleSonar)
    {
      ResetWhiteBubbleSonarWithLetter(thisLetter);
    }
    thisLetter.whiteBubbleIndex = -1;
    thisLetter.whiteSonarIndex = -1; 
    thisLetter.animator.SetBool("activate", false);
  }

  /// <summary>
  /// Every letter whose golden code was not used in this scan is reset, so its word has left the
  /// scene or changed. When no codes were used, every letter with a golden code is reset.
  /// </summary>
  void CheckIfGoldenWordStillCrafted(int[] usedGoldenIndexes)
  {
    for (int i = 0; i < letterScripts.Count; i++)
    {
      if (usedGoldenIndexes.Length > 0)
      {
        if (!UsedGoldenWordIndexesContains(letterScripts[i].goldenIndex, usedGoldenIndexes))
        {
          if (letterScripts[i].goldenIndex != -1)
          {  
            ResetGoldenLetter(letterScripts[i]);
          }
        }     
      }
      else
      {
        if (letterScripts[i].goldenIndex != -1)
        {
          ResetGoldenLetter(letterScripts[i]); 
        }
      } 
    }        
  }

  void CheckIfWhiteBubbleWordStillCrafted(int[] usedWhiteBubbleIndexes)
  {
    for (int i = 0; i < letterScripts.Count; i++)
    {
      if (usedWhiteBubbleIndexes.Length > 0)
      {
        if (letterScripts[i].whiteBubbleIndex != -1)
        {
          if (!UsedWhiteBubbleWordIndexesContains(letterScripts[i].whiteBubbleIndex, usedWhiteBubbleIndexes))
          {
            ResetWhiteBubbleLetter(letterScripts[i]);
          }
        }
      }
      else
      {
        if (letterScripts[i].whiteBubbleIndex != -1)
        {
          ResetWhiteBubbleLetter(letterScripts[i]);
        }
      }
    }
  }

  //
  // EASTEREGGS
  //
  void PassEasterEggIndex(Letter[] wordLetters, int easterEggIndex)
  {
    foreach (Letter letter in wordLetters)
    {
      if (letter.easterEggIndex != easterEggIndex)
      {
        letter.easterEggIndex = easterEggIndex;
      }
    }
  }

  /// <summary>
  /// After 1.5 seconds, letters still carrying this easter egg index switch to the just-word look,
  /// and every letter loses its easter egg index. After one more second the global easter egg flag
  /// clears and the letters leave the just-word state.
  /// </summary>
  IEnumerator EasterEggToJustWords(Letter[] wordLetters, int easterEggIndex)
  {
    yield return new WaitForSeconds(1.5f);
    for (int i = 0; i < wordLetters.Length; i++)
    {
      if (wordLetters[i].easterEggIndex == easterEggIndex)
      {
        LightLetter(wordLetters[i], "justWord", i * lightLetterTimeOffset, 0f);
        wordLetters[i].justWordsHorizontalIndex = easterEggIndex;
        wordLetters[i].letterBehaviour.GoToWordCraft(false);
      }
      wordLetters[i].easterEggIndex = -1;
      KeepJustWordsEffectLooping(wordLetters[i], false);
    }
    yield return new WaitForSeconds(1f);
    easterEggReactionsWordcrafting = false;
    for (int i = 0; i < wordLetters.Length; i++)
    {
      wordLetters[i].justWordsHorizontalIndex = -1;
      wordLetters[i].letterBehaviour.GoToJustWord(false);
    }
  }

  /// <summary>
  /// The distance between the centres of the end letters plus the half trigger width of each end
  /// letter. Ends at x 0 and x 4 with half widths of 0.5 give 5.
  /// </summary>
  float WordWidth(Letter[] letters)
  {
    float wordWidth = 0f;
    Transform firstLetter = letters[0].letterBehaviour.thisTransform;
    Transform lastLetter = letters[letters.Length - 1].letterBehaviour.thisTransform;
    wordWidth = Mathf.Abs(lastLetter.position.x - firstLetter.position.x) + letters[0].triggersHalfSize[0].x + letters[letters.Length - 1].triggersHalfSize[0].x; 
    return wordWidth;
  }

  float WordHalfWidth(Letter[] letters)
  {
    return WordWidth(letters) / 2f;
  }
  /// <summary>
  /// True when the hero is horizontally within half the word width plus 5.5 of the centre. For a
  /// word 5 wide that means within 8 units.
  /// </summary>
  bool HeroIsBesidesWord(int hWcI)
  {

    return Mathf.Abs(myHeroController.thisTransform.position.x - WordCenter(hWcI).x) < WordHalfWidth(horizontalWordsLetters[hWcI].ToArray())+5.5f;
  }

  /// <summary>
  /// While an easter egg is still running, its word is packed with the allowed words.
  /// </summary>
  void EasterEggIsInAllowedWords(int hWcI)
  {
    if (easterEggReactionsWordcrafting)
    {      
      allowedWordsList.Add(horizontalWordsLetters[hWcI].ToArray());
    }
  }

  /// <summary>
  /// Fires only for the hero, beside the word, and never for "run". Each reaction plays once, then
  /// its letters light and later return to the just-word state. Missing hero easter eggs are logged
  /// and skipped.
  /// </summary>
  void CheckHeroEasterEggReactions(string word, int hWcI)
  {
    if (heroEasterEggReactionsWords.Contains(word) && HeroIsBesidesWord(hWcI) && word != "run")
    {
      int easterEggIndex = heroEasterEggReactionsWords.IndexOf(word);
      EasterEggIsInAllowedWords(hWcI);
      if (!heroEasterEggReactionsActivated[easterEggIndex])
      {
        if (World.myHeroEasterEggs == null)
        {
          Debug.Log("World.myHeroEasterEggs not set");
          return;
        }
        World.myHeroEasterEggs.PlayReaction(easterEggIndex);
        heroEasterEggReactionsActivated[easterEggIndex] = true;
        easterEggReactionsWordcrafting = true;
        PassEasterEggIndex(horizontalWordsLetters[hWcI].ToArray(), easterEggIndex);  
        AnimateLetters(horizontalWordsLetters[hWcI].ToArray(), "activate", 0f, false);
        StartCoroutine(EasterEggToJustWords(horizontalWordsLetters[hWcI].ToArray(), easterEggIndex));
      }

    }
  }

  /// <summary>
  /// The "hat" achievement call repeats on every scan while the conditions hold. The word position
  /// is updated when it is tracked. The transform plays only when the hero is not already in this
  /// transform, and its index is offset by 20.
  /// </summary>
  void CheckHeroEasterEggTransforms(string word, int hWcI)
  {
    if (heroEasterEggTransformWords.Contains(word) && HeroIsBesidesWord(hWcI))
    {
      if(word == "hat"){
      	TypomanAchievement.UnlockSuitUp();
      }

      int easterEggIndex = heroEasterEggTransformWords.IndexOf(word);
      EasterEggIsInAllowedWords(hWcI);
      if (World.myHeroEasterEggs.wordPosition.ContainsKey(easterEggIndex))
      {
        World.myHeroEasterEggs.wordPosition[easterEggIndex] = (Vector2)WordCenter(hWcI);
      }
      if (World.myHeroEasterEggs.heroTransformsIndex != easterEggIndex)
      {
        heroEasterEggTransformationActivated[easterEggIndex] = true;
        World.myHeroEasterEggs.TransformHero(easterEggIndex);
        easterEggReactionsWordcrafting = true;
        PassEasterEggIndex(horizontalWordsLetters[hWcI].ToArray(), easterEggIndex + easterEggsHeroTransformsStartIndex);
        AnimateLetters(horizontalWordsLetters[hWcI].ToArray(), "activate", 0f, false);
        StartCoroutine(EasterEggToJustWords(horizontalWordsLetters[hWcI].ToArray(), easterEggIndex + easterEggsHeroTransformsStartIndex));
      }

    }
  }

  bool HeroHasToBeBesidesWord(string wordCraft)
  {
    bool heroHasToBeBesidesWord = false;
    switch (wordCraft)
    {
      // Only "urn" requires the hero to be beside it.
      case "urn":
        heroHasToBeBesidesWord = true;
        break;
      default:
        break;
    }
    return heroHasToBeBesidesWord;
  }

  bool InLieTutorialSegment()
  {
    return (Menu.chapterNumber == 2 && Menu.segmentNumber == 8);
  }

  bool CheckEasterEggExceptions(string wordcraft)
  {
    // "pen" is ignored as an easter egg in chapter 2, segment 8.
    if (wordcraft == "pen" && InLieTutorialSegment())
    {
      return false;
    }
    return true;
  }

  /// <summary>
  /// Fires a world easter egg once while its word stays present, passing its letters to
  /// WorldEasterEggs. The stored index is offset by 40. The word position is updated on every scan
  /// when it is tracked.
  /// </summary>
  private void CheckWorldEasterEggs(string wordcraft, int hWcI){
    if(worldEasterEggWords.Contains(wordcraft) && CheckEasterEggExceptions(wordcraft)) {
      if ((HeroHasToBeBesidesWord(wordcraft) && HeroIsBesidesWord(hWcI)) || !HeroHasToBeBesidesWord(wordcraft)){
        int easterEggIndex = worldEasterEggWords.IndexOf(wordcraft);
        EasterEggIsInAllowedWords(hWcI);
        if (worldEasterEggsScript.wordPosition.ContainsKey(easterEggIndex)) {
          worldEasterEggsScript.wordPosition[easterEggIndex] = (Vector2)WordCenter(hWcI);
        }
        if (!worldEasterEggsActive[easterEggIndex]) {
          worldEasterEggsScript.SwitchEasterEggs(easterEggIndex, horizontalWordsLetters[hWcI].ToArray());
          worldEasterEggsActive[easterEggIndex] = true;
          easterEggReactionsWordcrafting = true;
          PassEasterEggIndex(horizontalWordsLetters[hWcI].ToArray(), easterEggIndex + worldEasterEggsStartIndex);
          AnimateLetters(horizontalWordsLetters[hWcI].ToArray(), "activate", 0f, false);              
          StartCoroutine(EasterEggToJustWords(horizontalWordsLetters[hWcI].ToArray(), easterEggIndex + worldEasterEggsStartIndex));
        }
      }
    }      
  }

  /// <summary>
  /// Clears the flag of any reaction whose word is missing from this scan, so that reaction can
  /// play again.
  /// </summary>
  void CheckIfHeroEasterEggReactionWordStillCrafted()
  {
    for (int i = 0; i < heroEasterEggReactionsActivated.Length; i++)
    {
      if (heroEasterEggReactionsActivated[i])
      {
        if(!horizontalWordCrafts.Contains(heroEasterEggReactionsWords[i]))
        {
          heroEasterEggReactionsActivated[i] = false;  
        }
      }
    }
  }

  /// <summary>
  /// Resets world easter eggs whose word has disappeared. This clears the flag and tells
  /// WorldEasterEggs to undo the effect.
  /// </summary>
  void CheckIfWorldEasterEggsStillCrafted()
  {
    for (int i = 0; i < worldEasterEggsActive.Length; i++)
    {
      if (worldEasterEggsActive[i])
      {
        if (!horizontalWordCrafts.Contains(worldEasterEggWords[i]))
        {
          worldEasterEggsActive[i] = false;
          worldEasterEggsScript.ResetEasterEggs(i);
        }
      }
    }
  }

  /// <summary>
  /// False when the hero is lifting one of the word's letters. Transformer words are not processed
  /// while that is the case.
  /// </summary>
  bool NoLetterInWordIsLifted(int hWcI)
  {
    bool noLetterIsLifted = true;
    for (int i = 0; i < horizontalWordsLetters[hWcI].Count; i++)
    {
      if (myHeroController && myHeroController.liftedLetter && World.letterLifted ==  horizontalWordsLetters[hWcI][i].masterTransform)
      {
        noLetterIsLifted = false;
        break;
      }
    }
    return noLetterIsLifted;
  }

  /// <summary>
  /// Runs every asset-free check for each word, collecting the golden and white codes that are
  /// still in use. After that it turns off golden and white letters and easter eggs whose words are
  /// gone.
  /// </summary>
  void CheckAssetlessWordcraft()
  {
    List<int> usedGoldenIndexes = new List<int>();
    List<int> usedWhiteBubbleIndexes = new List<int>();
    for (int j = 0; j < horizontalWordCrafts.Count; j++)
    {
      if (NoLetterInWordIsLifted(j) && TransformerWordcraft(horizontalWordCrafts[j]))
      {
        SwitchSpecialWordCrafts(horizontalWordCrafts[j], j);
      }
      CheckGoldenWordcrafts(horizontalWordCrafts[j], j, usedGoldenIndexes);
      CheckWhiteBubbleWordcrafts(horizontalWordCrafts[j], j, usedWhiteBubbleIndexes);
      CheckWorldEasterEggs(horizontalWordCrafts[j], j);
      if (myHeroController && myHeroController.heroIsgrounded)
      {
        CheckHeroEasterEggReactions(horizontalWordCrafts[j], j);
        CheckHeroEasterEggTransforms(horizontalWordCrafts[j], j);
      }
    }
    CheckIfGoldenWordStillCrafted(usedGoldenIndexes.ToArray());
    CheckIfWhiteBubbleWordStillCrafted(usedWhiteBubbleIndexes.ToArray());
    CheckIfHeroEasterEggReactionWordStillCrafted();
    CheckIfWorldEasterEggsStillCrafted();
  }

  void CompareWords()
  {
    // One counter per asset is allocated before the asset loop, because
    // HorizontalWordCraftsMatchAllowedWords fills these counters lazily.
    wordcraftedCountForEveryAsset = new int[allowedWords.Count];
    CheckAssetlessWordcraft();    
    for (int i = 0; i < allowedWords.Count; i++)
    {
      CompareAllowedHorizontalWords(i);
    }   
    for (int j = 0; j < justWords.Count; j++)
    {
      CompareHorizontalJustWords(j);
    }      
    // The just-word 200 resets run last, after every match in this scan has set its letter states.
    ResetGoldenJwIndexes();
    ResetWhiteBubbleJwIndexes();
  }

  public void CheckWordCrafts()
  {
    if (Time.timeScale == 0f)
      return;
    // Cleared before the words are rebuilt, so the list only ever holds letters of words from the
    // current scan.
    allowedWordsList = new List<Letter[]>();
    GetWords();
    CompareWords();
    if (!wordcraftCached)
    {
      wordcraftCached = true;
    }
  }

  //
  //FIXING WORDS TO KEEP TOGETHER ON TOP OF CHARACTER
  //
  bool AllLettersConditionsApply(Letter[] letters)
  {
    bool allConditionsApply = true;
    foreach (Letter letter in letters)
    {
      if (letter && letter.letterBehaviour)
      {
        if (  letter.letterBehaviour.absoluteFixed 
              || !letter.letterBehaviour.letterIsGrounded
              || letter.letterBehaviour.groundType == "crush" 
              || letter.letterBehaviour.thisTransform.parent !=  letter.letterBehaviour.originalParent)
        {			  
          allConditionsApply = false;
          break;
        }
      }
    }
    return allConditionsApply;
  }

  void ActivateWCCollider(bool condition, Letter [] letters, int l)
  {
    if (condition)
    {
      // When enabling, inner letters always get their word-craft collider, and the end letters
      // only when they are flagged for it. Disabling applies to every letter.
      if (letters[l].letterBehaviour.activateWcCollider || (l != 0 && l != letters.Length - 1))
      {
        letters[l].letterBehaviour.ActivateWcCollider (true);
      }
    }
    else
    {
      letters[l].letterBehaviour.ActivateWcCollider (false);
    }
  }

  /// <summary>
  /// Does nothing in chapter 3, segment 3. Making a letter kinematic requires it to be in some word
  /// state, and releasing it requires no forced kinematic. A kinematic request on "crush_ground" or
  /// a reparented letter becomes a release. The body and collider change only when the value
  /// actually differs, and with the scrambler on, a released letter stays kinematic.
  /// </summary>
  void MakeKinematic(bool condition, Letter [] letters, int l)
  {  
    if (Menu.chapterNumber != 3 || Menu.chapterNumber == 3 && Menu.segmentNumber != 3)
    {
      if (letters[l]  && letters[l].masterTransform.GetComponent<Rigidbody2D>() )
      {
        if(( condition && letters[l].horizontalWCToFarIndex != -1 || condition && letters[l].horizontalWCIndex != -1 || condition && letters[l].goldenIndex != -1|| condition && letters[l].whiteBubbleIndex != -1)  
            || !condition && !letters[l].letterBehaviour.forceKinematic 
            )
        {
          if (condition && letters[l].letterBehaviour.groundType == "crush_ground" || condition && letters[l].letterBehaviour.thisTransform.parent != letters[l].letterBehaviour.originalParent)
          {
            condition = !condition;
          }
          if (letters[l].specialDescription != "absolute_fixed")
          { 
            Rigidbody2D l_Body = letters[l].masterTransform.GetComponent<Rigidbody2D>();
            if(l_Body.isKinematic != condition){
              l_Body.isKinematic = condition;
              ActivateWCCollider(condition, letters, l);

              if(!condition && usingScrambler){
                l_Body.isKinematic = true;
              }
            }
          }
        }
      }
    }     
  }

  IEnumerator MakeKinematicWithDelay(bool condition, Letter [] letters, int l, float waitTime)
  {
    yield return new WaitForSeconds(waitTime);
    MakeKinematic(condition, letters, l);
  }

  /// <summary>
  /// Makes every letter with a rigidbody dynamic, except letters described as "absolute_fixed".
  /// </summary>
  void KillKinematics(Letter [] letters)
  {
    for (int l = 0; l < letters.Length; l++)
    {
      if (letters[l].specialDescription != "absolute_fixed" && letters[l].masterTransform.GetComponent<Rigidbody2D>())
      {
        letters[l].masterTransform.GetComponent<Rigidbody2D>().isKinematic = false;
      }      
    }
  }

  /// <summary>
  /// Casts a ray from the letter's centre in rayDirection (1 for right, -1 for left) against
  /// World.staticWCGround. The ray length is half the trigger width minus the trigger's x offset.
  /// </summary>
  bool LetterHitWall(Letter letter, int rayDirection)
  {
    Vector2 letterPosition = new Vector2(letter.thisTransform.position.x, letter.thisTransform.position.y);
    float distance = (letter.wcTriggers[0].size.x / 2f) - letter.wcTriggers[0].offset.x;
    return (bool)Rays.CastRay(letterPosition, letterPosition + Vector2.right * rayDirection, distance, World.staticWCGround, true);
  }

  /// <summary>
  /// Average y of the letters. A letter without a transform adds 0 but still counts in the divisor.
  /// </summary>
  float VerticalMiddle(Letter [] letters)
  {
    float vertPosition = 0;
    int numLetter = letters.Length;
    for (int i = 0; i < letters.Length; i++)
    {
      if (letters[i].masterTransform)
      {
        vertPosition += letters[i].masterTransform.position.y;
      }     
    }
    return vertPosition / numLetter;
  }

  /// <summary>
  /// Builds a rectangle 1.6 high whose bottom edge is at the letters' mean height, shrunk by 0.2 at
  /// each side. With ends at x 0 and 3 and half widths of 0.5, it starts at -0.3 and is 3.6 wide,
  /// ending at 3.3. The hero counts as on top when the hero's position is inside it.
  /// </summary>
  bool HeroIsOnTopOfWc(Letter [] letters, Transform firstLetter, Transform lastLetter)
  {
    bool heroOnWcTop = false;
    float word_height = 1.6f;
    float vertMiddle = VerticalMiddle(letters);
    float solveHeroStumbleTop = 0.2f;
    Rect wordTop = new Rect(firstLetter.position.x - letters[0].triggersHalfSize[0].x + solveHeroStumbleTop, vertMiddle, Mathf.Abs(lastLetter.position.x - firstLetter.position.x) + letters[0].triggersHalfSize[0].x + letters[letters.Length - 1].triggersHalfSize[0].x - solveHeroStumbleTop * 2f, word_height);
    Vector3 heroPosition = new Vector2(World.hero.transform.position.x, World.hero.transform.position.y);
    if (wordTop.Contains(heroPosition))
    {
      heroOnWcTop = true;
    }
    return heroOnWcTop;
  }

  /// <summary>
  /// For each recognised word whose letters are free and whose end letters are neither touched nor
  /// lifted, it picks a packing direction from the hero's side and the walls, or from the hero
  /// standing on the word. Letters are then lerped together toward the lead letter. Standing on the
  /// word makes the letters kinematic after 0.1 seconds; otherwise they are released. Words that
  /// fail the checks are released unless scrambling is in progress.
  /// </summary>
  void KeepAllowedWordsLettersTogether()
  {
    for (int i = 0; i < allowedWordsList.Count; i++)
    {
      Letter[] myLetters = allowedWordsList[i];
      Transform firstLetter = myLetters[0].masterTransform;
      Transform lastLetter = myLetters[myLetters.Length - 1].masterTransform;
      if (AllLettersConditionsApply(myLetters) && firstLetter != World.letterBeingTouched && firstLetter != World.letterLifted && lastLetter != World.letterBeingTouched && lastLetter != World.letterLifted)
      {
        //
        //creating the pushing process
        //
        if (!World.playingIntro && World.hero)
        {
          bool heroOnWcTop = HeroIsOnTopOfWc(myLetters, firstLetter, lastLetter);

          // Packs toward the right: the hero is on the left or on top and the right end has no
          // wall, or the hero is on the right or on top and the left end touches a wall.
          if ((World.hero.transform.position.x < firstLetter.position.x || heroOnWcTop) && !LetterHitWall(myLetters[myLetters.Length-1], 1) || ( World.hero.transform.position.x > lastLetter.transform.position.x || heroOnWcTop) && LetterHitWall(myLetters[0], -1))
          {
            for (int l = 0; l < myLetters.Length - 1; l++)
            {
              float edge1x = myLetters[l].TriggerBound(0, "right");
              float edge2x = myLetters[l + 1].TriggerBound(0, "left");
              Vector3 myPosition = myLetters[l+1].masterTransform.position;
              // The target x adds the gap between the two trigger edges, minus 0.475. Example:
              // left letter's right edge 2.0, next letter's left edge 2.5 and x 3.0 give 3.0 - 0.5
              // - 0.475 = 2.025.
              myPosition.x = edge1x + myPosition.x - edge2x - allowedWordsLetterDistance;
              myLetters[l+1].masterTransform.position =  Vector3.Lerp(myLetters[l+1].masterTransform.position,myPosition,Time.deltaTime*distanceLerpSpeed);
              if (heroOnWcTop)
              {
                if (!myLetters[l].letterBehaviour.scaleLetter)
                {
                  StartCoroutine(MakeKinematicWithDelay(true, myLetters, l, 0.1f));
                }                 
                if (l == myLetters.Length - 2)
                {
                  StartCoroutine(MakeKinematicWithDelay(true, myLetters, l + 1, 0.1f));
                }
              }
              else
              {
                StartCoroutine(MakeKinematicWithDelay(false, myLetters, l, 0f));
              }              
            }
          }
          else if ((World.hero.transform.position.x > lastLetter.transform.position.x || heroOnWcTop) && !LetterHitWall(myLetters[0], -1) || (World.hero.transform.position.x < firstLetter.position.x || heroOnWcTop) && LetterHitWall(myLetters[myLetters.Length - 1], 1))
          {
            for (int l = myLetters.Length - 1; l > 0; l--)
            {
              float edge1x = myLetters[l].TriggerBound(0, "left");
              float edge2x = myLetters[l - 1].TriggerBound(0, "right");
              Vector3 myPosition = myLetters[l - 1].masterTransform.position;
              // Mirror of the rightward case. The previous letter moves by the gap between the
              // edges plus 0.475 toward the letter on its right.
              myPosition.x = edge1x - edge2x + myPosition.x + allowedWordsLetterDistance;
              myLetters[l - 1].masterTransform.position = Vector3.Lerp(myLetters[l - 1].masterTransform.position, myPosition, Time.deltaTime * distanceLerpSpeed);
              if (heroOnWcTop)
              {
                if (!myLetters[l].letterBehaviour.scaleLetter)
                {
                  StartCoroutine(MakeKinematicWithDelay(true, myLetters, l, 0.1f));
                } 
                if (l == 1)
                {
                  StartCoroutine(MakeKinematicWithDelay(true, myLetters, l - 1, 0.1f));
                }
              }
              else
              {
                StartCoroutine(MakeKinematicWithDelay(false, myLetters, l, 0f));
              }
                
            }
          }
        }
      }
      else if (!HeroController.heroIsScrambling && !HeroController.showingScrambleTutorial)
      {
        for (int l = 0; l < myLetters.Length; l++)
        {
          StartCoroutine(MakeKinematicWithDelay(false, myLetters, l, 0f));
        }
      }
    }
  }

  /// <summary>
  /// The word must already be in allowedWords, or IndexOf returns -1 and the assignment throws.
  /// Each '-' part of the old word becomes a just word with both flags false. With
  /// keepSwitchAfterDeath set, the saved list is also updated, so ResetAllowedWords keeps the
  /// change.
  /// </summary>
  public static void SwitchAllowedToJustWord(string word, string toWord, bool keepSwitchAfterDeath)
  {
    int index = allowedWords.IndexOf(word);
    allowedWords[index] = toWord;
    if (keepSwitchAfterDeath)
    {
      savedAllowedWords[index] = toWord;
    }
    string[] words = word.Split('-');
    for (int j = 0; j < words.Length; j++)
    {
      justWords.Add(words[j]);
      justWordsCrafted.Add(false);
      justWordsActivated.Add(false);
    }
  }

  /// <summary>
  /// Reactivates an asset slot. The slot is marked inactive and the asset's word list is set to
  /// null, so HorizontalWordCraftsMatchAllowedWords rebuilds it from toWord. Each part of toWord
  /// must be in justWords, or RemoveAt receives -1 and throws.
  /// </summary>
  public static void SwitchJustWordToAllowed(string word, string toWord, bool keepSwitchAfterDeath)
  {
    int index = allowedWords.IndexOf(word);
    allowedWords[index] = toWord;
    wcActivated[index] = false;
    AssetScript(staticWCAssets[index]).wordCraftWords = null;
    if (keepSwitchAfterDeath)
    {
      savedAllowedWords[index] = toWord; 
    }
    string[] words = toWord.Split('-');
    for (int j = 0; j < words.Length; j++)
    {
      int i = justWords.IndexOf(words[j]);
      justWords.RemoveAt(i);
      justWordsCrafted.RemoveAt(i);
      justWordsActivated.RemoveAt(i);
    }
  }

  /// <summary>
  /// Adds the whole word, not split on '-', as a just word and blanks its allowed entry.
  /// </summary>
  public static void RemoveWcWordFromWc(string word)
  {
    justWords.Add(word);
    allowedWords[allowedWords.IndexOf(word)] = string.Empty;
    justWordsCrafted.Add(false);
    justWordsActivated.Add(false);
  }

  /// <summary>
  /// The word must be in justWords. All three parallel lists lose the same index.
  /// </summary>
  public static void RemoveFromJustWords(string word)
  {
    int index = justWords.IndexOf(word);
    justWords.RemoveAt(index);
    justWordsCrafted.RemoveAt(index);
    justWordsActivated.RemoveAt(index);
  }

  /// <summary>
  /// Rebuilds allowedWords from the saved list and drops any saved entry that also appears, as a
  /// whole string, in justWords.
  /// </summary>
  public static void ResetAllowedWords()
  {
    allowedWords = new List<string>();
    for (int i = 0; i < savedAllowedWords.Length; i++)
    {      
      allowedWords.Add(savedAllowedWords[i]);
      if (justWords.Contains(savedAllowedWords[i]))
      {
        RemoveFromJustWords(savedAllowedWords[i]);
      }
    }
  }

  public static bool OtherGoldenLightIntersects(Vector2 point)
  {
    return (otherGoldenCollider != null) && otherGoldenCollider.OverlapPoint(point);
  }

  /// <summary>
  /// True when the point is inside any enabled golden sonar collider or inside the healing feather,
  /// when the feather is set.
  /// </summary>
  public static bool GoldenLightIntersectsWithPoint(Vector2 point)
  {
    bool intersetct = goldenSonarColliders.Any(goldenSonarCollider => goldenSonarCollider.enabled && goldenSonarCollider.OverlapPoint(point));
    return intersetct || (healingFeather != null && healingFeather.OverlapPoint(point));
  }

  public static bool GoldenLightIntersectsWithCollider(Collider2D collider)
  {
    // Tests only the centre of the collider's bounds, not its whole area.
    return GoldenLightIntersectsWithPoint(collider.bounds.center);
  }

  public static bool WhiteBubblesIntersectWithCollider(Collider2D collider)
  {
    // Tests only the centre of the collider's bounds against every enabled white-bubble sonar
    // collider.
    return whiteBubbleSonarColliders.Any(bubbleSonarCollider => bubbleSonarCollider.enabled && bubbleSonarCollider.OverlapPoint(collider.bounds.center));
  }

  /// <summary>
  /// Finds the word of the letter being touched, through a Letter under that letter's parent, and
  /// sets the horizontal velocity of every letter in the word to zero while keeping the vertical
  /// velocity.
  /// </summary>
  public static void BrakePushedWord()
  {
    if (World.letterBeingTouched != null)
    {
      int thisWCIndex = World.letterBeingTouched.parent.GetComponentInChildren<Letter>().horizontalListIndex;
      for (int i = 0; i < horizontalWordsLetters[thisWCIndex].Count; i++)
      {
        Rigidbody2D rigidbody = horizontalWordsLetters[thisWCIndex][i].letterBehaviour.thisRigisbody2D;
        rigidbody.velocity = new Vector3(0f, rigidbody.velocity.y, 0f);
      }
    }
  }
}
