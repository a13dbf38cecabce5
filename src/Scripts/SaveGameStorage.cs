/// <summary>
/// A place to keep the save game: Steam Cloud or PlayerPrefs.
/// </summary>
public interface SaveGameStorage
{
	void saveStorage();
	void resetStorage();
	bool hasKey(string _name);
	string getString(string _name);
	void setString(string _name, string _value);
	float getFloat(string _name);
	void setFloat(string _name, float _value);
	int getInt(string _name);
	void setInt(string _name, int _value);
}
