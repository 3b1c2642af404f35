using System;

namespace GcPopedom.PdmClassInterfaceClass
{
	/// <summary>
	/// 权限处理类接口
	/// </summary>
	public interface PdmClassInterface
	{
	}
}
