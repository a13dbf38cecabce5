/*
 * Keeps string, int and float settings in three in-memory dictionaries and saves them as three
 * Steam Remote Storage files. The constructor turns on cloud storage for the app and loads each
 * file that exists. Each file holds an XML items element whose item children carry id and value
 * attributes, stored as the raw two-byte-per-char bytes of that text. Getters and setters change
 * only the dictionaries, so changes reach the cloud only when saveStorage runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Steamworks;

/// <summary>
/// Just a wrapper to put Steam Cloud into SaveGameStorage object!
/// </summary>
public class SteamCloudStorage : SaveGameStorage 
{
	//Rather than create a custom class for storing our save game data
	//in a custom file format, we keep generic dictionaries and use
	//LINQ to XML to encapsulate
	//all the saving and loading from local storage to the outside 
	//function calls (GetString(), SetInt(), etc...)
	private string mSaveGameFileInt = "typomansavegame.int";
	private string mSaveGameFileFloat = "typomansavegame.float";
	private string mSaveGameFileString = "typomansavegame.string";
	/// <summary>
	/// Each value type has its own dictionary, so one key can exist in several at once with
	/// different values.
	/// </summary>
	private Dictionary<string, string> mStrings = new Dictionary<string, string>();
	private Dictionary<string, int> mInts = new Dictionary<string, int>();
	private Dictionary<string, float> mFloats = new Dictionary<string, float>();

	public SteamCloudStorage() {
		SteamRemoteStorage.SetCloudEnabledForApp(true);
		loadDatafromRemoteFile();
	}

	private void loadDatafromRemoteFile() {
		if (SteamRemoteStorage.FileExists(mSaveGameFileInt)) {
			int fileSize = SteamRemoteStorage.GetFileSize(mSaveGameFileInt);
			byte[] fileContents = new byte[fileSize];
			SteamRemoteStorage.FileRead(mSaveGameFileInt, fileContents, fileSize);

			// Each char takes two bytes, so a 10-byte file gives 5 chars and an odd last byte is
			// dropped. BlockCopy copies raw memory, so the byte order is the machine's own, the
			// same order saveStorage writes.
			char[] chars = new char[fileSize / 2];
			Buffer.BlockCopy(fileContents, 0, chars, 0, chars.Length * 2);
			string xmlString = new string(chars);
			XElement xmlContainer = XElement.Parse(xmlString);
			// A file with no item elements gives an empty dictionary, and a repeated id makes
			// ToDictionary throw. The loaded dictionary replaces the one made by the field
			// initializer.
			mInts = xmlContainer.Descendants("item").ToDictionary(x=>(string)x.Attribute("id"), x=>(Int32)x.Attribute("value"));
		}

		if (SteamRemoteStorage.FileExists(mSaveGameFileFloat)) {
			int fileSize = SteamRemoteStorage.GetFileSize(mSaveGameFileFloat);
			byte[] fileContents = new byte[fileSize];
			SteamRemoteStorage.FileRead(mSaveGameFileFloat, fileContents, fileSize);

			char[] chars = new char[fileSize / 2];
			Buffer.BlockCopy(fileContents, 0, chars, 0, chars.Length * 2);
			string xmlString = new string(chars);
			XElement xmlContainer = XElement.Parse(xmlString);
			mFloats = xmlContainer.Descendants("item").ToDictionary(x=>(string)x.Attribute("id"), x=>(float)x.Attribute("value"));
		}

		if (SteamRemoteStorage.FileExists(mSaveGameFileString)) {
			int fileSize = SteamRemoteStorage.GetFileSize(mSaveGameFileString);
			byte[] fileContents = new byte[fileSize];
			SteamRemoteStorage.FileRead(mSaveGameFileString, fileContents, fileSize);

			char[] chars = new char[fileSize / 2];
			Buffer.BlockCopy(fileContents, 0, chars, 0, chars.Length * 2);
			string xmlString = new string(chars);
			XElement xmlContainer = XElement.Parse(xmlString);
			mStrings = xmlContainer.Descendants("item").ToDictionary(x=>(string)x.Attribute("id"), x=>(string)x.Attribute("value"));
		}
	}

	public void saveStorage() {
		XElement xmlItemsInt = new XElement("items",
				from kv in mInts
				select new XElement("item",
						new XAttribute("id", kv.Key),
						new XAttribute("value", kv.Value)
						)
				);
		string strIntsXml = xmlItemsInt.ToString();
		// Each char takes two bytes, so a 20-char XML string becomes 40 bytes.
		byte[] intData = new byte[strIntsXml.Length * 2];
		Buffer.BlockCopy(strIntsXml.ToCharArray(), 0, intData, 0, intData.Length);
		bool workResult = SteamRemoteStorage.FileWrite(mSaveGameFileInt, intData, intData.Length);

		XElement xmlItemsFloat = new XElement("items",
				from kv in mFloats
				select new XElement("item",
						new XAttribute("id", kv.Key),
						new XAttribute("value", kv.Value)
						)
				);
		string strFloatsXml = xmlItemsFloat.ToString();
		byte[] floatData = new byte[strFloatsXml.Length * 2];
		Buffer.BlockCopy(strFloatsXml.ToCharArray(), 0, floatData, 0, floatData.Length);
		SteamRemoteStorage.FileWrite(mSaveGameFileFloat, floatData, floatData.Length);

		XElement xmlItemsStrings = new XElement("items",
				from kv in mStrings
				select new XElement("item",
						new XAttribute("id", kv.Key),
						new XAttribute("value", kv.Value)
						)
				);
		string strStringsXml = xmlItemsStrings.ToString();
		byte[] stringData = new byte[strStringsXml.Length * 2];
		Buffer.BlockCopy(strStringsXml.ToCharArray(), 0, stringData, 0, stringData.Length);
		SteamRemoteStorage.FileWrite(mSaveGameFileString, stringData, stringData.Length);
	}

	/// <summary>
	/// Clears all three tables and writes the empty sets to the cloud at once, overwriting the
	/// stored files.
	/// </summary>
	public void resetStorage() {
		mStrings = new Dictionary<string, string>();
		mInts = new Dictionary<string, int>();
		mFloats = new Dictionary<string, float>();
		saveStorage();
	}

    /// <summary>
    /// Static, so it needs no instance. It returns true only when Steam is initialized and cloud
    /// storage is enabled for the account.
    /// </summary>
    public static bool isAvailable()
    {
        if (!SteamManager.Initialized)
            return false;

        if (!SteamRemoteStorage.IsCloudEnabledForAccount())
            return false;

        return true;
    }

	/// <summary>
	/// The getters insert defaults for missing keys, so once a name has been read, this returns
	/// true for it.
	/// </summary>
	public bool hasKey(string _name) {
		return mInts.ContainsKey(_name) || mFloats.ContainsKey(_name) || mStrings.ContainsKey(_name);
	}

	public string getString(string _name) {
		if(!mStrings.ContainsKey(_name)) {
			// A missing string key is stored as empty and is written out on the next save.
			mStrings[_name] = string.Empty;
		}
		return mStrings[_name];
	}

	public void setString(string _name, string _value) {
		mStrings[_name] = _value;
	}

	// Float
	public float getFloat(string _name) {
		if(!mFloats.ContainsKey(_name)) {
			mFloats[_name] = 0.0f;
		}
		return mFloats[_name];
	}

	public void setFloat(string _name, float _value) {
		mFloats[_name] = _value;
	}

	// Integer
	public int getInt(string _name) {
		if(!mInts.ContainsKey(_name)) {
			mInts[_name] = 0;
		}
		return mInts[_name];
	}

	public void setInt(string _name, int _value) {
		mInts[_name] = _value;
	}

    /// <summary>
    /// These item classes carry XmlSerializer attributes that match the id/value layout, while the
    /// load and save code here reads and builds the XML with LINQ to XML.
    /// </summary>
    public class IntItem
    {
        [XmlAttribute]
        public string id;

        [XmlAttribute]
        public int value;
    }

    public class FloatItem
    {
        [XmlAttribute]
        public string id;

        [XmlAttribute]
        public float value;
    }

    public class StringItem
    {
        [XmlAttribute]
        public string id;

        [XmlAttribute]
        public string value;
    }
}
