/*
 * Keeps an application-wide DataTable of signed-in users in Application["UserOnLine"], keyed by
 * UserID. Application_Start creates the table and starts a static timer.
 * Application_AcquireRequestState adds or refreshes the current user's row through
 * GetDataRowFromHttpApp, and ScheduledWorkCallback drops rows idle for more than 60 seconds.
 * Writers lock the table object while editing it and take Application.Lock only to store it back.
 * Application_Error maps unhandled errors to a redirect to the AccessError page.
 */
using System; 
using System.ComponentModel;
using System.Data;
using System.Threading; 
using System.Web;
using System.Web.SessionState; 
using System.Web.Security;
namespace FileManage
{
	/// <summary>
	/// WebApplication 应用程序对象
	/// </summary>
	public class Global : System.Web.HttpApplication
	{
		
		private const int interval = 60000;//每分钟清除一次超时的在线用户
		/// <summary>
		/// Static, and created only when null, so one timer serves the application even though
		/// ASP.NET creates several Global instances.
		/// </summary>
		private static Timer timer;

		private System.ComponentModel.IContainer components = null;

		#region 初始化对象
		public Global()
		{
			InitializeComponent();
		}	
		#endregion 

		#region 应用程序事件处理
		protected void Application_Start(Object sender, EventArgs e)
		{
			//初始化注册用户列表信息 
			DataTable dtOnLine = new DataTable();
			dtOnLine.Columns.Add("UserID");
			dtOnLine.Columns.Add("UserName");
			dtOnLine.Columns.Add("FirstRequestTime");
			dtOnLine.Columns.Add("LastRequestTime");
			dtOnLine.Columns.Add("ClientIP");
			dtOnLine.Columns.Add("ClientName");
			dtOnLine.Columns.Add("ClientAgent");

            //根据主键修改数据表的数据结构
            dtOnLine.PrimaryKey = new DataColumn[] { dtOnLine.Columns[0] };

			//更新数据表
			dtOnLine.AcceptChanges();

			//加锁，存放数据表到应用服务器Application
			Application.Lock();
			Application["UserOnLine"] = dtOnLine;
			Application.UnLock();

			//定时清除超时的在线用户(表存入Application之后才启动, 否则第一次清除会把空表存回)
			if (timer == null)
			{
				// A due time of 0 runs the first cleanup at once, then once per interval. The
				// sender passed as state is not read by the callback.
				timer = new Timer(new TimerCallback(ScheduledWorkCallback), sender,0, interval);
			}
		}

		protected void Session_Start(Object sender, EventArgs e)
		{
			Session["IsLogin"] = "";				//是否登录:""未登录;"UserLogin"用户登录;"AdminLogin"管理登录
			// Because UserID starts as "" rather than null, Application_AcquireRequestState still
			// records requests from sessions that have not logged in. All such sessions share the
			// single row whose key is "".
			Session["UserID"] = "";					//用户账号
			Session["SysID"] = "";					//系统代号
			Session["UserName"] = "";				//用户名称
			Session["DepartNo"] = "";				//部门编码
			Session["DepartName"] = "";				//部门名称
			Session["PositionNo"] = "";				//岗位编码
			Session["PositionName"] = "";			//岗位名称
			Session["RoleCode"] = "";				//角色编码
			Session["RoleName"] = "";				//角色名称
			Session["ItemName"] = "系统管理";
			Session["FormName"] = "系统桌面";
			Session["FileSaveDir"]= "";				//当前文件存储根目录路径
			Session["FileSaveURL"]= "";				//当前文件存储根目录URL
			Session["IsReg"] = "false";				//已注册窗口列表

		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{

		}
        
		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_AcquireRequestState(Object sender, EventArgs e)
		{
			HttpApplication app = (HttpApplication)sender; 
			if (app.Context.Session==null)return;

			//web.config 修改时reload,Session超时也会再调用Application_Start
			if (app.Context.Session["UserID"]==null)return;

			//取得当前用户名称
			string strUserID = app.Context.Session["UserID"].ToString();
			//取得当前在线用户列表
			DataTable dtOnLine = (DataTable)Application["UserOnLine"];

			// Locking the table itself serializes this edit with other requests and with
			// ScheduledWorkCallback, which locks the same object.
			lock (dtOnLine)
			{
				//根据当前用户判断用户在线信息
				DataRowCollection DrCollOnLine = dtOnLine.Rows;
				DataRow DrOnLine = DrCollOnLine.Find(strUserID);

				if (DrOnLine != null)
				{
					//判断原用户存在
					GetDataRowFromHttpApp(app,ref DrOnLine);
				}
				else
				{
					//新增用户在线记录
					DataRow DrNewOnLine = dtOnLine.NewRow();
					// A fresh row has an empty UserID, which tells GetDataRowFromHttpApp to fill
					// in the identity and client fields. The Find above, done under the same lock,
					// keeps Rows.Add from hitting a duplicate key.
					GetDataRowFromHttpApp(app,ref DrNewOnLine);
					dtOnLine.Rows.Add(DrNewOnLine);
				}

				//更新数据表
				dtOnLine.AcceptChanges();
			}

			//加锁，存放数据表到应用服务器Application
			Application.Lock();
			Application["UserOnLine"] = dtOnLine;
			Application.UnLock();
		}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{

		}
		#endregion

		#region 程序错误事件
		protected void Application_Error(Object sender, EventArgs e)
		{
			if(System.Convert.ToBoolean(System.Configuration.ConfigurationSettings.AppSettings["IsShowError"]))
			{
                //初始化变量
                string strError = "";
                string strPath = "";
                
                //根据不同类型错误获取信息
                Exception ex = Server.GetLastError();
                // The exact type name is compared, so only HttpException itself gets the
                // status-code messages. For example, a 404 yields the not-found text, while any
                // other exception passes its own message.
                if(ex.GetType().ToString()=="System.Web.HttpException")
                {
                    switch(((HttpException)ex).GetHttpCode())
                    { 
                        case 403:
						strError +="你没有权限浏览此页。";
                            break; 
                        case 404:
						strError +="系统没有此页。";
                            break; 
                        case 408:
						strError +="连接超时。";
                            break; 
                        case 500:
						strError +="服务器无法处理你的操作。";
                            break; 
                        case 503:
						strError +="服务器目前负荷太重，请稍后再试。"; 
                            break;
                        default: 
						strError +="服务器发生未知错误。";
                            break;
                    }
                }
                else
                {
					strError += Server.GetLastError().Message;
                }

				//读取错误信息
				strError = "pError="+Server.UrlEncode(strError);
				//读取出错页面信息
				strPath = Request.Path;
				// Both parts are URL-encoded so that characters such as & or = in the message or
				// path cannot break the query string.
				strError +="&pPath=" + Server.UrlEncode(strPath);
				//清空错误日志
				Server.ClearError();
				//转向错误页面
				Response.Redirect("/" + System.Configuration.ConfigurationSettings.AppSettings["ProgramName"] +"/FrameWork/CommForm/AccessError.aspx?" + strError,true);
			}
		}
		#endregion

		#region SESSION、APPLICATION始终事件 
		protected void Session_End(Object sender, EventArgs e)
		{

		}

		protected void Application_End(Object sender, EventArgs e)
		{
	
		}
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    this.components = new System.ComponentModel.Container();
		}
		#endregion 

		#region 重新定义方法

		#region "根据登录用户判断用户状态"
		/// <summary>
		/// Fills or refreshes one online-table row from the current request. It returns without
		/// change when the session, UserID or UserName is missing.
		/// </summary>
		private void GetDataRowFromHttpApp(HttpApplication mApp,ref DataRow mRow)
		{

			if (mApp.Context.Session==null)return;
			//系统初始化后Sesion重建会调用Application_Start再次调用Application_AcquireRequestState
			//取出当前登录用户
			if (mApp.Context.Session["UserID"]==null || mApp.Context.Session["UserName"]==null)return;

			string strUserID = mApp.Context.Session["UserID"].ToString();
			string strUserName = mApp.Context.Session["UserName"].ToString();

			// A just-created row holds DBNull, whose ToString is empty. Identity, first-request
			// time and client details are therefore written once, while existing rows only get
			// LastRequestTime below.
			if(mRow["UserID"].ToString().Length < 1)
			{
				//抢先进入工作平台
				mRow["UserID"] =  strUserID;
				mRow["UserName"] = strUserName;
				mRow["FirstRequestTime"] = DateTime.Now;
				mRow["ClientIP"] = mApp.Context.Request.UserHostAddress;
				mRow["ClientName"] = mApp.Context.Request.UserHostName;
				mRow["ClientAgent"] = mApp.Context.Request.UserAgent;
			}
 
			//实时更新Session状态
			mRow["LastRequestTime"] = DateTime.Now;
			 
		}
		#endregion

        #region 定时清除在线用户
        private void ScheduledWorkCallback(Object sender)
		{
			//删除超时60秒以上的会话
			string strDelRows = "Convert(LastRequestTime,'System.DateTime') < Convert('" + System.DateTime.Now.AddSeconds(-60).ToString() + "','System.DateTime')";

			// LastRequestTime is a string column, so the filter above converts it and the cutoff
			// back to DateTime before comparing. For example, at 10:05:00 it selects rows last
			// seen before 10:04:00.
			DataTable dtOnLine = (DataTable)Application["UserOnLine"];

			if (dtOnLine!=null)
			{
				lock (dtOnLine)
				{
					//删除会话
					foreach(DataRow Dr in dtOnLine.Select(strDelRows))
					{
						// Select returns an array, so deleting inside the loop does not disturb
						// the enumeration. AcceptChanges then removes the deleted rows from the
						// table.
						Dr.Delete();
					}
		 
					//更新数据表
					dtOnLine.AcceptChanges();
				}

			}

			//加锁，存放数据表到应用服务器Application
			Application.Lock();
			Application["UserOnLine"] = dtOnLine;
			Application.UnLock();

		}
        #endregion

		#endregion
	}
} 
