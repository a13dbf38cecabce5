// Stands in for Steamworks.NET's SteamRemoteStorage: the user's Steam Cloud files, kept in the folder
// SteamAPI.storagePath/remote.
using System;
using System.IO;

namespace Steamworks
{
	public static class SteamRemoteStorage
	{
		// The user's Steam client setting "Steam Cloud enabled".
		public static bool cloudEnabledForAccount = true;

		private static string FilePath(string pchFile)
		{
			return Path.Combine(SteamAPI.storagePath, "remote", pchFile);
		}

		// The files stay in the local folder either way.
		public static void SetCloudEnabledForApp(bool bEnabled)
		{
			SteamAPI.Check();
		}

		public static bool IsCloudEnabledForAccount()
		{
			SteamAPI.Check();
			return cloudEnabledForAccount;
		}

		public static bool FileExists(string pchFile)
		{
			SteamAPI.Check();
			return File.Exists(FilePath(pchFile));
		}

		public static int GetFileSize(string pchFile)
		{
			SteamAPI.Check();
			return File.Exists(FilePath(pchFile)) ? (int)new FileInfo(FilePath(pchFile)).Length : 0;
		}

		public static int FileRead(string pchFile, byte[] pvData, int cubDataToRead)
		{
			SteamAPI.Check();
			if (!File.Exists(FilePath(pchFile))) {
				return 0;
			}
			byte[] data = File.ReadAllBytes(FilePath(pchFile));
			int n = Math.Min(data.Length, cubDataToRead);
			Array.Copy(data, pvData, n);
			return n;
		}

		public static bool FileWrite(string pchFile, byte[] pvData, int cubData)
		{
			SteamAPI.Check();
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath(pchFile)));
			byte[] data = new byte[cubData];
			Array.Copy(pvData, data, cubData);
			File.WriteAllBytes(FilePath(pchFile), data);
			return true;
		}
	}
}
