using System;
using GcPopedom.PopedomClass;

namespace ChoosePageClass
{
	/// <summary>
	/// 选择页的封装类
	/// </summary>
	public class ChoosePage : System.Web.UI.Page
	{
		/// <summary>
		/// 公共方法类
		/// </summary>
		public ComFunction.FunctionClass FunClass = new ComFunction.FunctionClass();
		/// <summary>
		/// 权限处理类
		/// </summary>
		public PopedomService PdmClass = new PopedomService();
	}
}
