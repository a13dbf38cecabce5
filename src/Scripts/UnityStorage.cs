/*
 * Stores values in PlayerPrefs under keys prefixed with mPrefix. Each written key is recorded in a
 * per-type list, stored as one dash-joined string, so that resetStorage can delete everything this
 * wrapper wrote.
 */
using UnityEngine;

/// <summary>
/// Just a wrapper to put UnityEngine.PlayerPrefs into object!
/// </summary>
public class UnityStorage : SaveGameStorage 
{
  private string mPrefix = string.Empty;
  /// <summary>
  /// With the default empty prefix, keys are used exactly as given.
  /// </summary>
  public UnityStorage(string prefix = "") {
    mPrefix = prefix;
  }

  private string getRealKey(string _key) {
    return mPrefix + _key;
  }

  public void resetStorage() {
    foreach (string list in new string[] { "keysString", "keysFloat", "keysInt" }) {
      // The lists hold keys that already carry the prefix, so they are deleted as stored.
      foreach (string key in UnityEngine.PlayerPrefs.GetString(getRealKey(list)).Split('-')) {
        UnityEngine.PlayerPrefs.DeleteKey(key);
      }
      // The list entry itself is removed after the keys it names.
      UnityEngine.PlayerPrefs.DeleteKey(getRealKey(list));
    }
  }

  public void saveStorage() {
    UnityEngine.PlayerPrefs.Save();
  }

  public bool hasKey(string _name) {
    _name = getRealKey(_name);
    return UnityEngine.PlayerPrefs.HasKey(_name);
  }

  public string getString(string _name) {
    _name = getRealKey(_name);
    return UnityEngine.PlayerPrefs.GetString(_name);
  }

  public void setString(string _name, string _value) {
    _name = getRealKey(_name);
    UnityEngine.PlayerPrefs.SetString(_name, _value);
    // The list key is prefixed too, so storages with different prefixes keep separate lists.
    addKey(getRealKey("keysString"), _name);
  }

  public float getFloat(string _name) {
    _name = getRealKey(_name);
    return UnityEngine.PlayerPrefs.GetFloat(_name);
  }

  public void setFloat(string _name, float _value) {
    _name = getRealKey(_name);
    UnityEngine.PlayerPrefs.SetFloat(_name, _value);
    addKey(getRealKey("keysFloat"), _name);
  }

  public int getInt(string _name) {
    _name = getRealKey(_name);
    return UnityEngine.PlayerPrefs.GetInt(_name);
  }

  public void setInt(string _name, int _value) {
    _name = getRealKey(_name);
    UnityEngine.PlayerPrefs.SetInt(_name, _value);
    addKey(getRealKey("keysInt"), _name);
  }

    /**
  * Save globally accessible keys list
  */
  private void addKey(string _list, string _key) {
    if(UnityEngine.PlayerPrefs.HasKey(_list)) {
      string keys = UnityEngine.PlayerPrefs.GetString(_list);
      // Wrapping both sides in dashes matches whole entries only. For example, "a-bc" does not
      // contain "b", because "-a-bc-" lacks "-b-".
      if (("-" + keys + "-").Contains("-" + _key + "-")) {
        return;
      }
      keys += "-" + _key;
      UnityEngine.PlayerPrefs.SetString(_list, keys);
    } else {
      // The first key starts the list with no leading dash.
      UnityEngine.PlayerPrefs.SetString(_list, _key);
    }
  }
}
