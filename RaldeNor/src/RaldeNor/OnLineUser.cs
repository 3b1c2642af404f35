/*
 * Tracks online visitors in one static DataTable shared by every OnLineUser instance. The
 * constructor builds the table once under a static lock. AddUserToOnLine inserts or refreshes a
 * row keyed by session id, and IsUserOnLine looks a name up. CheckUserOnLine wraps its parameters
 * in a User and passes it to AddUserToOnLine. Nothing here removes rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI; 
using System.Web.UI.HtmlControls;


namespace RaldeNor
{
    /// <summary>
    /// OnLine 的摘要说明
    /// </summary>
    public class OnLineUser
    {

		private static DataTable _alluser;
		/// <summary>
		/// Guards only the lazy creation of _alluser; the row methods lock the table object
		/// instead.
		/// </summary>
		private static readonly object SyncRoot = new object();
		/// <summary>
		/// 获取当前所有在线用户信息表
		/// </summary>
		public DataTable alluser
		{
			get  {return _alluser;}
		}

		public OnLineUser()
		{

			lock (SyncRoot)
			{
				//在线用户信息表,如果为空就初始化
				if(_alluser==null)
				{
					//初始化在线用户信息表

					_alluser = new DataTable("onlineuser");
				
					//构建列
					DataColumn Col = new DataColumn();
					Col.DataType=System.Type.GetType("System.String");
					Col.ColumnName="name";
					Col.AutoIncrement=false;
					Col.Caption="name";
					Col.ReadOnly=false;
					Col.Unique=false;

					_alluser.Columns.Add(Col);

					Col = new DataColumn();
					Col.DataType=System.Type.GetType("System.String");
					Col.ColumnName="sessionid";
					Col.AutoIncrement=false;
					Col.Caption="sessionid";
					Col.ReadOnly=false;
					// Unique on sessionid makes Rows.Add throw if a session is added twice.
					// AddUserToOnLine avoids this by selecting the session first.
					Col.Unique=true;
					_alluser.Columns.Add(Col);

					Col = new DataColumn();
					Col.DataType=System.Type.GetType("System.String");
					Col.ColumnName="ip";
					Col.AutoIncrement=false;
					Col.Caption="ip";
					Col.ReadOnly=false;
					Col.Unique=false;
					_alluser.Columns.Add(Col);

					Col = new DataColumn();
					Col.DataType=System.Type.GetType("System.String");
					Col.ColumnName="iswhere";
					Col.AutoIncrement=false;
					Col.Caption="iswhere";
					Col.ReadOnly=false;
					Col.Unique=false;
					_alluser.Columns.Add(Col);

					Col = new DataColumn();
					Col.DataType=System.Type.GetType("System.DateTime");
					Col.ColumnName="lasttime";
					Col.AutoIncrement=false;
					Col.Caption="lasttime";
					Col.ReadOnly=false;
					Col.Unique=false;
					_alluser.Columns.Add(Col);

					Col = new DataColumn();
					Col.DataType=System.Type.GetType("System.DateTime");
					Col.ColumnName="curtime";
					Col.AutoIncrement=false;
					Col.Caption="curtime";
					Col.ReadOnly=false;
					Col.Unique=false;
					_alluser.Columns.Add(Col);

	   			}
			}
		} 

		//加入一个在线的用户
		public bool AddUserToOnLine(User user)
		{
			lock (_alluser)
			{
				// Single quotes are doubled so that a quote stays inside the filter's string
				// literal, e.g. a'b becomes 'a''b'.
				string filterExpression="sessionid='"+(user.sessionid==null?null:user.sessionid.Replace("'","''"))+"'";
				DataRow[] ResultSet=_alluser.Select(filterExpression);

				if(ResultSet.Length>0)
				{
					//如果已经存在,设置用户在线信息
					for(int i=0;i<ResultSet.Length;i++)
					{
						// An existing session only has curtime and iswhere refreshed; name, ip and
						// lasttime keep the values from its first insert.
						ResultSet[i]["curtime"]=DateTime.Now;
						ResultSet[i]["iswhere"]=user.iswhere;
 
					}
				}
				else
				{
					//如果没有在列表中
					//是新来的,加入新行
					try
					{
						DataRow dr=_alluser.NewRow();
						dr["name"]=user.name;
						dr["ip"]=user.ip;
						dr["iswhere"]=user.iswhere;
						dr["lasttime"]=user.lasttime;
						dr["curtime"]=DateTime.Now;
						dr["sessionid"]=user.sessionid;
	 
						_alluser.Rows.Add(dr);
					}
					catch(Exception e)
					{
						throw new Exception(e+"--------------------"+e.ToString());
					} 
				}

				//更新数据
				_alluser.AcceptChanges();
			}

			return true;
		}

		//查看某个指定的用户是否在线
		public bool IsUserOnLine(string name)
		{
			lock (_alluser)
			{
				// Matches the name across all sessions, so any one session under that name counts
				// as online. Quotes are doubled as in AddUserToOnLine.
				string filterExpression="name  ='"+(name==null?null:name.Replace("'","''"))+"'";
				DataRow[] ResultSet=_alluser.Select(filterExpression);

				if(ResultSet.Length>0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}

		}

		/// <summary>
		/// 检查用户是否登录
		/// </summary>
		/// <param name="name">登录用名</param>
		/// <param name="iswhere">浏览位置</param>
		/// <param name="sessionid">SessionID</param>
		/// <param name="ip">当前IP</param>
		/// <returns></returns>
		public bool CheckUserOnLine(string name,string iswhere,string sessionid,string ip)
		{
			User user = new User();
			user.name=name;
			user.iswhere=iswhere;
			// lasttime and curtime start at the same instant, but AddUserToOnLine uses lasttime
			// only when it creates a new row.
			user.lasttime=user.curtime=DateTime.Now;
			user.sessionid=sessionid;
			user.ip=ip; 
			//加入或修改用户在线时间
			OnLineUser ol=new OnLineUser();
  			// The new instance only reaches the shared static table, because the constructor skips
  			// creation once the table exists.
  			ol.AddUserToOnLine(user);

			// Always true: AddUserToOnLine either returns true or throws.
			return true;
		}

    }

}
