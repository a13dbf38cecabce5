namespace myClasses
{
	public static class StringManager
	{
		// The letters joined last to first.
		public static string GetReversedWord(string[] letters)
		{
			string word = string.Empty;
			for (int i = letters.Length - 1; i >= 0; i--)
			{
				word += letters[i];
			}
			return word;
		}
	}
}
