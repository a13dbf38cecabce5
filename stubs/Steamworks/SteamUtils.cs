// Stands in for Steamworks.NET's SteamUtils: the client's image store. The local client holds no images,
// so every image handle is unknown.
namespace Steamworks
{
	public static class SteamUtils
	{
		public static bool GetImageSize(int iImage, out uint pnWidth, out uint pnHeight)
		{
			SteamAPI.Check();
			pnWidth = 0;
			pnHeight = 0;
			return false;
		}

		public static bool GetImageRGBA(int iImage, byte[] pubDest, int nDestBufferSize)
		{
			SteamAPI.Check();
			return false;
		}
	}
}
