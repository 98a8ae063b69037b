// Stand-in for the Unity engine: UnityEngine.Screen and SystemInfo.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public static class SystemInfo
	{
		// A stable id for this machine, as the device's id is stable for the device.
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] h = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return Convert.ToHexString(h).ToLowerInvariant();
			}
		}
	}
}
