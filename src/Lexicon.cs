using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// The English word list the found words are checked against. The dictionary is Debian's wamerican list when it is
/// installed, else the small list under Resources/Dictionary; the antonym list is read from Resources when it is there.
/// </summary>
public class Lexicon
{
	public const string systemWordList = "/usr/share/dict/american-english";
	HashSet<string> words = new HashSet<string>();

	public Lexicon(string dictPath, string antonymPath)
	{
		if (File.Exists(systemWordList))
		{
			AddWords(File.ReadAllText(systemWordList));
		}
		else
		{
			AddResourceWords(dictPath);
		}
		AddResourceWords(antonymPath);
	}

	void AddResourceWords(string path)
	{
		// Resources.Load takes the path without its extension, so "Dictionary/en-bilals.dict"
		// loads "Dictionary/en-bilals". A missing asset adds nothing.
		TextAsset list = Resources.Load<TextAsset>(Path.ChangeExtension(path, null));
		if (list)
		{
			AddWords(list.text);
		}
	}

	void AddWords(string text)
	{
		foreach (string line in text.Split('\n'))
		{
			// Trim strips the carriage return left by CRLF files. A trailing newline adds one
			// empty string to the set.
			words.Add(line.Trim());
		}
	}

	public bool Contains(string word)
	{
		return words.Contains(word);
	}

	public static string ABCOnly(string word)
	{
		System.Text.StringBuilder letters = new System.Text.StringBuilder();
		foreach (char c in word)
		{
			if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z'))
			{
				letters.Append(c);
			}
		}
		return letters.ToString();
	}
}
