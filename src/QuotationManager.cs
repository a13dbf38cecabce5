/*
 * Loads the quotation text once, in the static constructor on first use, and answers count and
 * progress queries from it. A quotation's index is its position in the file and is also its save
 * key, so reordering the file changes which saved flags belong to which quotation. Every found
 * check reads the save again; nothing found is cached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The quotations collected in the game. Text and chapter come from Resources/Quotations.txt
// (blocks parted by an empty line: the chapter number, then the quotation's lines);
// whether a quotation was found is kept in the save as "quote_<index>" = 1.
public static class QuotationManager
{
	public static int staticQoutationsCount;
	static List<string> quotations = new List<string>();
	static List<int> chapters = new List<int>();

	static QuotationManager()
	{
		TextAsset quotationsFile = Resources.Load<TextAsset>("Quotations");
		// Carriage returns are dropped so Windows line ends split too. For example, the block
		// "2\nLine one\nLine two" gives chapter 2 and the text "Line one\nLine two".
		string[] blocks = quotationsFile.text.Replace("\r", "").Trim().Split(new string[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries);
		for(int i = 0; i < blocks.Length; i++)
		{
			string block = blocks[i].Trim();
			// Each block needs a chapter line and a text line. A one-line block gives -1 here, and
			// Substring throws.
			int lineEnd = block.IndexOf('\n');
			chapters.Add(int.Parse(block.Substring(0, lineEnd)));
			quotations.Add(block.Substring(lineEnd + 1));
		}
		staticQoutationsCount = quotations.Count;
	}

	public static int GetQuotationsCount()
	{
		return quotations.Count;
	}

	public static string GetQuotation(int index)
	{
		return quotations[index];
	}

	public static bool IsQuoteFound(int index)
	{
		return SaveGameWrapper.getInstance().GetInt("quote_" + index) == 1;
	}

	public static int getNumberOfFoundQuotes()
	{
		int count = 0;
		for(int i = 0; i < quotations.Count; i++)
		{
			if(IsQuoteFound(i))
			{
				count++;
			}
		}
		return count;
	}

	public static int GetNumberOfQuotationsForChapter(int chapter)
	{
		int count = 0;
		for(int i = 0; i < quotations.Count; i++)
		{
			if(chapters[i] == chapter)
			{
				count++;
			}
		}
		return count;
	}

	public static int GetNumberOfQuotationsFoundForChapter(int chapter)
	{
		int count = 0;
		for(int i = 0; i < quotations.Count; i++)
		{
			if(chapters[i] == chapter && IsQuoteFound(i))
			{
				count++;
			}
		}
		return count;
	}

	public static void ResetFoundQuotations()
	{
		for(int i = 0; i < quotations.Count; i++)
		{
			SaveGameWrapper.getInstance().SetInt("quote_" + i, 0);
		}
	}
}
