using System;

namespace FrameWork.ComClass
{
	/// <summary>
	/// 框架公共方法类
	/// </summary>
	public class FunClass
	{
		/// <summary>
		/// 将文件大小转换为字符串形式
		/// </summary>
		public static string ShowSizeCs(Double pFileSize)
		{
			return ComFunction.FunctionClass.ShowSize(pFileSize);
		}
	}
}
