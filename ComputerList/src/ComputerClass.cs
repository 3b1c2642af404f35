// In place of the disk's serial number, this machine's identifier is read from the host (/etc/machine-id).
using System;
using System.IO;

namespace ComputerList
{
	/// <summary>
	/// 本机信息类
	/// </summary>
	public class ComputerClass
	{
		public ComputerClass()
		{
		}

		/// <summary>
		/// 取得本机的标识码 (机器的 machine-id)
		/// </summary>
		public string GetDiskID()
		{
			return File.ReadAllText("/etc/machine-id").Trim().ToUpper();
		}
	}
}
