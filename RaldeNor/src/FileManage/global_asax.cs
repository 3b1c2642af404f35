namespace ASP
{
	/// <summary>
	/// Global.asax 的应用程序类, 页面的 ApplicationInstance 属性以此为类型
	/// </summary>
	public class global_asax : FileManage.Global
	{
	}
}
