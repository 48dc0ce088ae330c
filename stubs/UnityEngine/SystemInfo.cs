// Stand-in for the Unity engine (UnityEngine): SystemInfo. The device id is a hex hash of this
// machine's id (/etc/machine-id, else the machine name).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : "";
				if (id.Length == 0) id = Environment.MachineName;
				return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(id))).ToLowerInvariant();
			}
		}
	}
}
