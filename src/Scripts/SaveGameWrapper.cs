/*
 * A lazily created single instance chooses its backend once, at construction: Steam Cloud storage
 * when SteamCloudStorage.isAvailable reports it, UnityStorage otherwise. Every getter and setter
 * forwards to that backend, and the dictionary methods pack a string-to-bool map into one string
 * value.
 */
using System.Collections.Generic;

/// <summary>
/// The save game: Steam Cloud when available, else PlayerPrefs.
/// </summary>
public class SaveGameWrapper
{
	private static SaveGameWrapper mInstance;

	private SaveGameStorage mStorage;
	private bool mCloudStorage;

	public static SaveGameWrapper getInstance()
	{
		if (mInstance == null) {
			mInstance = new SaveGameWrapper();
		}
		return mInstance;
	}

	private SaveGameWrapper()
	{
		mCloudStorage = SteamCloudStorage.isAvailable();
		if (mCloudStorage) {
			mStorage = new SteamCloudStorage();
		} else {
			mStorage = new UnityStorage();
		}
	}

	public bool IsCloudStorageAvailable()
	{
		return mCloudStorage;
	}

	public void SaveGameStorage()
	{
		mStorage.saveStorage();
	}

	public void ResetEverything()
	{
		mStorage.resetStorage();
	}

	public bool HasKey(string _key)
	{
		return mStorage.hasKey(_key);
	}

	public int GetInt(string _key)
	{
		return mStorage.getInt(_key);
	}

	public void SetInt(string _key, int _value)
	{
		mStorage.setInt(_key, _value);
	}

	public float GetFloat(string _key)
	{
		return mStorage.getFloat(_key);
	}

	public void SetFloat(string _key, float _value)
	{
		mStorage.setFloat(_key, _value);
	}

	public string GetString(string _key)
	{
		return mStorage.getString(_key);
	}

	public void SetString(string _key, string _value)
	{
		mStorage.setString(_key, _value);
	}

	// Kept as one string: "key:1|key:0"
	public Dictionary<string, bool> GetDictionary(string _key)
	{
		Dictionary<string, bool> dictionary = new Dictionary<string, bool>();
		if (!mStorage.hasKey(_key)) {
			return dictionary;
		}
		foreach (string entry in mStorage.getString(_key).Split('|')) {
			// The last ':' splits, so "a:b:1" gives key "a:b" with true. Entries with no key
			// before a ':' are skipped, values other than "1" read as false, and a repeated key
			// keeps its last value.
			int i = entry.LastIndexOf(':');
			if (i > 0) {
				dictionary[entry.Substring(0, i)] = entry.Substring(i + 1) == "1";
			}
		}
		return dictionary;
	}

	public void SetDictionary(string _key, Dictionary<string, bool> _dictionary)
	{
		List<string> entries = new List<string>();
		foreach (KeyValuePair<string, bool> pair in _dictionary) {
			entries.Add(pair.Key + ":" + (pair.Value ? "1" : "0"));
		}
		// An empty map stores an empty string, which reads back as an empty map.
		mStorage.setString(_key, string.Join("|", entries.ToArray()));
	}
}
