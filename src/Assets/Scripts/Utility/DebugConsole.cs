using System.Collections.Generic;

// The developer's list of debug lines (e.g. the words found), for a host or overlay to show.
public static class DebugConsole
{
	public static List<string> lines = new List<string>();

	public static void Clear()
	{
		lines.Clear();
	}

	public static void Log(string line)
	{
		lines.Add(line);
	}
}
