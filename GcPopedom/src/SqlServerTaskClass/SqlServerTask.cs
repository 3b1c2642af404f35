/*
 * Serves a web permission module from one SQL Server connection. It handles page-access checks,
 * button enabling, login checks, and create/read/update/delete for menus, forms, actions, roles,
 * per-user grants, users, dictionary codes and departments, and it builds tree text and XML for
 * tree widgets. The query methods open the shared SqlCon, run one statement and close it in a
 * finally block, so calls on one instance must run one at a time. A method that needs an extra
 * query (a duplicate check, a child count, recursion) runs it before it opens the connection for
 * its own statement. A page load goes through GetPagePopedom, which folds a user's permission rows
 * into one 41-character string, and then PageRefreshButton, which applies that string to the
 * page's buttons. Write methods mostly report their result as small integer codes listed above
 * each method rather than by throwing.
 */
#region
using System; 
using System.Configuration;
using System.Data; 
using System.Data.SqlClient;  
using GcPopedom.PdmClassStructuralClass;
using NormeZa.Web.ChooseDbGrid;
using System.Web.UI;
using System.Web.UI.WebControls;
#endregion

namespace SqlServerTaskClass
{
	/// <summary>
	/// 链接SQLSERVER数据库的类
	/// </summary>
	public class SqlServerTask : GcPopedom.PdmClassInterfaceClass.PdmClassInterface
	{
		/// <summary>
		/// The single connection that every query method shares. It is created closed and each
		/// method opens it, runs its command and closes it again, so it stays open only during one
		/// call. SqlConnection.Open throws when the connection is already open, so one instance
		/// cannot serve overlapping calls, and a helper called from another method must run while
		/// the connection is closed.
		/// </summary>
		public SqlConnection SqlCon;
		public SqlServerTask()
		{
			// Reads the connection string from the appSettings key "ConnectString". Nothing is
			// opened here, so a missing or bad value only shows up when the first query method
			// calls Open.
			SqlCon = new SqlConnection(ConfigurationSettings.AppSettings["ConnectString"]);
		}

		#region 生成SQL参数
		/// <summary>
		/// 生成SQL参数,空值按空字符串处理
		/// </summary>
		/// <param name="pName"></param>
		/// <param name="pValue"></param>
		/// <returns></returns>
		private SqlParameter NewPara(string pName,string pValue)
		{
			// Turns a null value into an empty string. A SqlParameter whose Value is null is not
			// sent to the server, and the statement would then fail for a missing parameter; with
			// this, every NewPara parameter carries a string. For example, a null remark is stored
			// as "".
			return new SqlParameter(pName, pValue == null ? "" : pValue);
		}
		#endregion

		#region 绑定下拉框
		/// <summary>
		/// 绑定下拉框类型
		/// </summary>
		/// <param name="Dd_List"></param>
		/// <param name="sTextField"></param>
		/// <param name="sValueField"></param>
		/// <param name="sSQLText"></param>
		public void BindDropDownList(DropDownList Dd_List,string sTextField,string sValueField,string sSQLText)
		{			
			// Clears the list first so that repeated calls do not pile up items from earlier
			// binds.
			Dd_List.Items.Clear();
			Dd_List.DataTextField =sTextField ;
			Dd_List.DataValueField =sValueField ;
			// SelectToDataSet returns null when its query fails, so the list may get no data rows
			// and end up holding only the blank item added below.
			Dd_List.DataSource = this.SelectToDataSet(sSQLText);						
			Dd_List.DataBind();
			// Appends a blank entry after the data rows and selects it, so the list opens with
			// nothing chosen. With three rows the items are r1, r2, r3, "" and SelectedIndex
			// becomes 3.
			Dd_List.Items.Add("");
			Dd_List.SelectedIndex =Dd_List.Items.Count -1 ;
		}
		#endregion

		#region 绑定下拉框
		/// <summary>
		/// 绑定下拉框类型
		/// </summary>
		/// <param name="Dd_List"></param>
		/// <param name="sTextField"></param>
		/// <param name="sValueField"></param>
		/// <param name="sAddText"></param>
		/// <param name="sAddValue"></param>
		/// <param name="sSQLText"></param>
		public void AddBindDropDownList(DropDownList Dd_List,string sTextField,string sValueField,string sAddText,string sAddValue, string sSQLText)
		{
			// The caller's extra item is built up front but is inserted only after binding, so
			// DataBind cannot overwrite it. Unlike BindDropDownList, this method does not call
			// Items.Clear() itself.
			ListItem Item = new ListItem(sAddText, sAddValue);

			Dd_List.DataTextField =sTextField ;
			Dd_List.DataValueField =sValueField ;
			Dd_List.DataSource = this.SelectToDataSet(sSQLText);						
			Dd_List.DataBind();
			Dd_List.Items.Add("");
			// Puts the extra item at the top after the blank has been appended at the end. With
			// three data rows the list reads Item, r1, r2, r3, "" and the selection lands on index
			// 4, the blank.
			Dd_List.Items.Insert(0,Item);
			Dd_List.SelectedIndex =Dd_List.Items.Count -1 ;
		}
		#endregion

		#region 代码翻译为名称
		/// <summary>
		/// 代码翻译为名称
		/// </summary>
		/// <param name="pFieldName"></param>
		/// <param name="SQLText"></param>	
		/// <returns></returns>
		public string GetCodeToName(string pFieldName, string SQLText)
		{
			string wstr = "";
			// Open sits before the try, so a connection failure reaches the caller as an exception
			// instead of producing "ErrorInf".
			SqlCon.Open();
			SqlCommand Com = new SqlCommand(SQLText,SqlCon);
			try
			{
				SqlDataReader Reader = Com.ExecuteReader();
				// Only the first row matters: its pFieldName column is read, the reader is closed
				// and the loop exits. With no rows wstr stays "", so callers get an empty name.
				// Any query error, or a column name the result lacks, turns into the marker
				// "ErrorInf".
				while (Reader.Read())
				{
					wstr = Reader[pFieldName].ToString();
					Reader.Close();
					break;
				}
			}
			catch 
			{
				wstr = "ErrorInf";
			}
			finally
			{
				Com.Dispose();
				SqlCon.Close();
			}
			
			return wstr;
		}
		#endregion

		#region 查询数据,返回结果集
		/// <summary>
		/// 查询数据,返回结果集
		/// </summary>
		/// <param name="SQLText"></param>
		/// <returns></returns>
		public DataSet SelectToDataSet(string SQLText)
		{
			SqlCon.Open();
			SqlCommand Com = new SqlCommand(SQLText,SqlCon);
			SqlDataAdapter dDataAdapter=new SqlDataAdapter();
			dDataAdapter.SelectCommand=Com;
			DataSet ds=new DataSet();
			try
			{
				// Fill runs the query and loads every result set into ds, so the caller holds
				// complete tables after the connection closes. This is what lets GetUserLists and
				// GetDeptLists issue more queries and recurse while they walk rows.
				dDataAdapter.Fill(ds);
			}
			catch
			{
				// Any query error yields null rather than an exception, so a caller must check for
				// null before reading Tables. The finally block still closes the connection after
				// this return.
				return null;
			}
			finally
			{
				SqlCon.Close();
			}
			return ds;
		}

		/// <summary>
		/// 带参数查询数据,返回结果集
		/// </summary>
		/// <param name="SQLText"></param>
		/// <param name="pParas"></param>
		/// <returns></returns>
		private DataSet SelectToDataSet(string SQLText,params SqlParameter[] pParas)
		{
			SqlCon.Open();
			SqlCommand Com = new SqlCommand(SQLText,SqlCon);
			// Attaches the caller's parameters to the command. Each SqlParameter must be fresh for
			// this call, because one already held by another command's collection is rejected; the
			// callers in this class build them inline with NewPara.
			foreach(SqlParameter para in pParas)
			{
				Com.Parameters.Add(para);
			}
			SqlDataAdapter dDataAdapter=new SqlDataAdapter();
			dDataAdapter.SelectCommand=Com;
			DataSet ds=new DataSet();
			try
			{
				dDataAdapter.Fill(ds);
			}
			catch
			{
				return null;
			}
			finally
			{
				SqlCon.Close();
			}
			return ds;
		}
		#endregion 查询数据,返回结果集
		
		#region 判断是否存在
		/// <summary>
		/// 判断是否存在
		/// </summary>
		/// <param name="SQLText"></param>
		/// <returns></returns>
		public string IfExistCode(string SQLText)
		{
			// Starts at "0" so that a query returning no rows reads as "not found".
			string ss = "0";
			SqlCon.Open();
			SqlCommand Com = new SqlCommand(SQLText,SqlCon);
			try
			{
				SqlDataReader dr = Com.ExecuteReader();
				// The SQL must return its count under the column alias countnum, as the count
				// queries in this class do, and only the first row is read. Any error, including a
				// result without a countnum column, is swallowed and reported as "0".
				while (dr.Read())		
				{
					ss = dr["countnum"].ToString();
					dr.Close();
					break;
				}
			}
			catch
			{
				ss = "0";
			}
			finally
			{
				Com.Dispose();
				SqlCon.Close();
			}
			return ss;
		}

		/// <summary>
		/// 带参数判断是否存在
		/// </summary>
		/// <param name="SQLText"></param>
		/// <param name="pParas"></param>
		/// <returns></returns>
		private string IfExistCode(string SQLText,params SqlParameter[] pParas)
		{
			// Reads results by the same rules as the public overload, but rethrows errors instead
			// of turning them into "0". The Add* and Del* methods call this before opening SqlCon,
			// so a failed check escapes as an exception rather than a status code, and the insert
			// or delete is never tried.
			string ss = "0";
			SqlCon.Open();
			SqlCommand Com = new SqlCommand(SQLText,SqlCon);
			foreach(SqlParameter para in pParas)
			{
				Com.Parameters.Add(para);
			}
			try
			{
				SqlDataReader dr = Com.ExecuteReader();
				while (dr.Read())		
				{
					ss = dr["countnum"].ToString();
					dr.Close();
					break;
				}
			}
			catch
			{
				// A bare throw keeps the original stack trace. The finally block still disposes
				// the command and closes SqlCon before the exception leaves.
				throw;
			}
			finally
			{
				Com.Dispose();
				SqlCon.Close();
			}
			return ss;
		}
		#endregion 判断是否存在

		#region DataList分页查询
		/// <summary>
		/// DataList分页查询
		/// </summary>
		/// <param name="dBindDL"></param>
		/// <param name="sTableName"></param>
		/// <param name="iPageSize"></param>
		/// <param name="iCurPage"></param>
		/// <param name="sKeyField"></param>
		/// <param name="sKeyAscDesc"></param>
		/// <param name="sFields"></param>
		/// <param name="sCondition"></param>
		/// <param name="sOrder"></param>
		public void GetDataListPagination(DataList dBindDL,string sTableName,int iPageSize,int iCurPage,string sKeyField,string sKeyAscDesc,string sFields,string sCondition,string sOrder)
		{
			SqlCon.Open();
			// Runs the stored procedure Page_Pagination with the table, page size, current page,
			// key field and direction, column list, filter and order, and binds its result rows to
			// the DataList. Which rows come back is decided inside the procedure.
			SqlCommand Com = new SqlCommand("Page_Pagination",SqlCon);
			Com.CommandType =CommandType.StoredProcedure;
			// The declared sizes cap what is sent: the table and key field names at 30 characters,
			// the direction at 4, the field list and condition at 500, and the order at 50.
			// SqlClient cuts longer strings to the declared size.
			SqlParameter para_TableName =new SqlParameter("@TableName",SqlDbType.NVarChar,30);
			para_TableName.Value =sTableName ;
			Com.Parameters.Add (para_TableName);
			SqlParameter para_PageSize =new SqlParameter("@PageSize",SqlDbType.Int);
			para_PageSize.Value =iPageSize ;
			Com.Parameters.Add (para_PageSize);
			SqlParameter para_CurPage =new SqlParameter("@CurPage",SqlDbType.Int);
			para_CurPage.Value =iCurPage ;
			Com.Parameters.Add (para_CurPage);
			SqlParameter para_KeyField =new SqlParameter("@KeyField",SqlDbType.NVarChar,30);
			para_KeyField.Value =sKeyField ;
			Com.Parameters.Add (para_KeyField);
			SqlParameter para_KeyAscDesc =new SqlParameter("@KeyAscDesc",SqlDbType.NVarChar,4);
			para_KeyAscDesc.Value =sKeyAscDesc ;
			Com.Parameters.Add (para_KeyAscDesc);
			SqlParameter para_Fields =new SqlParameter("@Fields",SqlDbType.NVarChar,500);
			para_Fields.Value =sFields ;
			Com.Parameters.Add (para_Fields);
			SqlParameter para_Condition =new SqlParameter("@Condition",SqlDbType.NVarChar,500);
			para_Condition.Value =sCondition ;
			Com.Parameters.Add (para_Condition);
			SqlParameter para_Order =new SqlParameter("@Order",SqlDbType.NVarChar,50);
			para_Order.Value =sOrder ;
			Com.Parameters.Add (para_Order);
			try
			{
				// The live reader is bound directly. DataBind reads it to the end inside the try,
				// and that must finish before the finally closes SqlCon, because a reader cannot
				// be read after its connection closes.
				dBindDL.DataSource=Com.ExecuteReader();
				dBindDL.DataBind();
			}
			finally
			{
				// There is no catch, so a procedure error reaches the page after the command is
				// disposed and the connection is closed.
				Com.Dispose();
				SqlCon.Close();
			}
		}
		#endregion

		#region DbGrid分页查询
		/// <summary>
		/// DbGrid分页查询
		/// </summary>
		/// <param name="dDbGrid"></param>
		/// <param name="sTableName"></param>
		/// <param name="iPageSize"></param>
		/// <param name="iCurPage"></param>
		/// <param name="sKeyField"></param>
		/// <param name="sKeyAscDesc"></param>
		/// <param name="sFields"></param>
		/// <param name="sCondition"></param>
		/// <param name="sOrder"></param>
		public void GetDbGridPagination(GcChooseDbGrid dDbGrid,string sTableName,int iPageSize,int iCurPage,string sKeyField,string sKeyAscDesc,string sFields,string sCondition,string sOrder)
		{
			SqlCon.Open();
			// Uses the same procedure and parameter set as GetDataListPagination and differs only
			// in the target control type, so a change to the parameter list belongs in both.
			SqlCommand Com = new SqlCommand("Page_Pagination",SqlCon);
			Com.CommandType =CommandType.StoredProcedure;
			SqlParameter para_TableName =new SqlParameter("@TableName",SqlDbType.NVarChar,30);
			para_TableName.Value =sTableName ;
			Com.Parameters.Add (para_TableName);
			SqlParameter para_PageSize =new SqlParameter("@PageSize",SqlDbType.Int);
			para_PageSize.Value =iPageSize ;
			Com.Parameters.Add (para_PageSize);
			SqlParameter para_CurPage =new SqlParameter("@CurPage",SqlDbType.Int);
			para_CurPage.Value =iCurPage ;
			Com.Parameters.Add (para_CurPage);
			SqlParameter para_KeyField =new SqlParameter("@KeyField",SqlDbType.NVarChar,30);
			para_KeyField.Value =sKeyField ;
			Com.Parameters.Add (para_KeyField);
			SqlParameter para_KeyAscDesc =new SqlParameter("@KeyAscDesc",SqlDbType.NVarChar,4);
			para_KeyAscDesc.Value =sKeyAscDesc ;
			Com.Parameters.Add (para_KeyAscDesc);
			SqlParameter para_Fields =new SqlParameter("@Fields",SqlDbType.NVarChar,500);
			para_Fields.Value =sFields ;
			Com.Parameters.Add (para_Fields);
			SqlParameter para_Condition =new SqlParameter("@Condition",SqlDbType.NVarChar,500);
			para_Condition.Value =sCondition ;
			Com.Parameters.Add (para_Condition);
			SqlParameter para_Order =new SqlParameter("@Order",SqlDbType.NVarChar,50);
			para_Order.Value =sOrder ;
			Com.Parameters.Add (para_Order);
			try
			{
				// As in the DataList version, binding consumes the reader before the finally
				// closes the connection, and errors propagate to the caller.
				dDbGrid.DataSource=Com.ExecuteReader();
				dDbGrid.DataBind();
			}
			finally
			{
				Com.Dispose();
				SqlCon.Close();
			}
		}
		#endregion 分页查询
		
		#region DataList之视图分页查询
		/// <summary>
		/// DataList之视图分页查询
		/// </summary>
		/// <param name="dBindDL"></param>
		/// <param name="sViewName"></param>
		/// <param name="iPageSize"></param>
		/// <param name="iCurPage"></param>
		/// <param name="sKeyField"></param>
		/// <param name="sKeyAscDesc"></param>
		/// <param name="sFields"></param>
		/// <param name="sCondition"></param>
		/// <param name="sOrder"></param>
		public void GetDataListViewPagination(DataList dBindDL,string sViewName,int iPageSize,int iCurPage,string sKeyField,string sKeyAscDesc,string sFields,string sCondition,string sOrder)
		{
			SqlCon.Open();
			// Calls Page_ViewPagination instead. Its first parameter is @ViewName with room for
			// 500 characters, rather than the 30 allowed for @TableName; the other parameters
			// match the table version.
			SqlCommand Com = new SqlCommand("Page_ViewPagination",SqlCon);
			Com.CommandType =CommandType.StoredProcedure;
			SqlParameter para_ViewName =new SqlParameter("@ViewName",SqlDbType.NVarChar,500);
			para_ViewName.Value =sViewName ;
			Com.Parameters.Add (para_ViewName);
			SqlParameter para_PageSize =new SqlParameter("@PageSize",SqlDbType.Int);
			para_PageSize.Value =iPageSize ;
			Com.Parameters.Add (para_PageSize);
			SqlParameter para_CurPage =new SqlParameter("@CurPage",SqlDbType.Int);
			para_CurPage.Value =iCurPage ;
			Com.Parameters.Add (para_CurPage);
			SqlParameter para_KeyField =new SqlParameter("@KeyField",SqlDbType.NVarChar,30);
			para_KeyField.Value =sKeyField ;
			Com.Parameters.Add (para_KeyField);
			SqlParameter para_KeyAscDesc =new SqlParameter("@KeyAscDesc",SqlDbType.NVarChar,4);
			para_KeyAscDesc.Value =sKeyAscDesc ;
			Com.Parameters.Add (para_KeyAscDesc);
			SqlParameter para_Fields =new SqlParameter("@Fields",SqlDbType.NVarChar,500);
			para_Fields.Value =sFields ;
			Com.Parameters.Add (para_Fields);
			SqlParameter para_Condition =new SqlParameter("@Condition",SqlDbType.NVarChar,500);
			para_Condition.Value =sCondition ;
			Com.Parameters.Add (para_Condition);
			SqlParameter para_Order =new SqlParameter("@Order",SqlDbType.NVarChar,50);
			para_Order.Value =sOrder ;
			Com.Parameters.Add (para_Order);
			try
			{
				// The reader is consumed by DataBind before SqlCon closes, and any error
				// propagates after cleanup.
				dBindDL.DataSource=Com.ExecuteReader();
				dBindDL.DataBind();
			}
			finally
			{
				Com.Dispose();
				SqlCon.Close();
			}
		}
		#endregion

		#region DbGrid之视图分页查询
		/// <summary>
		/// DbGrid之视图分页查询
		/// </summary>
		/// <param name="dDbGrid"></param>
		/// <param name="sViewName"></param>
		/// <param name="iPageSize"></param>
		/// <param name="iCurPage"></param>
		/// <param name="sKeyField"></param>
		/// <param name="sKeyAscDesc"></param>
		/// <param name="sFields"></param>
		/// <param name="sCondition"></param>
		/// <param name="sOrder"></param>
		public void GetDbGridViewPagination(GcChooseDbGrid dDbGrid,string sViewName,int iPageSize,int iCurPage,string sKeyField,string sKeyAscDesc,string sFields,string sCondition,string sOrder)
		{
			SqlCon.Open();
			// Works the same as GetDataListViewPagination but binds a GcChooseDbGrid, so the two
			// parameter lists should stay in step.
			SqlCommand Com = new SqlCommand("Page_ViewPagination",SqlCon);
			Com.CommandType =CommandType.StoredProcedure;
			SqlParameter para_ViewName =new SqlParameter("@ViewName",SqlDbType.NVarChar,500);
			para_ViewName.Value =sViewName ;
			Com.Parameters.Add (para_ViewName);
			SqlParameter para_PageSize =new SqlParameter("@PageSize",SqlDbType.Int);
			para_PageSize.Value =iPageSize ;
			Com.Parameters.Add (para_PageSize);
			SqlParameter para_CurPage =new SqlParameter("@CurPage",SqlDbType.Int);
			para_CurPage.Value =iCurPage ;
			Com.Parameters.Add (para_CurPage);
			SqlParameter para_KeyField =new SqlParameter("@KeyField",SqlDbType.NVarChar,30);
			para_KeyField.Value =sKeyField ;
			Com.Parameters.Add (para_KeyField);
			SqlParameter para_KeyAscDesc =new SqlParameter("@KeyAscDesc",SqlDbType.NVarChar,4);
			para_KeyAscDesc.Value =sKeyAscDesc ;
			Com.Parameters.Add (para_KeyAscDesc);
			SqlParameter para_Fields =new SqlParameter("@Fields",SqlDbType.NVarChar,500);
			para_Fields.Value =sFields ;
			Com.Parameters.Add (para_Fields);
			SqlParameter para_Condition =new SqlParameter("@Condition",SqlDbType.NVarChar,500);
			para_Condition.Value =sCondition ;
			Com.Parameters.Add (para_Condition);
			SqlParameter para_Order =new SqlParameter("@Order",SqlDbType.NVarChar,50);
			para_Order.Value =sOrder ;
			Com.Parameters.Add (para_Order);
			try
			{
				// Binding reads the whole reader inside the try, ahead of the finally that closes
				// the connection.
				dDbGrid.DataSource=Com.ExecuteReader();
				dDbGrid.DataBind();
			}
			finally
			{
				Com.Dispose();
				SqlCon.Close();
			}
		}
		#endregion 分页查询

		#region 查询返回单值
		/// <summary>
		/// 查询返回单值
		/// </summary>
		/// <param name="pSQLText"></param>
		/// <returns></returns>
		public string GetQueryValue(string pSQLText)
		{
			string wReturnValue = "";
			SqlCon.Open();
			SqlCommand wCom = new SqlCommand(pSQLText,SqlCon);
			
			try
			{
				// ExecuteScalar returns the first column of the first row. Convert.ToString maps
				// both "no rows" (null) and a NULL column (DBNull) to "", which is what
				// BuildUserListTree and GetDeptID test for. Errors are not caught and reach the
				// caller after the connection closes.
				wReturnValue = Convert.ToString(wCom.ExecuteScalar());
			}
			finally
			{
				wCom.Dispose();
				SqlCon.Close();
			}
			//返回结果
			return wReturnValue;
		}

		/// <summary>
		/// 带参数查询返回单值
		/// </summary>
		/// <param name="pSQLText"></param>
		/// <param name="pParas"></param>
		/// <returns></returns>
		private string GetQueryValue(string pSQLText,params SqlParameter[] pParas)
		{
			string wReturnValue = "";
			SqlCon.Open();
			SqlCommand wCom = new SqlCommand(pSQLText,SqlCon);
			// The parameterized variant used by the recursive tree builders and GetDeptID. It
			// gives the same empty-string result for a missing row or a NULL value, and it also
			// lets errors propagate.
			foreach(SqlParameter para in pParas)
			{
				wCom.Parameters.Add(para);
			}
			
			try
			{
				wReturnValue = Convert.ToString(wCom.ExecuteScalar());
			}
			finally
			{
				wCom.Dispose();
				SqlCon.Close();
			}
			//返回结果
			return wReturnValue;
		}
		#endregion
			
		#region 执行无返回结果集操作
		/// <summary>
		/// 执行无返回结果集操作
		/// </summary>
		/// <param name="pSQLText"></param>
		/// <returns></returns>
		public int ExecSQLText(string pSQLText)
		{
			SqlCon.Open();
			SqlCommand Com = new SqlCommand(pSQLText, SqlCon);
			
			//执行对应的SQL语句
			try
			{
				// Returns 1 once the statement runs without error, even if it changed no rows, and
				// 0 on any error. The row count from ExecuteNonQuery is not used.
				Com.ExecuteNonQuery();
				//返回操作成功
				return  1 ;
			}
			catch
			{
				//返回操作失败
				return  0 ;
			}
			finally
			{
				Com.Dispose();
				SqlCon.Close();				
			}
		}
		#endregion
		
		#region 页面载入时操作
		/// <summary>
		/// 页面载入时操作
		/// </summary>
		/// <param name="pUserID"></param>		
		public void PageLoadPopedomFrom(string pUserID)
		{	
			//确定当前用户是否合法
			if(pUserID==null || pUserID.Trim()=="")
			{
				// A null, empty or all-blank user ID stops the page with an ApplicationException.
				// Any other value passes, because nothing is looked up here.
				throw new ApplicationException("当前用户没有权限访问此页面或者访问超过时间,如果想访问此页面请联系管理员!");
			}
		}
		#endregion

		#region 页面载入时按钮操作
		/// <summary>
		/// 页面载入时按钮操作
		/// </summary>
		/// <param name="pWebctls"></param>
		/// <param name="pPageName"></param>
		/// <param name="pUserID"></param>		
		public void PageLoadPopedomButton(ControlCollection pWebctls,string pPageName,string pUserID)
		{	
			// Computes the user's permission string for the page first, then applies it to the
			// control tree. PageRefreshButton throws when the first character is "1", so this call
			// also serves as the page-access check.
			PageRefreshButton(pWebctls,GetPagePopedom(pPageName,pUserID));
		}
		#endregion
		
		#region 页面加载时操作按钮的控制方法
		/// <summary>
		/// 页面加载时操作按钮的控制方法
		/// </summary>
		/// <param name="webctls"></param>
		/// <param name="Popedoms"></param>
		public void PageRefreshButton(ControlCollection webctls, string Popedoms) 
		{
			// Position 0 is the page-access flag, and "1" stops the page with an exception. An
			// empty user ID makes GetPagePopedom return forty-one "1"s, which lands here. Popedoms
			// must be neither null nor empty, because Substring(0,1) would throw before the blank
			// test below.
			if(Popedoms.Substring(0,1) == "1")
			{
				throw new ApplicationException("当前用户没有权限访问此页面或者访问超时,如果想访问此页面请联系管理员!");
			}
			// The untouched starting string from GetPagePopedom leaves every button as it is. That
			// happens when no permission rows were found, or when no row had a lower character at
			// any position.
			if(Popedoms  == "99999999999999999999999999999999999999999")
			{
				return;
			}
			// An all-blank string skips the walk. This test runs only after the two checks above
			// have passed.
			if(Popedoms.Trim() != "")
			{
				foreach(Control  ctl  in   webctls)
				{
					// Buttons are handled directly and their own children are not visited. Any
					// other control is descended into, so buttons nested in panels, tables or user
					// controls are still reached.
					if(ctl   is   Button)
					{
						Button button = (Button)ctl;
						// CommandArgument holds the button's position in the permission string,
						// and buttons with a blank argument are left alone. The argument must
						// parse as a UInt16 and be below the string length, or Convert or the
						// indexer throws. Example: CommandArgument "3" with Popedoms "0012..."
						// reads '2', so the button stays enabled but is hidden.
						if(button.CommandArgument.Trim() != "")
						{
							char pp =  Popedoms[Convert.ToUInt16(button.CommandArgument)];
							switch (pp.ToString())
							{
								// "1" shows the button but disables it, "2" hides it while leaving
								// it enabled, and any other character keeps the button's current
								// state.
								case "1":
									button.Enabled = false;
									button.Visible = true;
									break;
								case "2": 
									button.Enabled = true;
									button.Visible = false;
									break;
								default:
									break;
							}								
						}							
					}
					else
					{
						PageRefreshButton(ctl.Controls, Popedoms);
					}
				}
			}		
		}
		#endregion
		
		#region 取每页面功能设置信息
		/// <summary>
		/// 取每页面功能设置信息
		/// </summary>
		/// <param name="PageName"></param>
		/// <param name="UserID"></param>
		/// <returns></returns>
		public string GetPagePopedom(string PageName,string UserID)
		{
			//这是返回值
			string FormPopedom = "";
			// Holds the property string of the row currently being merged.
			string RoleFormPopedom = "";
			
			//系统默认页面基本功能如新增、修改、删除、浏览等等
			string AdminFormPopedom = "99999999999999999999999999999999999999999";

			// Without a user ID no query runs, and the result is forty-one "1"s, which
			// PageRefreshButton rejects at position 0.
			if(UserID != null && UserID.Trim() != "")
			{
				// The view can return several rows for one user and form, and the loop merges all
				// of them. Values go through NewPara, so a null PageName is sent as "".
				string CmdText = "select * from vPdm_UserPopedomList where userid=@UserID and formname=@FormName";
				SqlCon.Open();
				SqlCommand dCmd = new SqlCommand(CmdText,SqlCon);
				dCmd.Parameters.Add(NewPara("@UserID",UserID));
				dCmd.Parameters.Add(NewPara("@FormName",PageName));
				try
				{
					SqlDataReader dReader = dCmd.ExecuteReader();

					//每读一条权限记录,逐位取较小的值
					while ( dReader.Read() )
					{
						RoleFormPopedom = dReader["property"].ToString();
						FormPopedom = "";
						// Merges this row into the running result by keeping, at each of the 41
						// positions, the character with the lower char code; the result becomes
						// the base for the next row. Example on three positions: base "999" and
						// row "129" give "129", then row "211" gives "111". Each property value
						// needs at least 41 characters or the index throws.
						for(int i=0;i < 41;i++)
						{
							if(RoleFormPopedom[i]   >   AdminFormPopedom[i])
							{
								FormPopedom =FormPopedom + AdminFormPopedom[i];
							}
							else
							{
								FormPopedom =FormPopedom + RoleFormPopedom[i];	
							}
						}
						AdminFormPopedom = FormPopedom;
					}
					dReader.Close();
				}
				finally
				{
					// A query or merge error is not caught: the connection is closed and the
					// exception reaches the page.
					SqlCon.Close();
				}
				// The merged string is kept in AdminFormPopedom. With no matching rows the result
				// is therefore the initial forty-one "9"s, which PageRefreshButton treats as
				// "leave every button alone".
				FormPopedom = AdminFormPopedom;
			}
			else
			{
				FormPopedom = "11111111111111111111111111111111111111111";
			}	
			return FormPopedom;
		}
		#endregion

		#region 取系统菜单树
		/// <summary>
		/// 取系统菜单树
		/// </summary>
		/// <param name="pUserID"></param>
		/// <returns></returns>
		public string GetUserMenuTree(string pUserID)
		{
			string wTreeDataInfo = "";

			// Includes rows whose userid is null as well as the user's own rows, so entries
			// carrying no user ID come back for every user. A null pUserID is sent as "" by
			// NewPara, which leaves the null-userid rows plus any with an empty userid.
			string wQueryDataInfo = "select * from vPdm_UserMenuPopedom where userid is null or userid = @UserID";
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(wQueryDataInfo,SqlCon);
			dCmd.Parameters.Add(NewPara("@UserID",pUserID));
			try
			{
				SqlDataReader dReader = dCmd.ExecuteReader();
				while(dReader.Read())
				{
                    // Appends each row's TreeView text followed by a carriage return, one line per
                    // row in query order. With no rows the result is "". Errors propagate after
                    // the connection is closed.
                    wTreeDataInfo = wTreeDataInfo + dReader["TreeView"].ToString() + "\r";
				}
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return wTreeDataInfo;

		}
		#endregion

		#region 登陆之前验证用户ID是否存在
		/// <summary>
		/// 登陆之前验证用户ID是否存在
		/// </summary>
		/// <param name="pUserID"></param>
		/// <returns></returns>
		public int UserIDIsExists(string pUserID)
		{
			//0：存在；1：不存在;2：访问失败；
			int FormLoadState;//账号提示的状态；
			// Only accounts whose Enable is '1' count as existing, so a disabled account reports
			// 1, the same as a missing one.
			string wQyeryUserID = "select * from Pdm_UserID where UserID=@UserID and Enable='1'";
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(wQyeryUserID ,SqlCon);
			dCmd.Parameters.Add(NewPara("@UserID",pUserID));
			try
			{
				SqlDataReader dReader = dCmd.ExecuteReader();
				// The first row settles the answer: the reader is closed and 0 is returned from
				// inside the try, and the finally still closes the connection. Reaching the line
				// after the loop means no row matched.
				while(dReader.Read())
				{
					dReader.Close();
					FormLoadState = 0;//存在
					return FormLoadState;
				}
				dReader.Close();
				FormLoadState = 1;//不存在
			}
			catch
			{
				// Any query error gives 2, so callers can tell a database failure apart from an
				// unknown user.
				FormLoadState = 2;//访问失败
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return FormLoadState;
		}
		#endregion

		#region 判断用户有无权限登陆时间系统
		/// <summary>
		/// 判断用户有无权限登陆时间系统
		/// </summary>
		/// <param name="pUserID"></param>
		/// <param name="pPW"></param>
		/// <param name="pUserInfo"></param>
		/// <returns></returns>
		public int UserPassSystem(string pUserID,string pPW,GcPopedom.PdmClassStructuralClass.UserINF pUserInfo)
		{
			//0：成功；1：用户名或密码错误；2：访问失败
			int FormLoadState;
			// The left joins keep the user row even when it has no role; RoleCode and RoleName
			// then come back as DBNull and become "" through ToString. A user with several roles
			// yields several rows, but only the first is copied. Enable is not part of this
			// filter.
			string wqeryUserIDPassWord = "select pu.*,pl.RoleCode,pl.RoleName From Pdm_UserID pu left join Pdm_UserRoles pr on pu.UserID=pr.UserID left join Pdm_RoleList pl on pr.RoleCode=pl.RoleCode where pu.UserID=@UserID and pu.PassWord=@PassWord";
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(wqeryUserIDPassWord,SqlCon);
			dCmd.Parameters.Add(NewPara("@UserID",pUserID));
			dCmd.Parameters.Add(NewPara("@PassWord",pPW));
			try
			{
				// On a match, the caller's pUserInfo object is filled in place and 0 is returned.
				// With no match it is left untouched and 1 is returned. A query error gives 2, and
				// if the error happens partway through copying, the fields assigned before it stay
				// filled.
				SqlDataReader dReader = dCmd.ExecuteReader();
				while(dReader.Read())
				{
					FormLoadState = 0;
					pUserInfo.pUserID = dReader["UserID"].ToString();
					pUserInfo.pSysID = dReader["SysID"].ToString();
					pUserInfo.pUserName = dReader["UserName"].ToString();
					pUserInfo.pPositionName = dReader["PositionName"].ToString();
					pUserInfo.pDepartNo = dReader["DepartNo"].ToString();
					pUserInfo.pDepartName = dReader["DepartName"].ToString();
					pUserInfo.pPositionNo = dReader["PositionNo"].ToString();
					pUserInfo.pRoleCode = dReader["RoleCode"].ToString();
					pUserInfo.pRoleName = dReader["RoleName"].ToString();
					dReader.Close();
					return FormLoadState;
				}
				dReader.Close();
				FormLoadState = 1;
			}
			catch
			{
				FormLoadState = 2;
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return FormLoadState;
		}
		#endregion

		#region 判断用户有无权限登陆时间系统 2005-3-15
		/// <summary>
		/// 判断用户有无权限登陆时间系统
		/// </summary>
		/// <param name="aUserID"></param>
		/// <param name="aPassword"></param>
		/// <returns></returns>
		public int IsUserPassSystem(string aUserID,string aPassword)
		{
			//0：成功；1：用户名或密码错误；2：访问失败
			int FormLoadState;	
			// Checks only that a row with this user ID and password exists. There is no role join
			// and no Enable test, and nothing comes back besides the code.
			string wqeryUserIDPassWord = "select * from Pdm_UserID where UserID=@UserID and Password=@Password";
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(wqeryUserIDPassWord,SqlCon);
			dCmd.Parameters.Add(NewPara("@UserID",aUserID));
			dCmd.Parameters.Add(NewPara("@Password",aPassword));
			try
			{
				SqlDataReader dReader = dCmd.ExecuteReader();
				while(dReader.Read())
				{					
					//登陆成功
					dReader.Close();
					FormLoadState = 0;
					return FormLoadState;
				}
				dReader.Close();
				FormLoadState = 1;						
			}
			catch
			{
				//访问失败
				FormLoadState = 2;
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}		
			return FormLoadState;	
		}
		#endregion 判断用户有无权限登陆时间系统

		#region 修改当前用户的登陆密码 2005-3-15
		/// <summary>
		/// 修改当前用户的登陆密码
		/// </summary>
		/// <param name="aNewPw"></param>
		/// <param name="aUserID"></param>
		/// <returns></returns>
		public int ChangePW(string aNewPw,string aUserID)
		{
			// The codes here run the other way from the rest of the class: 0 means the update ran
			// without error and 1 means it failed. An unknown user ID still gives 0, because the
			// affected-row count is not checked.
			string wSqltext = "update Pdm_UserID set Password=@Password where UserID=@UserID";
			SqlCon.Open();
			SqlCommand Com =new SqlCommand(wSqltext, SqlCon);
			Com.Parameters.Add(NewPara("@Password",aNewPw));
			Com.Parameters.Add(NewPara("@UserID",aUserID));
			try
			{
				Com.ExecuteNonQuery();
				return  0 ;
			}
			catch
			{
				return  1 ;
			}
			finally
			{
				Com.Dispose();
				SqlCon.Close();
			}
		}
		#endregion 修改当前用户的登陆密码 2005-3-15

		#region 取节点信息类
		/// <summary>
		/// 取菜单详细信息
		/// </summary>
		/// <param name="SMenuID"></param>
		/// <returns></returns>
		public GcPopedom.PdmClassStructuralClass.MenusInfo GetMenusInfo(string SMenuID)
		{	
			MenusInfo wMenusInfo = new MenusInfo();
			// The self-join fetches the parent's Context as ParentName. When ParentID has no
			// matching row, as for a top-level node, a fixed fallback text is used instead.
			string wQueryDataInfo = "select a.*,isnull(b.Context,'最高节点')ParentName from Pdm_MenuTree a left join Pdm_MenuTree b on a.ParentID=b.MenuID where a.MenuID=@MenuID";
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(wQueryDataInfo,SqlCon);
			dCmd.Parameters.Add(NewPara("@MenuID",SMenuID));
			try
			{
				SqlDataReader dReader = dCmd.ExecuteReader();
				// Copies only the first matching row. With no row the returned object keeps its
				// defaults, and on a query error pMenuID is set to "0" so callers can detect the
				// failure.
				while(dReader.Read())
				{
					wMenusInfo.pMenuID = dReader["MenuID"].ToString();
					wMenusInfo.pContext = dReader["Context"].ToString();
					wMenusInfo.pParentID = dReader["ParentID"].ToString();
					wMenusInfo.pDepth = dReader["Depth"].ToString();
					wMenusInfo.pURL = dReader["URL"].ToString();
					wMenusInfo.pFormName = dReader["FormName"].ToString();
					wMenusInfo.pImg = dReader["Img"].ToString();
					wMenusInfo.pParentName = dReader["ParentName"].ToString();  	 
					dReader.Close();
					break;
				}
			}
			catch
			{
				wMenusInfo.pMenuID = "0";
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return wMenusInfo;
		}
		#endregion

		#region 增加菜单
		/// <summary>
		/// 增加菜单
		/// </summary>
		/// <param name="SMenusInfo"></param>
		/// <returns></returns>
		public int AddMenusInfo(MenusInfo SMenusInfo)
		{
			//0 失败,1 成功,2 重复
			int FormLoadState;
			
			// Checks for a duplicate MenuID. Because count(*) always yields one row, the check
			// returns a number even when nothing matches.
			string wqueryMenuIDExists = "select isnull(count(*),0) as countnum from Pdm_MenuTree where MenuID=@MenuID";
			// Runs before this method opens SqlCon, because IfExistCode opens and closes the same
			// connection itself. Convert.ToInt16 limits the count to 32767. The private overload
			// rethrows, so a failed check throws out of AddMenusInfo instead of returning 0.
			int i = Convert.ToInt16(IfExistCode(wqueryMenuIDExists,NewPara("@MenuID",SMenusInfo.pMenuID)));
			if(i > 0)
			{
				//重复
				return 2;
			}
			else
			{
				// Inserts all seven columns from SMenusInfo, with null members becoming "" through
				// NewPara. An insert error returns 0 and success returns 1.
				string wqeryInsert = "insert into Pdm_MenuTree(MenuID,Context,ParentID,Depth,URL,FormName,Img) values(@MenuID,@Context,@ParentID,@Depth,@URL,@FormName,@Img)";
				
				SqlCon.Open();
				SqlCommand dCmd = new SqlCommand(wqeryInsert,SqlCon);
				dCmd.Parameters.Add(NewPara("@MenuID",SMenusInfo.pMenuID));
				dCmd.Parameters.Add(NewPara("@Context",SMenusInfo.pContext));
				dCmd.Parameters.Add(NewPara("@ParentID",SMenusInfo.pParentID));
				dCmd.Parameters.Add(NewPara("@Depth",SMenusInfo.pDepth));
				dCmd.Parameters.Add(NewPara("@URL",SMenusInfo.pURL));
				dCmd.Parameters.Add(NewPara("@FormName",SMenusInfo.pFormName));
				dCmd.Parameters.Add(NewPara("@Img",SMenusInfo.pImg));
				try
				{
					dCmd.ExecuteNonQuery();
					FormLoadState = 1;
				}
				catch
				{
					FormLoadState = 0;
				}
				finally
				{
					dCmd.Dispose();
					SqlCon.Close();
				}
				return FormLoadState;
			}
		}
		#endregion

		#region 修改菜单
		/// <summary>
		/// 修改菜单信修改菜单信息
		/// </summary>
		/// <param name="SMenusInfo"></param>
		/// <param name="SMenuID"></param>
		/// <returns></returns>
		public int ModMenusInfo(MenusInfo SMenusInfo,string SMenuID)
		{
			//0 失败,1 成功
			int FormLoadState;
		
			// MenuID is not in the set list: SMenuID selects the row and the key stays as it is,
			// while SMenusInfo.pMenuID is ignored. Success (1) is reported even when no row
			// matched.
			string sqltext = "update Pdm_MenuTree " 
				+ " set Context = @Context" 
				+ ", ParentID = @ParentID" 
				+ ", Depth = @Depth" 
				+ ", URL = @URL" 
				+ ", FormName = @FormName" 
				+ ", Img = @Img" 
				+ "  where MenuID=@MenuID";
			
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(sqltext,SqlCon);
			dCmd.Parameters.Add(NewPara("@Context",SMenusInfo.pContext));
			dCmd.Parameters.Add(NewPara("@ParentID",SMenusInfo.pParentID));
			dCmd.Parameters.Add(NewPara("@Depth",SMenusInfo.pDepth));
			dCmd.Parameters.Add(NewPara("@URL",SMenusInfo.pURL));
			dCmd.Parameters.Add(NewPara("@FormName",SMenusInfo.pFormName));
			dCmd.Parameters.Add(NewPara("@Img",SMenusInfo.pImg));
			dCmd.Parameters.Add(NewPara("@MenuID",SMenuID));
			try
			{
				dCmd.ExecuteNonQuery();
				FormLoadState = 1;
			}
			catch
			{
				FormLoadState = 0;
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return FormLoadState;
		}
		#endregion

		#region 删除菜单
		/// <summary>
		/// 删除菜单
		/// </summary>
		/// <param name="SMenuID"></param>
		/// <returns></returns>
		public int DelMenusInfo(string SMenuID)
		{
			//0 失败,1 成功,2 存在下属子节点
			int FormLoadState;
			string sqlDel;

			// Counts the rows whose ParentID is this menu, and one or more children block the
			// delete with code 2. GetMenuNode maps its own errors to "0", so a failed count lets
			// the delete go ahead.
			int wMenuNum = Convert.ToInt16(GetMenuNode(SMenuID));
			//如果该节点下还有子节点则返回信息
			if(wMenuNum >= 1)
			{
				FormLoadState = 2;
			}
			else
			{	
				sqlDel = "delete Pdm_MenuTree where MenuID=@MenuID";		
				SqlCon.Open();
				SqlCommand dCmd = new SqlCommand(sqlDel,SqlCon);
				dCmd.Parameters.Add(NewPara("@MenuID",SMenuID));
				try
				{
					dCmd.ExecuteNonQuery();
					FormLoadState = 1;
				}
				catch
				{
					FormLoadState = 0;
				}
				finally
				{
					dCmd.Dispose();
					SqlCon.Close();
				}
			}	
			return FormLoadState;
		}
		#endregion

		#region 判断当前菜单是否有
		/// <summary>
		/// 判断当前菜单是否有
		/// </summary>
		/// <param name="SMenuID"></param>
		/// <returns></returns>
		public string GetMenuNode(string SMenuID)
		{
			string pCountNum = "0";
			//该方法用于判断当前菜单是否有子菜单
			string wqueryColFormExists = "select isnull(count(*),0) as countnum from Pdm_MenuTree where ParentID=@ParentID";
			SqlCon.Open();
			SqlCommand Com = new SqlCommand(wqueryColFormExists,SqlCon);
			Com.Parameters.Add(NewPara("@ParentID",SMenuID));
			try
			{
				SqlDataReader Reader = Com.ExecuteReader();
				// Reads only the first row. The count comes back as text, and any error is
				// reported as "0".
				while(Reader.Read())		
				{
					pCountNum = Reader["countnum"].ToString();
					Reader.Close();
					break;
				}
			}
			catch
			{
				pCountNum = "0";
			}
			finally
			{
				Com.Dispose();
				SqlCon.Close();
			}
			return pCountNum;
		}
		#endregion

		#region 获取菜单编号
		/// <summary>
		/// 获取菜单编号
		/// </summary>
		/// <param name="ssCode"></param>
		/// <param name="sReturns"></param>
		/// <returns></returns>
		public string GetMenuID(string ssCode, string sReturns)
		{
			SqlCon.Open();
			// Calls Pdm_GetMenuID with a code of up to 3 characters and reads its answer from the
			// output parameter @Returns, which is sized at 5 characters.
			SqlCommand Com = new SqlCommand("Pdm_GetMenuID", SqlCon);
			Com.CommandType = CommandType.StoredProcedure;
			
			//参数
			SqlParameter para_sCode = new SqlParameter("@sCode",SqlDbType.VarChar,3);
			para_sCode.Value = ssCode;
			Com.Parameters.Add(para_sCode);
			SqlParameter para_Reruens = new SqlParameter("@Returns",SqlDbType.VarChar,5);
			Com.Parameters.Add(para_Reruens);
			// Setting Direction after Add is enough, because the parameter is only sent and read
			// when the command executes.
			para_Reruens.Direction = ParameterDirection.Output;
			
			//执行查询
			try
			{
				Com.ExecuteNonQuery();
				// Reads the output value after ExecuteNonQuery has finished. A NULL output becomes
				// "" through DBNull.ToString, and any error returns "0" instead.
				return Com.Parameters["@Returns"].Value.ToString() ;
			}
			catch
			{
				return "0";
			}
			finally
			{
				Com.Dispose();
				SqlCon.Close();
			}
		}
		#endregion

		#region 取关联功能的数量
		/// <summary>
		/// 取关联功能的数量
		/// </summary>
		/// <param name="SFormName"></param>
		/// <returns></returns>
		public string GetButtonNum(string SFormName)
		{
			//该方法用于判断当前数据库中有无数据,没有数据时,将不
			//进行编辑删除操作.0：没有数据,(+)：有数据
			
			string pCountNum = "0";
			// An empty or all-blank form name skips the query and returns "0". A null name would
			// throw at Trim.
			if(SFormName.Trim() != "")
			{
				string wqueryColUnit = "select isnull(count(*),0) as countnum from Pdm_ActionList where FormName=@FormName";
				SqlCon.Open();
				SqlCommand Com = new SqlCommand(wqueryColUnit, SqlCon);
				Com.Parameters.Add(NewPara("@FormName",SFormName));
				try
				{
					SqlDataReader Reader = Com.ExecuteReader();
					// Counts the actions registered under the form; DelPopedomListInf refuses to
					// delete when this is nonzero. Errors come back as "0".
					if(Reader.Read()) 
					{
						pCountNum = Reader["countnum"].ToString();
					}
					Reader.Close();
				}
				catch
				{
					pCountNum = "0";
				}
				finally
				{
					Com.Dispose();
					SqlCon.Close();
				}
			}
			else
			{
				pCountNum = "0";
			}
			return pCountNum;
		}
		#endregion 取关联功能的数量

		#region 取操作列表中目录树
		/// <summary>
		/// 取操作列表系统目录树信息
		/// </summary>
		/// <returns></returns>
		public string GetPdmListTree()
		{
			string wTreeDataInfo = "";
			string wQueryDataInfo = "select * from vPdm_PopedomListTree ";
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(wQueryDataInfo,SqlCon);
			try
			{
				SqlDataReader dReader = dCmd.ExecuteReader();
				while(dReader.Read())
				{
					// Joins the TreeView text of each row with a carriage return after each, and
					// no rows give "". This method and GetUserMenuTree end rows with "\r" alone,
					// while the role, user, dictionary and department trees use "\r " with a
					// trailing space.
					wTreeDataInfo = wTreeDataInfo + dReader["TreeView"].ToString() + "\r";
				}		
				dReader.Close();
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return wTreeDataInfo;
		}
		#endregion

		#region 取功能主表的信息
		/// <summary>
		/// 取功能主表的信息
		/// </summary>
		/// <param name="SFormName"></param>
		/// <returns></returns>
		public GcPopedom.PdmClassStructuralClass.PopedomListInf GetPopedomListInf(string SFormName)
		{
			GcPopedom.PdmClassStructuralClass.PopedomListInf wPopedomListInf = new PopedomListInf();

			string wQueryInf = "select * from Pdm_PopedomList where FormName=@FormName";
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(wQueryInf,SqlCon);
			dCmd.Parameters.Add(NewPara("@FormName",SFormName));
			try
			{
				SqlDataReader dReader = dCmd.ExecuteReader();
				
				// Copies only the first row and leaves the defaults when there is none. An error
				// sets pFormName to "" so callers can test for it.
				while(dReader.Read())
				{
					wPopedomListInf.pFormName = dReader["FormName"].ToString();
					wPopedomListInf.pFormCaption = dReader["FormCaption"].ToString();
					wPopedomListInf.pModulName = dReader["ModulName"].ToString();
					wPopedomListInf.pRemarks = dReader["Remarks"].ToString();
					wPopedomListInf.pFlag = dReader["Flag"].ToString();
					dReader.Close();
					break;
				}	
			}
			catch
			{
				wPopedomListInf.pFormName ="";
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return wPopedomListInf;
		}
		#endregion

		#region 增加功能主表信息
		/// <summary>
		/// 增加功能主表信息
		/// </summary>
		/// <param name="SPopedomListInf"></param>
		/// <returns></returns>
		public int AddPopedomListInf(GcPopedom.PdmClassStructuralClass.PopedomListInf SPopedomListInf)
		{
			//0 失败,1 成功,2 重复
			int FormLoadState;

			string sqlcountnum = "select isnull(count(*),0) as countnum from Pdm_PopedomList where FormName=@FormName";
			//得到查询结果集
			int qqi = Convert.ToInt16(IfExistCode(sqlcountnum,NewPara("@FormName",SPopedomListInf.pFormName)));
			if(qqi >= 1)
			{
				//重复
				FormLoadState = 2;
			}
			else
			{
				// Flag is not in the column list, so the new row gets whatever the table supplies
				// for it.
				string sqlAdd = "insert into Pdm_PopedomList(FormName,FormCaption,ModulName,Remarks) values(@FormName,@FormCaption,@ModulName,@Remarks)";
	
				SqlCon.Open();
				SqlCommand dCmd = new SqlCommand(sqlAdd,SqlCon);
				dCmd.Parameters.Add(NewPara("@FormName",SPopedomListInf.pFormName));
				dCmd.Parameters.Add(NewPara("@FormCaption",SPopedomListInf.pFormCaption));
				dCmd.Parameters.Add(NewPara("@ModulName",SPopedomListInf.pModulName));
				dCmd.Parameters.Add(NewPara("@Remarks",SPopedomListInf.pRemarks));
				try
				{
					//得到成功失败的反馈信息
					dCmd.ExecuteNonQuery();
					FormLoadState = 1;
				}
				catch
				{
					FormLoadState = 0;
				}
				finally
				{
					dCmd.Dispose();
					SqlCon.Close();
				}	
			}
			return FormLoadState;
		}
		#endregion

		#region 修改功能主表信息
		/// <summary>
		/// 修改功能主表信息
		/// </summary>
		/// <param name="SPopedomListInf"></param>
		/// <param name="SFormName"></param>
		/// <returns></returns>
		public int ModPopedomListInf(GcPopedom.PdmClassStructuralClass.PopedomListInf SPopedomListInf,string SFormName)
		{
			//0 失败,1 成功
			int FormLoadState;
			
			// Can rename a form: the row is found by @OldFormName (SFormName) and FormName takes
			// the new value. Pdm_ActionList rows that carry the old name are not changed by this
			// statement.
			string sqlMod = "update Pdm_PopedomList " 
				+ " set FormName = @FormName" 
				+ ", FormCaption = @FormCaption" 
				+ ", ModulName = @ModulName" 
				+ ", Remarks = @Remarks" 
				+ "  where FormName=@OldFormName";
	
			
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(sqlMod,SqlCon);
			dCmd.Parameters.Add(NewPara("@FormName",SPopedomListInf.pFormName));
			dCmd.Parameters.Add(NewPara("@FormCaption",SPopedomListInf.pFormCaption));
			dCmd.Parameters.Add(NewPara("@ModulName",SPopedomListInf.pModulName));
			dCmd.Parameters.Add(NewPara("@Remarks",SPopedomListInf.pRemarks));
			dCmd.Parameters.Add(NewPara("@OldFormName",SFormName));
			try
			{
				dCmd.ExecuteNonQuery();
				FormLoadState = 1;
			}
			catch
			{
				FormLoadState = 0;
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return FormLoadState;
		}
		#endregion

		#region 删除功能主表信息
		/// <summary>
		/// 删除功能主表信息
		/// </summary>
		/// <param name="SFormName"></param>
		/// <returns></returns>
		public int DelPopedomListInf(string SFormName)
		{
			//0：失败,1：成功,2：存在下属功能
			int FormLoadState;
			string sqlDel;
			
			// A form with any actions in Pdm_ActionList cannot be deleted and returns 2, so its
			// actions must go first through DelActionListInf. GetButtonNum returns "0" for a blank
			// name, so a blank SFormName goes straight to the delete.
			int quUnit =Convert.ToInt16(GetButtonNum(SFormName));
			if(quUnit >= 1)
			{
				return 2;
			}
			else
			{
				sqlDel = "delete Pdm_PopedomList where FormName=@FormName";		
				SqlCon.Open();
				SqlCommand dCmd = new SqlCommand(sqlDel,SqlCon);
				dCmd.Parameters.Add(NewPara("@FormName",SFormName));
				try
				{
					dCmd.ExecuteNonQuery();
					FormLoadState = 1;
				}
				catch
				{
					FormLoadState = 0;
				}
				finally
				{
					dCmd.Dispose();
					SqlCon.Close();
				}
				return FormLoadState;
			}
		}
		#endregion

		#region 取功能操作信息
		/// <summary>
		/// 取功能操作详细信息
		/// </summary>
		/// <param name="SFormName"></param>
		/// <param name="SActionCode"></param>
		/// <returns></returns>
		public GcPopedom.PdmClassStructuralClass.ActionListInf GetActionListInf(string SFormName,string SActionCode)
		{
			GcPopedom.PdmClassStructuralClass.ActionListInf wActionListInf = new ActionListInf();
			// Reads from vPdm_ActionList, which supplies FormCaption alongside the action columns.
			// A single row is read with if rather than a loop.
			string wQueryInf = "select * from vPdm_ActionList where FormName=@FormName and ActionCode=@ActionCode";
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(wQueryInf,SqlCon);
			dCmd.Parameters.Add(NewPara("@FormName",SFormName));
			dCmd.Parameters.Add(NewPara("@ActionCode",SActionCode));
			try
			{
				SqlDataReader dReader = dCmd.ExecuteReader();
				if(dReader.Read())
				{
					wActionListInf.pFormCaption = dReader["FormCaption"].ToString();
					wActionListInf.pFormName = dReader["FormName"].ToString();
					wActionListInf.pActionCode = dReader["ActionCode"].ToString();
					wActionListInf.pActionCaption = dReader["ActionCaption"].ToString();
					wActionListInf.pRemarks = dReader["Remarks"].ToString();
					dReader.Close();								
				}
			}
			catch
			{
				// On error both key fields are set to "", which serves as the failure signal.
				wActionListInf.pFormName ="";
				wActionListInf.pActionCode ="";
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return wActionListInf;
		}
		#endregion

		#region 增加功能操作信息
		/// <summary>
		/// 增加功能操作信息
		/// </summary>
		/// <param name="SActionListInf"></param>
		/// <returns></returns>
		public int AddActionListInf(GcPopedom.PdmClassStructuralClass.ActionListInf SActionListInf)
		{
			//0 失败,1 成功,2 重复
			int FormLoadState;
			string sqlcountnum = "select isnull(count(*),0) as countnum from Pdm_ActionList where FormName=@FormName and ActionCode=@ActionCode";
			//得到查询结果集
			int qqi = Convert.ToInt16(IfExistCode(sqlcountnum,NewPara("@FormName",SActionListInf.pFormName),NewPara("@ActionCode",SActionListInf.pActionCode)));
			if(qqi >= 1)
			{
				//重复
				FormLoadState = 2;
			}
			else
			{
				string sqlAdd = "insert into Pdm_ActionList(FormName,ActionCode,ActionCaption,Remarks) values(@FormName,@ActionCode,@ActionCaption,@Remarks)";
				
				SqlCon.Open();
				SqlCommand dCmd = new SqlCommand(sqlAdd,SqlCon);
				dCmd.Parameters.Add(NewPara("@FormName",SActionListInf.pFormName));
				dCmd.Parameters.Add(NewPara("@ActionCode",SActionListInf.pActionCode));
				dCmd.Parameters.Add(NewPara("@ActionCaption",SActionListInf.pActionCaption));
				dCmd.Parameters.Add(NewPara("@Remarks",SActionListInf.pRemarks));
				try
				{
					dCmd.ExecuteNonQuery();
					FormLoadState = 1;
				}
				catch
				{
					FormLoadState = 0;
				}
				finally
				{
					dCmd.Dispose();
					SqlCon.Close();
				}
			}	
			return FormLoadState;
		}
		#endregion

		#region 修改功能操作信息
		/// <summary>
		/// 修改功能操作信息
		/// </summary>
		/// <param name="SActionListInf"></param>
		/// <param name="SFormName"></param>
		/// <param name="SActionCode"></param>
		/// <returns></returns>
		public int ModActionListInf(GcPopedom.PdmClassStructuralClass.ActionListInf SActionListInf,string SFormName,string SActionCode)
		{
			//0 失败,1 成功
			int FormLoadState;
		
			// Both key columns may change: the row is found by the old form name and action code,
			// then takes the new ones from SActionListInf.
			string sqlMod = "update Pdm_ActionList " 
				+ " set FormName = @FormName" 
				+ ", ActionCode = @ActionCode" 
				+ ", ActionCaption = @ActionCaption" 
				+ ", Remarks = @Remarks" 
				+ "  where FormName=@OldFormName and ActionCode=@OldActionCode";		
			
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(sqlMod,SqlCon);
			dCmd.Parameters.Add(NewPara("@FormName",SActionListInf.pFormName));
			dCmd.Parameters.Add(NewPara("@ActionCode",SActionListInf.pActionCode));
			dCmd.Parameters.Add(NewPara("@ActionCaption",SActionListInf.pActionCaption));
			dCmd.Parameters.Add(NewPara("@Remarks",SActionListInf.pRemarks));
			dCmd.Parameters.Add(NewPara("@OldFormName",SFormName));
			dCmd.Parameters.Add(NewPara("@OldActionCode",SActionCode));
			try
			{
				dCmd.ExecuteNonQuery();
				FormLoadState = 1;
			}
			catch
			{
				FormLoadState = 0;
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return FormLoadState;
		}
		#endregion

		#region 删除功能操作信息
		/// <summary>
		/// 删除功能操作信息
		/// </summary>
		/// <param name="SFormName"></param>
		/// <param name="SActionCode"></param>
		/// <returns></returns>
		public int DelActionListInf(string SFormName,string SActionCode)
		{
			//0：失败,1：成功
			int FormLoadState;

			// There is no dependency check, and the result is 1 whenever the statement runs,
			// including when nothing matched.
			string sqlDel = "delete Pdm_ActionList where FormName=@FormName and ActionCode=@ActionCode";		
			
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(sqlDel,SqlCon);
			dCmd.Parameters.Add(NewPara("@FormName",SFormName));
			dCmd.Parameters.Add(NewPara("@ActionCode",SActionCode));
			try
			{
				dCmd.ExecuteNonQuery();
				FormLoadState = 1;
			}
			catch
			{
				FormLoadState = 0;
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return FormLoadState;
		}
		#endregion

		#region 取角色树
		/// <summary>
		/// 取角色树
		/// </summary>
		/// <returns></returns>
		public string GetRoleListTree()
		{
			string wTreeDataInfo = "";
			string wQueryDataInfo = "select * from vPdm_RoleList";
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(wQueryDataInfo,SqlCon);
			try
			{
				SqlDataReader dReader = dCmd.ExecuteReader();
				while(dReader.Read())
				{
					// Each TreeView value is followed by "\r " (with a trailing space), and an
					// empty result gives "". Errors propagate after cleanup.
					wTreeDataInfo = wTreeDataInfo + dReader["TreeView"].ToString() + "\r ";
				}		
				dReader.Close();
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return wTreeDataInfo;
		}
		#endregion

		#region 取角色信息
		/// <summary>
		/// 取角色详细信息
		/// </summary>
		/// <param name="SRoleCode"></param>
		/// <returns></returns>
		public GcPopedom.PdmClassStructuralClass.RoleListInf GetRoleListInf(string SRoleCode)
		{
			GcPopedom.PdmClassStructuralClass.RoleListInf wRoleListInf = new RoleListInf();
			string wQueryInf = "select * from Pdm_RoleList where RoleCode=@RoleCode";
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(wQueryInf,SqlCon);
			dCmd.Parameters.Add(NewPara("@RoleCode",SRoleCode));
			try
			{
				SqlDataReader dReader = dCmd.ExecuteReader();
				// Reads at most one row. On error pRoleCode becomes "" as the failure signal.
				if(dReader.Read())
				{
					wRoleListInf.pRoleCode = dReader["RoleCode"].ToString();
					wRoleListInf.pRoleName = dReader["RoleName"].ToString();					
					wRoleListInf.pRemarks = dReader["Remarks"].ToString();
					wRoleListInf.pFlag = dReader["Flag"].ToString();
					dReader.Close();				
				}
			}
			catch
			{
				wRoleListInf.pRoleCode ="";
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return wRoleListInf;
		}
		#endregion

		#region 增加角色信息
		/// <summary>
		/// 增加角色信息
		/// </summary>
		/// <param name="SRoleListInf"></param>
		/// <returns></returns>
		public int AddRoleListInf(GcPopedom.PdmClassStructuralClass.RoleListInf SRoleListInf)
		{
			//0 失败,1 成功,2 重复
			int FormLoadState;
				
			string sqlcountnum = "select isnull(count(*),0) as countnum from Pdm_RoleList where RoleCode=@RoleCode";
			//得到查询结果集
			int qqi = Convert.ToInt16(IfExistCode(sqlcountnum,NewPara("@RoleCode",SRoleListInf.pRoleCode)));
			if(qqi >= 1)
			{
				//重复
				FormLoadState = 2;
			}
			else
			{
				string sqlAdd = "insert into Pdm_RoleList(RoleCode,RoleName,Remarks) values(@RoleCode,@RoleName,@Remarks)";
			
				SqlCon.Open();
				SqlCommand dCmd = new SqlCommand(sqlAdd,SqlCon);
				dCmd.Parameters.Add(NewPara("@RoleCode",SRoleListInf.pRoleCode));
				dCmd.Parameters.Add(NewPara("@RoleName",SRoleListInf.pRoleName));
				dCmd.Parameters.Add(NewPara("@Remarks",SRoleListInf.pRemarks));
				try
				{
					//得到成功失败的反馈信息
					dCmd.ExecuteNonQuery();
					FormLoadState = 1;
				}
				catch
				{
					FormLoadState = 0;
				}
				finally
				{
					dCmd.Dispose();
					SqlCon.Close();
				}
			}	
			return FormLoadState;
		}
		#endregion

		#region 修改角色信息
		/// <summary>
		/// 修改角色信息
		/// </summary>
		/// <param name="SRoleListInf"></param>
		/// <param name="SRoleCode"></param>
		/// <returns></returns>
		public int ModRoleListInf(GcPopedom.PdmClassStructuralClass.RoleListInf SRoleListInf,string SRoleCode)
		{
			//0 失败，1 成功
			int FormLoadState;
			// RoleCode is fixed by the argument, and only the name and remarks change.
			string sqltext = "update Pdm_RoleList " 
				+ " set RoleName = @RoleName" 
				+ ", Remarks = @Remarks" 
				+ "  where RoleCode=@RoleCode";	
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(sqltext,SqlCon);
			dCmd.Parameters.Add(NewPara("@RoleName",SRoleListInf.pRoleName));
			dCmd.Parameters.Add(NewPara("@Remarks",SRoleListInf.pRemarks));
			dCmd.Parameters.Add(NewPara("@RoleCode",SRoleCode));
			try
			{
				dCmd.ExecuteNonQuery();
				FormLoadState = 1;
			}
			catch
			{
				FormLoadState = 0;
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return FormLoadState;
		}
		#endregion

		#region 取角色被关联的数量
		/// <summary>
		/// 取角色被关联的数量
		/// </summary>
		/// <param name="SRoleCode"></param>
		/// <returns></returns>
		public string GetRoleUseNum(string SRoleCode)
		{
			//0：没有数据,(+)：有数据
			string pCountNum = "0";
			string wqueryMenuNode;		
			string wqueryRolePopedom;
			//首先判断角色在权限表中是否有相关数据
			wqueryRolePopedom = "select isnull(count(*),0) as countnum from Pdm_RolePopedom where RoleCode=@RoleCode";
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(wqueryRolePopedom, SqlCon);
			dCmd.Parameters.Add(NewPara("@RoleCode",SRoleCode));
			try
			{
				SqlDataReader dReader = dCmd.ExecuteReader();
				if(dReader.Read())
				{
					pCountNum = dReader["countnum"].ToString();
					dReader.Close();
				}
			}
			catch
			{
				// Only this first count maps errors to "0". The two later blocks have no catch, so
				// their errors propagate after SqlCon is closed.
				pCountNum = "0";
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}

			SqlDataReader dCountReader; 
			//判断用户角色中有没有和当前的角色相关	
			wqueryMenuNode = "select isnull(count(*),0) as countnum from Pdm_UserRoles where RoleCode=@RoleCode";		
			SqlCon.Open();
			// The dCmd variable is reused for a new command; the previous one was already disposed
			// in its finally block.
			dCmd = new SqlCommand(wqueryMenuNode, SqlCon);
			dCmd.Parameters.Add(NewPara("@RoleCode",SRoleCode));
			try
			{
				dCountReader = dCmd.ExecuteReader();
				if(dCountReader.Read())
				{
					// Adds this count to the running total as integers and stores the sum back as
					// text.
					pCountNum = (Convert.ToInt32(pCountNum) + Convert.ToInt32(dCountReader["countnum"])).ToString();
					dCountReader.Close();
				}
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}

			//判断角色菜单中有没有和当前的角色相关
			wqueryMenuNode = "select isnull(count(*),0) as countnum from Pdm_RoleMenu where RoleCode=@RoleCode";
			SqlCon.Open();
			dCmd = new SqlCommand(wqueryMenuNode, SqlCon);
			dCmd.Parameters.Add(NewPara("@RoleCode",SRoleCode));
			try
			{
				dCountReader = dCmd.ExecuteReader();		
				if(dCountReader.Read())
				{
					pCountNum = (Convert.ToInt32(pCountNum) + Convert.ToInt32(dCountReader["countnum"])).ToString();
					dCountReader.Close();
				}
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return pCountNum;
		}
		#endregion

		#region 删除角色信息
		/// <summary>
		/// 删除角色信息
		/// </summary>
		/// <param name="SRoleCode"></param>
		/// <returns></returns>
		public int DelRoleListInf(string SRoleCode)
		{
			//0：失败,1：成功,2：存在
			int FormLoadState;
    
			string sqldel;
			// Any use of the role in the three tables blocks deletion with 2. Convert.ToInt16
			// throws if the total exceeds 32767.
			int i = Convert.ToInt16(GetRoleUseNum(SRoleCode));
			//在删除之前先判断该角色是否已经被关联
			if(i >= 1)
			{
				return 2;
			}
			sqldel = "delete Pdm_RoleList where RoleCode=@RoleCode";		
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(sqldel,SqlCon);
			dCmd.Parameters.Add(NewPara("@RoleCode",SRoleCode));
			try
			{
				dCmd.ExecuteNonQuery();
				FormLoadState = 1;
			}
			catch
			{
				FormLoadState = 0;
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return FormLoadState;
		}
		#endregion

		#region 取角色功能关系(Pdm_RolePopedom)的信息
		/// <summary>
		/// 取角色功能关系(Pdm_RolePopedom)的信息
		/// </summary>
		/// <param name="SRoleCode"></param>
		/// <param name="SFormName"></param>
		/// <returns></returns>
		public GcPopedom.PdmClassStructuralClass.RolePdmInf GetRolePdmInf(string SRoleCode,string SFormName)
		{
			GcPopedom.PdmClassStructuralClass.RolePdmInf wRolePdmInf = new RolePdmInf();
			// The inner join with Pdm_RoleList means a permission row whose role is missing from
			// the role list is not found.
			string wQueryInf = "select prp.*,prl.RoleName from Pdm_RolePopedom prp,Pdm_RoleList prl where prp.RoleCode=prl.RoleCode and prp.FormName=@FormName and prp.RoleCode=@RoleCode";
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(wQueryInf,SqlCon);
			dCmd.Parameters.Add(NewPara("@FormName",SFormName));
			dCmd.Parameters.Add(NewPara("@RoleCode",SRoleCode));
			try
			{
				SqlDataReader dReader = dCmd.ExecuteReader();
				// Copies only the first row. On error both key fields become "".
				while(dReader.Read())
				{
					//初试化一个类
					wRolePdmInf.pRoleCode = dReader["RoleCode"].ToString();
					wRolePdmInf.pFormName = dReader["FormName"].ToString();
					wRolePdmInf.pFormCaption = dReader["FormCaption"].ToString();
					wRolePdmInf.pProperty = dReader["Property"].ToString();
					wRolePdmInf.pRoleName = dReader["RoleName"].ToString();
					dReader.Close();
					break;
				}
			}
			catch
			{
				wRolePdmInf.pFormName ="";
				wRolePdmInf.pRoleCode ="";
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			//返回这个类
			return wRolePdmInf;
		}
		#endregion

		#region 增加角色功能关系(Pdm_RolePopedom)的信息
		/// <summary>
		/// 增加角色功能关系(Pdm_RolePopedom)的信息
		/// </summary>
		/// <param name="SRolePdmInf"></param>
		/// <returns></returns>
		public int AddRolePdmInf(GcPopedom.PdmClassStructuralClass.RolePdmInf SRolePdmInf)
		{
			//0 失败,1 成功,2 重复
			int FormLoadState;
			
			string sqlcountnum = "select isnull(count(*),0) as countnum from Pdm_RolePopedom where FormName=@FormName and RoleCode=@RoleCode";
			//得到查询结果集
			int qqi = Convert.ToInt16(IfExistCode(sqlcountnum,NewPara("@FormName",SRolePdmInf.pFormName),NewPara("@RoleCode",SRolePdmInf.pRoleCode)));
			if(qqi >= 1)
			{
				//重复
				FormLoadState = 2;
			}
			else
			{
				string sqlAdd = "insert into Pdm_RolePopedom(RoleCode,FormName,FormCaption,Property) values(@RoleCode,@FormName,@FormCaption,@Property)";
				
				SqlCon.Open();
				SqlCommand dCmd = new SqlCommand(sqlAdd,SqlCon);
				dCmd.Parameters.Add(NewPara("@RoleCode",SRolePdmInf.pRoleCode));
				dCmd.Parameters.Add(NewPara("@FormName",SRolePdmInf.pFormName));
				dCmd.Parameters.Add(NewPara("@FormCaption",SRolePdmInf.pFormCaption));
				dCmd.Parameters.Add(NewPara("@Property",SRolePdmInf.pProperty));
				try
				{
					//得到成功失败的反馈信息
					dCmd.ExecuteNonQuery();
					FormLoadState = 1;
				}
				catch
				{
					FormLoadState = 0;
				}
				finally
				{
					dCmd.Dispose();
					SqlCon.Close();
				}
			}	
			return FormLoadState;
		}
		#endregion

		#region 修改角色功能关系(Pdm_RolePopedom)的信息和某些符海给出的条件
		/// <summary>
		/// 修改角色功能关系(Pdm_RolePopedom)的信息和某些符海给出的条件
		/// </summary>
		/// <param name="SRolePdmInf"></param>
		/// <param name="SFormName"></param>
		/// <param name="SRoleCode"></param>
		/// <returns></returns>
		public int ModRolePdmInf(GcPopedom.PdmClassStructuralClass.RolePdmInf SRolePdmInf,string SFormName,string SRoleCode)  
		{
			//0 失败,1 成功  
			int FormLoadState;
		
			// Only the caption and Property change, while the FormName and RoleCode key stays
			// fixed.
			string sqlMod = "update Pdm_RolePopedom " 
				+ " set FormCaption = @FormCaption" 
				+ ", Property = @Property" 
				+ "  where FormName=@FormName and RoleCode=@RoleCode";			
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(sqlMod,SqlCon);
			dCmd.Parameters.Add(NewPara("@FormCaption",SRolePdmInf.pFormCaption));
			dCmd.Parameters.Add(NewPara("@Property",SRolePdmInf.pProperty));
			dCmd.Parameters.Add(NewPara("@FormName",SFormName));
			dCmd.Parameters.Add(NewPara("@RoleCode",SRoleCode));
			try
			{
				dCmd.ExecuteNonQuery();
				FormLoadState = 1;
			}
			catch
			{
				FormLoadState = 0;
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return FormLoadState;
		}
		#endregion

		#region 删除角色功能关系(Pdm_RolePopedom)的信息
		/// <summary>
		/// 删除角色功能关系(Pdm_RolePopedom)的信息
		/// </summary>
		/// <param name="SFormName"></param>
		/// <param name="SRoleCode"></param>
		/// <returns></returns>
		public int DelRolePdmInf(string SFormName,string SRoleCode)
		{
			//0 失败,1 成功
			int FormLoadState;
			
			// Deletes by both keys. The result is 1 even when nothing matched.
			string sqlDel = "delete Pdm_RolePopedom where FormName=@FormName and RoleCode=@RoleCode";		
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(sqlDel,SqlCon);
			dCmd.Parameters.Add(NewPara("@FormName",SFormName));
			dCmd.Parameters.Add(NewPara("@RoleCode",SRoleCode));
			try
			{
				dCmd.ExecuteNonQuery();
				FormLoadState = 1;
			}
			catch
			{
				FormLoadState = 0;
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return FormLoadState;
		}
		#endregion 
		
		#region CheckBoxList的设置
		/// <summary>
		/// CheckBoxList的设置
		/// </summary>
		/// <param name="sFormName"></param>
		/// <param name="sPopedomInf"></param>
		/// <param name="pCkbPopedomList"></param>
		public void SetPopedomCheckBox(string sFormName,string sPopedomInf,CheckBoxList pCkbPopedomList)
		{
			string wQueryInf = "select * from Pdm_ActionList where FormName=@FormName";
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(wQueryInf,SqlCon);
			dCmd.Parameters.Add(NewPara("@FormName",sFormName));
			try
			{
				SqlDataReader dReader;
				// ii tracks both the next list index and the position in sPopedomInf. It starts at
				// 1 because item 0 is the fixed first entry.
				int ii=1;
				dReader = dCmd.ExecuteReader();
				// The items are cleared only after ExecuteReader has succeeded, so a query error
				// leaves the old items in place and propagates.
				pCkbPopedomList.Items.Clear();
				pCkbPopedomList.Items.Add("控制屏幕");
				// sPopedomInf needs one more character than the form has action rows, or the
				// indexing throws; with 3 actions it needs positions 0 to 3.
				if(sPopedomInf[0].ToString() =="1")
				{
					pCkbPopedomList.Items[0].Selected = true;
				}
				while(dReader.Read())
				{
					pCkbPopedomList.Items.Add(dReader["ActionCaption"].ToString());
					// Each action row adds one item and reads the next character, so the
					// characters line up with rows in the order the query returns them. "1" checks
					// the item and anything else leaves it unchecked. Example: "1010" with three
					// actions checks item 0 and the second action.
					if(sPopedomInf[ii].ToString() =="1")
					{
						pCkbPopedomList.Items[ii].Selected = true;
					}
					ii++;
				}
				dReader.Close();	
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
		}
		#endregion 

		#region 取角色菜单信息
		/// <summary>
		/// 取角色菜单信息
		/// </summary>
		/// <param name="SMenuID"></param>
		/// <param name="SRoleCode"></param>
		/// <returns></returns>
		public GcPopedom.PdmClassStructuralClass.RoleMenuPdmInf GetRoleMenuPdmInf(string SMenuID,string SRoleCode)
		{
			//引用Pdm_RoleList表、Pdm_MenuTree表
			GcPopedom.PdmClassStructuralClass.RoleMenuPdmInf wRoleMenuPdmInf = new RoleMenuPdmInf();
			// Joins the role menu, menu tree and role list, so the row is found only while the
			// menu and the role both exist. URL and FormName come from the menu tree.
			string wQueryInf = "select pr.*,pmt.URL,pmt.FormName,prl.RoleName from Pdm_RoleMenu pr,Pdm_MenuTree pmt,Pdm_Rolelist prl where pr.MenuID=pmt.MenuID and pr.RoleCode=prl.RoleCode and pr.MenuID=@MenuID and pr.RoleCode=@RoleCode";
			
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(wQueryInf,SqlCon);
			dCmd.Parameters.Add(NewPara("@MenuID",SMenuID));
			dCmd.Parameters.Add(NewPara("@RoleCode",SRoleCode));
			try
			{
				SqlDataReader dReader = dCmd.ExecuteReader();
			
				while(dReader.Read())
				{
					wRoleMenuPdmInf.pRoleCode = dReader["RoleCode"].ToString();
					wRoleMenuPdmInf.pMenuID = dReader["MenuID"].ToString();
					wRoleMenuPdmInf.pVisible = dReader["Visible"].ToString();
					wRoleMenuPdmInf.pURL = dReader["URL"].ToString();
					wRoleMenuPdmInf.pFormName = dReader["FormName"].ToString();
					wRoleMenuPdmInf.pRoleName = dReader["RoleName"].ToString();  	 
					dReader.Close();
					break;
				}
			}
			catch
			{
				// On error pID and pRoleCode become "0". pID is not filled when the read succeeds.
				wRoleMenuPdmInf.pID = "0";
				wRoleMenuPdmInf.pRoleCode = "0";
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			//返回内容
			return wRoleMenuPdmInf;
		}
		#endregion

		#region 增加角色菜单信息
		/// <summary>
		/// 增加角色菜单信息
		/// </summary>
		/// <param name="SRoleMenuPdmInf"></param>
		/// <returns></returns>
		public int AddRoleMenuPdmInf(GcPopedom.PdmClassStructuralClass.RoleMenuPdmInf SRoleMenuPdmInf)
		{
			//0 失败,1 成功,2 重复
			int FormLoadState;
			
			string sqlcountnum = "select isnull(count(*),0) as countnum from Pdm_RoleMenu where RoleCode=@RoleCode and MenuID=@MenuID";
			//得到查询结果集
			int qqi = Convert.ToInt16(IfExistCode(sqlcountnum,NewPara("@RoleCode",SRoleMenuPdmInf.pRoleCode),NewPara("@MenuID",SRoleMenuPdmInf.pMenuID)));
			if(qqi >= 1)
			{
				//重复
				FormLoadState = 2;
			}
			else
			{
				string sqlAdd = "insert into Pdm_RoleMenu(RoleCode,MenuID,Visible) values(@RoleCode,@MenuID,@Visible)";
	
				SqlCon.Open();
				SqlCommand dCmd = new SqlCommand(sqlAdd,SqlCon);
				dCmd.Parameters.Add(NewPara("@RoleCode",SRoleMenuPdmInf.pRoleCode));
				dCmd.Parameters.Add(NewPara("@MenuID",SRoleMenuPdmInf.pMenuID));
				dCmd.Parameters.Add(NewPara("@Visible",SRoleMenuPdmInf.pVisible));
				try
				{
					//得到成功失败的反馈信息
					dCmd.ExecuteNonQuery();
					FormLoadState = 1;
				}
				catch
				{
					FormLoadState = 0;
				}
				finally
				{
					dCmd.Dispose();
					SqlCon.Close();
				}
			}	
			return FormLoadState;
		}
		#endregion

		#region 修改角色菜单信息
		/// <summary>
		/// 修改角色菜单信息
		/// </summary>
		/// <param name="SRoleMenuPdmInf"></param>
		/// <param name="SMenuID"></param>
		/// <param name="SRoleCode"></param>
		/// <returns></returns>
		public int ModRoleMenuPdmInf(GcPopedom.PdmClassStructuralClass.RoleMenuPdmInf SRoleMenuPdmInf,string SMenuID,string SRoleCode)
		{
			//0 失败,1 成功
			int FormLoadState;

			// Only Visible changes, and the row is picked by the MenuID and RoleCode arguments.
			string sqlMod = "update Pdm_RoleMenu " 
				+ " set Visible = @Visible" 
				+ "  where MenuID=@MenuID and RoleCode=@RoleCode";		
    
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(sqlMod,SqlCon);
			dCmd.Parameters.Add(NewPara("@Visible",SRoleMenuPdmInf.pVisible));
			dCmd.Parameters.Add(NewPara("@MenuID",SMenuID));
			dCmd.Parameters.Add(NewPara("@RoleCode",SRoleCode));
			try
			{
				dCmd.ExecuteNonQuery();
				FormLoadState = 1;
			}
			catch
			{
				FormLoadState = 0;
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return FormLoadState;
		}
		#endregion

		#region 删除角色菜单信息
		/// <summary>
		/// 删除角色菜单信息
		/// </summary>
		/// <param name="SMenuID"></param>
		/// <param name="SRoleCode"></param>
		/// <returns></returns>
		public int DelRoleMenuPdmInf(string SMenuID,string SRoleCode)
		{
			//0 失败,1 成功
			int FormLoadState;
			// Deletes by both keys, and the result is 1 even when nothing matched.
			string sqlDel = "delete Pdm_RoleMenu where MenuID=@MenuID and RoleCode=@RoleCode";		
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(sqlDel,SqlCon);
			dCmd.Parameters.Add(NewPara("@MenuID",SMenuID));
			dCmd.Parameters.Add(NewPara("@RoleCode",SRoleCode));
			try
			{
				dCmd.ExecuteNonQuery();
				FormLoadState = 1;
			}
			catch
			{
				FormLoadState = 0;
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return FormLoadState;
		}
		#endregion

		#region 获取功能代码(SysID)的编号
		/// <summary>
		/// 获取功能代码(SysID)的编号
		/// </summary>
		/// <returns></returns>
		public string GetUserSysID()
		{
			/*
			 * 名称：Pdm_GetUserSysID
			 * 用途：获取功能代码(SysID)的编号
			 */
			SqlCon.Open();
			// Calls Pdm_GetUserSysID with no input and reads its value from the output parameter
			// @Returns, up to 3 characters. An error gives "", where GetMenuID gives "0".
			SqlCommand Com = new SqlCommand("Pdm_GetUserSysID", SqlCon);
			Com.CommandType = CommandType.StoredProcedure;

			//参数
			SqlParameter para_Reruens = new SqlParameter("@Returns",SqlDbType.VarChar,3);
			Com.Parameters.Add(para_Reruens);
			para_Reruens.Direction = ParameterDirection.Output;
			
			//执行查询
			try
			{
				Com.ExecuteNonQuery();
				return Com.Parameters["@Returns"].Value.ToString() ;
			}
			catch
			{
				return "";
			}
			finally
			{
				Com.Dispose();
				SqlCon.Close();
			}
		}
		#endregion 获取功能代码(SysID)的编号

		#region 取用户树
		/// <summary>
		/// 取用户树
		/// </summary>
		/// <returns></returns>
		public string GetUserListTree()
		{
			string wTreeDataInfo = "";
			string wQueryDataInfo = "select * from vPdm_UserID";
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(wQueryDataInfo,SqlCon);
			try
			{
				SqlDataReader dReader = dCmd.ExecuteReader();
				while(dReader.Read())
				{
					// Builds one line per row from TreeView, each followed by "\r ".
					wTreeDataInfo = wTreeDataInfo + dReader["TreeView"].ToString() + "\r ";
				}		
				dReader.Close();
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return wTreeDataInfo;
		}
		#endregion

		#region 取用户信息
		/// <summary>
		/// 取用户详细信息
		/// </summary>
		/// <param name="SUserID"></param>
		/// <returns></returns>
		public GcPopedom.PdmClassStructuralClass.UserListInf GetUserListInf(string SUserID)
		{
			GcPopedom.PdmClassStructuralClass.UserListInf wUserListInf = new UserListInf();
			// The user is left-joined to a subquery that pairs each role assignment with its role
			// name, so a user without a role still comes back, with empty RoleCode and RoleName.
			// Only the first row is copied, so a user with several roles shows just one.
			string wQueryInf = "select pu.*,pui.RoleCode,pui.RoleName from Pdm_UserID pu left join (select Pur.*,Prl.RoleName from Pdm_UserRoles Pur,Pdm_RoleList Prl where Pur.RoleCode=Prl.RoleCode) pui  on pu.UserID=pui.UserID where pu.UserID=@UserID";
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(wQueryInf,SqlCon);
			dCmd.Parameters.Add(NewPara("@UserID",SUserID));
			try
			{
				SqlDataReader dReader = dCmd.ExecuteReader();
				while(dReader.Read())
				{
					wUserListInf.pUserID = dReader["UserID"].ToString();
					wUserListInf.pSysID = dReader["SysID"].ToString();
					wUserListInf.pUserName = dReader["UserName"].ToString();
					wUserListInf.pDepartNo = dReader["DepartNo"].ToString();
					wUserListInf.pDepartName = dReader["DepartName"].ToString();
					wUserListInf.pPositionNo = dReader["PositionNo"].ToString();
					wUserListInf.pPositionName = dReader["PositionName"].ToString();
					wUserListInf.pEnable = dReader["Enable"].ToString();
					wUserListInf.pPassWord = dReader["PassWord"].ToString();
					wUserListInf.pRemarks = dReader["Remarks"].ToString();
					wUserListInf.pRoleCode = dReader["RoleCode"].ToString();
					wUserListInf.pRoleName = dReader["RoleName"].ToString();
					dReader.Close();
					break;
				}
			}
			catch
			{
				// On error pUserID becomes "", and callers can test that field.
				wUserListInf.pUserID ="";
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return wUserListInf;
		}
		#endregion

		#region 一个SQLSERVER的一个事务处理 2005-3-15
		/// <summary>
		/// 增加用户信息
		/// </summary>
		/// <param name="SUserList"></param>
		/// <returns></returns>
		public int AddUsers(GcPopedom.PdmClassStructuralClass.UserListInf SUserList)
		{
			//0 失败，1 成功，2 已存在
			int FormLoadState;

			string sqlcountnum = "select isnull(count(*),0) as countnum from Pdm_UserID where UserID=@UserID";

			//得到查询结果集
			int qqi = Convert.ToInt16(IfExistCode(sqlcountnum,NewPara("@UserID",SUserList.pUserID)));
			if(qqi >= 1)
			{
				//重复
				return 2;
			}
			else
			{
				string sqlAdd ="insert into Pdm_UserID(UserID,SysID,UserName,DepartNo,DepartName,PositionNo,PositionName,Enable,PassWord,Remarks)values("
					+ "@UserID,@SysID,@UserName,@DepartNo,@DepartName,@PositionNo,@PositionName,@Enable,@PassWord,@Remarks)";

				string sqlAdd2 ="insert into Pdm_UserRoles(UserID,RoleCode)values(@UserID,@RoleCode)";

				SqlCon.Open();
				//开始SQL SERVER的事务处理
				System.Data.SqlClient.SqlTransaction pTransactionCommunits =SqlCon.BeginTransaction();
				System.Data.SqlClient.SqlCommand pCommandCommunits =new System.Data.SqlClient.SqlCommand();
				pCommandCommunits.Connection =SqlCon;
				pCommandCommunits.Transaction =pTransactionCommunits ;
				// One command carries all eleven parameters and is reused for both statements by
				// swapping CommandText. The second insert uses only @UserID and @RoleCode.
				pCommandCommunits.Parameters.Add(NewPara("@UserID",SUserList.pUserID));
				pCommandCommunits.Parameters.Add(NewPara("@SysID",SUserList.pSysID));
				pCommandCommunits.Parameters.Add(NewPara("@UserName",SUserList.pUserName));
				pCommandCommunits.Parameters.Add(NewPara("@DepartNo",SUserList.pDepartNo));
				pCommandCommunits.Parameters.Add(NewPara("@DepartName",SUserList.pDepartName));
				pCommandCommunits.Parameters.Add(NewPara("@PositionNo",SUserList.pPositionNo));
				pCommandCommunits.Parameters.Add(NewPara("@PositionName",SUserList.pPositionName));
				pCommandCommunits.Parameters.Add(NewPara("@Enable",SUserList.pEnable));
				pCommandCommunits.Parameters.Add(NewPara("@PassWord",SUserList.pPassWord));
				pCommandCommunits.Parameters.Add(NewPara("@Remarks",SUserList.pRemarks));
				pCommandCommunits.Parameters.Add(NewPara("@RoleCode",SUserList.pRoleCode));
				try
				{
					// The user row goes in before the role link, and Commit runs only after both
					// succeed. If either insert throws, the catch rolls back so neither row
					// remains, and the method returns 0.
					pCommandCommunits.CommandText =sqlAdd;
					pCommandCommunits.ExecuteNonQuery();
					pCommandCommunits.CommandText =sqlAdd2;
					pCommandCommunits.ExecuteNonQuery();
					pTransactionCommunits.Commit();
					FormLoadState = 1;
					return FormLoadState;
				}
				catch
				{
					pTransactionCommunits.Rollback();
					FormLoadState = 0;
					return FormLoadState;
				}
				finally
				{
					pCommandCommunits.Dispose();
					SqlCon.Close();
				}
			}	
		}
		#endregion

		#region 一个SQLSERVER的一个事务处理 2005-3-15
		/// <summary>
		/// 修改用户信息
		/// </summary>
		/// <param name="SUserList"></param>
		/// <returns></returns>
		public int ModUsers(GcPopedom.PdmClassStructuralClass.UserListInf SUserList)
		{
			//0 失败,1 成功
			int FormLoadState;

			// SysID is neither set nor sent, so it keeps its stored value. UserID is set to
			// itself, so the key cannot change through this method.
			string sqlMod1 = "update Pdm_UserID  set UserID=@UserID" 
				+ ", UserName=@UserName" 
				+ ", PositionNo=@PositionNo" 
				+ ", PositionName=@PositionName" 
				+ ", DepartNo=@DepartNo" 
				+ ", DepartName=@DepartName" 
				+ ", Enable=@Enable" 
				+ ", PassWord=@PassWord" 
				+ ", Remarks=@Remarks" 
				+ "   where UserID=@UserID";
			// Updates the user's role rows in place. A user with no Pdm_UserRoles row gets none
			// from this statement, and a user with several has all of them set to the new
			// RoleCode.
			string sqlMod2 = "update Pdm_UserRoles set UserID=@UserID, RoleCode=@RoleCode   where UserID=@UserID";
			SqlCon.Open();
			//开始SQL SERVER的事务处理
			System.Data.SqlClient.SqlTransaction pTransactionCommunits=SqlCon.BeginTransaction();
			System.Data.SqlClient.SqlCommand pCommandCommunits=new System.Data.SqlClient.SqlCommand();
			pCommandCommunits.Connection =SqlCon;
			pCommandCommunits.Transaction =pTransactionCommunits ;
			pCommandCommunits.Parameters.Add(NewPara("@UserID",SUserList.pUserID));
			pCommandCommunits.Parameters.Add(NewPara("@UserName",SUserList.pUserName));
			pCommandCommunits.Parameters.Add(NewPara("@PositionNo",SUserList.pPositionNo));
			pCommandCommunits.Parameters.Add(NewPara("@PositionName",SUserList.pPositionName));
			pCommandCommunits.Parameters.Add(NewPara("@DepartNo",SUserList.pDepartNo));
			pCommandCommunits.Parameters.Add(NewPara("@DepartName",SUserList.pDepartName));
			pCommandCommunits.Parameters.Add(NewPara("@Enable",SUserList.pEnable));
			pCommandCommunits.Parameters.Add(NewPara("@PassWord",SUserList.pPassWord));
			pCommandCommunits.Parameters.Add(NewPara("@Remarks",SUserList.pRemarks));
			pCommandCommunits.Parameters.Add(NewPara("@RoleCode",SUserList.pRoleCode));
			try
			{
				// The role update runs before the profile update, both inside one transaction. A
				// failure in either rolls back both and returns 0. Success (1) does not depend on
				// how many rows matched.
				pCommandCommunits.CommandText =sqlMod2;
				pCommandCommunits.ExecuteNonQuery();
				pCommandCommunits.CommandText =sqlMod1;  
				pCommandCommunits.ExecuteNonQuery();
				pTransactionCommunits.Commit();
				FormLoadState = 1;
			}
			catch
			{
				pTransactionCommunits.Rollback();
				FormLoadState = 0;
			}
			finally
			{
				pCommandCommunits.Dispose();
				SqlCon.Close();
			}
			return FormLoadState;
		}
		#endregion

		#region 一个SQLSERVER的一个事务处理 2005-3-15
		/// <summary>
		/// 删除用户信息
		/// </summary>
		/// <param name="SUserID"></param>
		/// <returns></returns>
		public int DelUsers(string SUserID)
		{
			//0 失败,1 成功
			int FormLoadState;

			// Role links are removed before the user row, and both deletes run in one transaction,
			// so a failure in either leaves both tables as they were.
			string sqlDel1 = "delete Pdm_UserRoles where UserID=@UserID";		
			string sqlDel ="delete Pdm_UserID where UserID=@UserID";
			SqlCon.Open();
			//开始SQL SERVER的事务处理
			System.Data.SqlClient.SqlTransaction pTransactionCommunits=SqlCon.BeginTransaction();
			System.Data.SqlClient.SqlCommand pCommandCommunits=new System.Data.SqlClient.SqlCommand();
			pCommandCommunits.Connection =SqlCon;
			pCommandCommunits.Transaction =pTransactionCommunits ;
			// Only @UserID is needed, and both statements share it.
			pCommandCommunits.Parameters.Add(NewPara("@UserID",SUserID));
			try
			{
				pCommandCommunits.CommandText =sqlDel1;
				pCommandCommunits.ExecuteNonQuery();
				pCommandCommunits.CommandText =sqlDel;  
				pCommandCommunits.ExecuteNonQuery();
				pTransactionCommunits.Commit();
				FormLoadState = 1;
			}
			catch
			{
				pTransactionCommunits.Rollback();
				FormLoadState = 0;
			}
			finally
			{
				pCommandCommunits.Dispose();
				SqlCon.Close();
			}
			return FormLoadState;
		}
		#endregion

		#region 取用户增加功能信息 2005 3-16
		/// <summary>
		/// 取用户增加功能信息
		/// </summary>
		/// <param name="SFormName"></param>
		/// <param name="SUserID"></param>
		/// <returns></returns>
		public GcPopedom.PdmClassStructuralClass.UserAddPdmInf GetUserAddPdm(string SFormName,string SUserID)
		{
			GcPopedom.PdmClassStructuralClass.UserAddPdmInf wUserAddPdm = new UserAddPdmInf();

			// If either argument is null or empty, no query runs and a default object comes back.
			// The null tests follow the empty-string tests and still work, because null != "" is
			// true and the next test catches the null.
			if(SFormName != "" && SFormName != null && SUserID != "" && SUserID != null)
			{
				// The inner join with Pdm_UserID supplies UserName, so a grant for a user no
				// longer in Pdm_UserID is not found.
				string wQueryInf = "select pap.*,pu.UserName from Pdm_AddPopedom pap,Pdm_UserID pu where pap.UserID=pu.UserID and pap.FormName=@FormName and pap.UserID=@UserID";
				SqlCon.Open();
				SqlCommand dCmd = new SqlCommand(wQueryInf,SqlCon);
				dCmd.Parameters.Add(NewPara("@FormName",SFormName));
				dCmd.Parameters.Add(NewPara("@UserID",SUserID));
				try
				{
					SqlDataReader dReader = dCmd.ExecuteReader();
					while(dReader.Read())
					{
						wUserAddPdm.pUserID = dReader["UserID"].ToString();
						wUserAddPdm.pFormName = dReader["FormName"].ToString();
						wUserAddPdm.pFormCaption = dReader["FormCaption"].ToString();
						wUserAddPdm.pProperty = dReader["Property"].ToString();  	 
						wUserAddPdm.pUserName = dReader["UserName"].ToString();
						dReader.Close();
						break;
					}
				}
				catch
				{
					// On error both key fields become "".
					wUserAddPdm.pFormName ="";
					wUserAddPdm.pUserID ="";
				}
				finally
				{
					dCmd.Dispose();
					SqlCon.Close();
				}
			}
			return wUserAddPdm;
		}
		#endregion


		#region 增加用户增加功能信息 2005 3-16
		/// <summary>
		/// 增加用户增加功能信息
		/// </summary>
		/// <param name="SUserAddPdm"></param>
		/// <returns></returns>
		public int AddUserAddPdm(GcPopedom.PdmClassStructuralClass.UserAddPdmInf SUserAddPdm)
		{
			//0 失败,1 成功,2 重复
			int FormLoadState;
			
			string sqlcountnum = "select isnull(count(*),0) as countnum from Pdm_AddPopedom where FormName=@FormName and UserID=@UserID";
			//得到查询结果集
			int qqi = Convert.ToInt16(IfExistCode(sqlcountnum,NewPara("@FormName",SUserAddPdm.pFormName),NewPara("@UserID",SUserAddPdm.pUserID)));
			if(qqi >= 1)
			{
				//重复
				FormLoadState = 2;
			}
			else
			{
				string sqlAdd = "insert into Pdm_AddPopedom(UserID,FormName,FormCaption,Property) values(@UserID,@FormName,@FormCaption,@Property)";
				
				SqlCon.Open();
				SqlCommand dCmd = new SqlCommand(sqlAdd,SqlCon);
				dCmd.Parameters.Add(NewPara("@UserID",SUserAddPdm.pUserID));
				dCmd.Parameters.Add(NewPara("@FormName",SUserAddPdm.pFormName));
				dCmd.Parameters.Add(NewPara("@FormCaption",SUserAddPdm.pFormCaption));
				dCmd.Parameters.Add(NewPara("@Property",SUserAddPdm.pProperty));
				try
				{
					//得到成功失败的反馈信息
					dCmd.ExecuteNonQuery();
					FormLoadState = 1;
				}
				catch
				{
					FormLoadState = 0;
				}
				finally
				{
					dCmd.Dispose();
					SqlCon.Close();
				}
			}	
			return FormLoadState;
		}
		#endregion

		#region 修改用户增加功能信息 2005 3-16
		/// <summary>
		/// 修改用户增加功能信息
		/// </summary>
		/// <param name="SUserAddPdm"></param>
		/// <param name="SUserID"></param>
		/// <param name="SFormName"></param>
		/// <returns></returns>
		public int ModUserAddPdm(GcPopedom.PdmClassStructuralClass.UserAddPdmInf SUserAddPdm,string SUserID,string SFormName)
		{
			//0 失败,1 成功
			int FormLoadState;
		
			// Only Property changes, and the row is picked by the form name and user ID arguments.
			string sqlMod = "update Pdm_AddPopedom " 
				+ " set Property = @Property" 
				+ "  where FormName=@FormName" 
				+ " and UserID=@UserID";	
	
			
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(sqlMod,SqlCon);
			dCmd.Parameters.Add(NewPara("@Property",SUserAddPdm.pProperty));
			dCmd.Parameters.Add(NewPara("@FormName",SFormName));
			dCmd.Parameters.Add(NewPara("@UserID",SUserID));
			try
			{
				dCmd.ExecuteNonQuery();
				FormLoadState = 1;
			}
			catch
			{
				FormLoadState = 0;
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return FormLoadState;
		}
		#endregion

		#region 删除用户增加功能信息 2005 3-16
		/// <summary>
		/// 删除用户增加功能信息
		/// </summary>
		/// <param name="SUserID"></param>
		/// <param name="SFormName"></param>
		/// <returns></returns>
		public int DelUserAddPdm(string SUserID,string SFormName)
		{
			//0 失败,1 成功
			int FormLoadState;
	
			// Deletes by both keys, and the result is 1 even when nothing matched.
			string sqlDel = "delete Pdm_AddPopedom where FormName=@FormName and UserID=@UserID";		
			
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(sqlDel,SqlCon);
			dCmd.Parameters.Add(NewPara("@FormName",SFormName));
			dCmd.Parameters.Add(NewPara("@UserID",SUserID));
			try
			{
				dCmd.ExecuteNonQuery();
				FormLoadState = 1;
			}
			catch
			{
				FormLoadState = 0;
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return FormLoadState;
		}
		#endregion

		#region 取用户增加菜单信息 2005 3-16
		/// <summary>
		/// 取用户增加菜单信息
		/// </summary>
		/// <param name="SUserID"></param>
		/// <param name="SMenuID"></param>
		/// <returns></returns>
		public GcPopedom.PdmClassStructuralClass.UserAddMenuInf GetUserAddMenuInf(string SUserID,string SMenuID)
		{
			GcPopedom.PdmClassStructuralClass.UserAddMenuInf wUserAddMenuInf = new UserAddMenuInf();

			// Uses the same guard as GetUserAddPdm: a missing menu or user ID returns the default
			// object without a query.
			if(SMenuID != "" && SMenuID != null && SUserID != "" && SUserID != null)
			{
				// Joins the added menu, menu tree and user tables, so the row needs an existing
				// menu and an existing user; URL and FormName come from the menu tree.
				string wQueryInf = "select pa.*,pmt.URL,pmt.FormName,pu.UserName from Pdm_AddMenu pa,Pdm_MenuTree pmt,Pdm_UserID pu where pa.MenuID=pmt.MenuID and pa.UserID=pu.UserID and pa.MenuID=@MenuID and pa.UserID=@UserID";
				SqlCon.Open();
				SqlCommand dCmd = new SqlCommand(wQueryInf,SqlCon);
				dCmd.Parameters.Add(NewPara("@MenuID",SMenuID));
				dCmd.Parameters.Add(NewPara("@UserID",SUserID));
				try
				{
					SqlDataReader dReader = dCmd.ExecuteReader();
					while(dReader.Read())
					{
						wUserAddMenuInf.pUserID = dReader["UserID"].ToString();
						wUserAddMenuInf.pMenuID = dReader["MenuID"].ToString();
						wUserAddMenuInf.pVisible = dReader["Visible"].ToString();
						wUserAddMenuInf.pURL = dReader["URL"].ToString();
						wUserAddMenuInf.pFormName = dReader["FormName"].ToString();
						wUserAddMenuInf.pUserName = dReader["UserName"].ToString();  	 
						dReader.Close();
						break;
					}
				}
				catch
				{
					// On error both keys become "0".
					wUserAddMenuInf.pUserID = "0";
					wUserAddMenuInf.pMenuID = "0";
				}
				finally
				{
					dCmd.Dispose();
					SqlCon.Close();
				}
			}
			//返回内容
			return wUserAddMenuInf;
		}
		#endregion

		#region 增加用户增加菜单信息 2005 3-16
		/// <summary>
		/// 增加用户增加菜单信息
		/// </summary>
		/// <param name="SUserAddMenuInf"></param>
		/// <returns></returns>
		public int AddUserAddMenuInf(GcPopedom.PdmClassStructuralClass.UserAddMenuInf SUserAddMenuInf)
		{
			//0 失败,1 成功,2 重复
			int FormLoadState;
			
			string sqlcountnum = "select isnull(count(*),0) as countnum from Pdm_AddMenu where UserID=@UserID and MenuID=@MenuID";
			//得到查询结果集
			int qqi = Convert.ToInt16(IfExistCode(sqlcountnum,NewPara("@UserID",SUserAddMenuInf.pUserID),NewPara("@MenuID",SUserAddMenuInf.pMenuID)));
			if(qqi >= 1)
			{
				//重复
				FormLoadState = 2;
			}
			else
			{
				string sqlAdd = "insert into Pdm_AddMenu(UserID,MenuID,Visible) values(@UserID,@MenuID,@Visible)";
	
				SqlCon.Open();
				SqlCommand dCmd = new SqlCommand(sqlAdd,SqlCon);
				dCmd.Parameters.Add(NewPara("@UserID",SUserAddMenuInf.pUserID));
				dCmd.Parameters.Add(NewPara("@MenuID",SUserAddMenuInf.pMenuID));
				dCmd.Parameters.Add(NewPara("@Visible",SUserAddMenuInf.pVisible));
				try
				{
					//得到成功失败的反馈信息
					dCmd.ExecuteNonQuery();
					FormLoadState = 1;
				}
				catch
				{
					FormLoadState = 0;
				}
				finally
				{
					dCmd.Dispose();
					SqlCon.Close();
				}
			}	
			return FormLoadState;
		}
		#endregion

		#region 修改用户增加菜单信息 2005 3-16
		/// <summary>
		/// 修改用户增加菜单信息
		/// </summary>
		/// <param name="SUserAddMenuInf"></param>
		/// <param name="SUserID"></param>
		/// <param name="SMenuID"></param>
		/// <returns></returns>
		public int ModUserAddMenuInf(GcPopedom.PdmClassStructuralClass.UserAddMenuInf SUserAddMenuInf,string SUserID,string SMenuID)
		{
			//0 失败,1 成功
			int FormLoadState;

			// Only Visible changes, and the row is picked by the menu and user arguments.
			string sqlMod = "update Pdm_AddMenu " 
				+ " set Visible = @Visible" 
				+ "  where MenuID=@MenuID" 
				+ " and UserID=@UserID";		
    
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(sqlMod,SqlCon);
			dCmd.Parameters.Add(NewPara("@Visible",SUserAddMenuInf.pVisible));
			dCmd.Parameters.Add(NewPara("@MenuID",SMenuID));
			dCmd.Parameters.Add(NewPara("@UserID",SUserID));
			try
			{
				dCmd.ExecuteNonQuery();
				FormLoadState = 1;
			}
			catch
			{
				FormLoadState = 0;
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return FormLoadState;
		}
		#endregion

		#region 删除用户增加菜单信息 2005 3-16
		/// <summary>
		/// 删除用户增加菜单信息
		/// </summary>
		/// <param name="SUserID"></param>
		/// <param name="SMenuID"></param>
		/// <returns></returns>
		public int DelUserAddMenuInf(string SUserID,string SMenuID)
		{
			//0 失败,1 成功
			int FormLoadState;

			// Deletes by both keys, with a result of 1 even when nothing matched.
			string sqlDel = "delete Pdm_AddMenu where MenuID=@MenuID and UserID=@UserID";		
			
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(sqlDel,SqlCon);
			dCmd.Parameters.Add(NewPara("@MenuID",SMenuID));
			dCmd.Parameters.Add(NewPara("@UserID",SUserID));
			try
			{
				dCmd.ExecuteNonQuery();
				FormLoadState = 1;
			}
			catch
			{
				FormLoadState = 0;
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return FormLoadState;
		}
		#endregion

		#region 用户递归列表
		/// <summary>
		/// 用户递归列表
		/// </summary>
		/// <param name="sParentID"></param>
		/// <returns></returns>
		public   string  GetUserLists(string sParentID)
		{
			// Fetches the direct child departments of sParentID into a DataTable. SelectToDataSet
			// has already closed SqlCon, so the loop can issue more queries and recurse while it
			// walks the rows.
			DataTable dListTable=SelectToDataSet("select * from Base_Department where ParentID=@ParentID",NewPara("@ParentID",sParentID)).Tables[0];
			int i=0;
			DataRow dListRow; 
			string returnStr="";
			if(dListTable.Rows.Count>0)
			{
				for(i=0;i<dListTable.Rows.Count;i++)
				{
					dListRow=dListTable.Rows[i];
					// Opens one XML item element per department. SecurityElement.Escape replaces
					// &, <, >, quotes and apostrophes in the ID and name so they cannot break the
					// attribute markup. The item is closed at the end of this loop pass, after any
					// nested items.
					returnStr+="<item id=\"" +System.Security.SecurityElement.Escape(dListRow["DeptID"].ToString()) +"\""+" text=\"" + System.Security.SecurityElement.Escape(dListRow["DeptName"].ToString()) +"\"  im0=\"book_titel.gif\"  im1=\"book_titel.gif\" im2=\"book_titel.gif\" >\n";
					// One count query per department decides between recursing and listing users.
					string sChildNum=GetQueryValue("select isnull(count(1),0) as CountNum from Base_Department where ParentID=@ParentID",NewPara("@ParentID",dListRow["DeptID"].ToString()));
					// A department with sub-departments is recursed into and lists none of its own
					// users, so only leaf departments show users.
					if(Convert.ToInt32(sChildNum)>0)
					{
						//有下级部门时递归
						returnStr+=GetUserLists(dListRow["DeptID"].ToString());
					}
					else
					{
						//没有下级部门时列出该部门的用户
						DataTable UsrTable=SelectToDataSet("select * from Pdm_UserID where DepartNo=@DepartNo and Enable=1",NewPara("@DepartNo",dListRow["DeptID"].ToString())).Tables[0];
						// Lists only enabled users (Enable=1) whose DepartNo equals the department
						// ID, each as an empty item nested under the department.
						if(UsrTable.Rows.Count>0)
						{
							for(int j=0;j<UsrTable.Rows.Count;j++)
							{
								DataRow dUsrRow=UsrTable.Rows[j];
								returnStr+="<item id=\"" +System.Security.SecurityElement.Escape(dUsrRow["UserID"].ToString()) +"\""+" text=\"" + System.Security.SecurityElement.Escape(dUsrRow["UserName"].ToString()) +"\"  im0=\"User.gif\"  im1=\"User.gif\" im2=\"User.gif\" >\n";
								returnStr+="</item>\n"; 	
							}
						}
					}
					// Closes the department item opened at the top of this pass. Example: root
					// "01" with children "0101" (a leaf with users u1 and u2) and "0102" (a leaf
					// without users) gives an item 0101 holding u1 and u2, then an empty item
					// 0102.
					returnStr+="</item>\n"; 				
				}
			}
			
			return  returnStr;
		}
		#endregion

		#region 生成用户树
		/// <summary>
		/// 生成用户树
		/// </summary> 
		/// <returns></returns>
		public string    BuildUserListTree()
		{ 
			// ExecuteScalar takes the first column of the first row, so with several departments
			// under ParentID '0' only one name and one ID are used, each taken from its own query.
			string   ROOTTree=GetQueryValue("select DeptName from Base_Department where ParentID='0'");
			string   sRootID = GetQueryValue("select DeptID from Base_Department where ParentID='0'");
			string   sTreeXml="<?xml version='1.0' encoding='utf-8' ?>\n";  
			string   childTree="";		
			
			sTreeXml+="<tree id=\"0\">\n"; 
			// When no root department exists, the result is the XML declaration followed by an
			// empty tree element.
			if(sRootID.Trim()!="")
			{
				// The root item uses apostrophe-quoted attributes and the open and closed book
				// images. Its children come from GetUserLists, and it is closed after them.
				sTreeXml+="<item text='";
				sTreeXml+=ROOTTree;//增加根节点 
				sTreeXml+="' id='";
				sTreeXml+=sRootID;

				sTreeXml+="' im0=\"book.gif\" im1=\"books_open.gif\" im2=\"book.gif\">\n";
				childTree=GetUserLists(sRootID);
				sTreeXml+=childTree;
				sTreeXml+="</item>"; 
			}

			sTreeXml+="</tree>";
			return   sTreeXml;
		}
		#endregion
		
		#region 取代码清单
		/// <summary>
		/// 取代码清单
		/// </summary>
		/// <returns></returns>
		public string GetDictListTree()
		{
			string wTreeDataInfo = "";
			string wQueryDataInfo = "select * from vPdm_DictTree";
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(wQueryDataInfo,SqlCon);
			try
			{
				SqlDataReader dReader = dCmd.ExecuteReader();
				while(dReader.Read())
				{
					// Builds one line per dictionary row from TreeView, each followed by "\r ".
					wTreeDataInfo = wTreeDataInfo + dReader["TreeView"].ToString() + "\r ";
				}		
				dReader.Close();
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return wTreeDataInfo;
		}
		#endregion
		
		#region 取代码信息
		/// <summary>
		/// 取代码详细信息
		/// </summary>
		/// <param name="SCode"></param>
		/// <param name="SDictName"></param>
		/// <returns></returns>
		public GcPopedom.PdmClassStructuralClass.DictInf GetDictInf(string SCode,string SDictName)
		{
			GcPopedom.PdmClassStructuralClass.DictInf wDictInf = new DictInf();
			// The key is Code and DictName together. Only the first row is copied, and an error
			// blanks both keys.
			string wQueryInf = "select * from Base_Dictionary where Code=@Code and DictName=@DictName";
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(wQueryInf,SqlCon);
			dCmd.Parameters.Add(NewPara("@Code",SCode));
			dCmd.Parameters.Add(NewPara("@DictName",SDictName));
			try
			{
				SqlDataReader dReader = dCmd.ExecuteReader();
				while(dReader.Read())
				{
					wDictInf.pDictName = dReader["DictName"].ToString();
					wDictInf.pCode = dReader["Code"].ToString();
					wDictInf.pName = dReader["Name"].ToString();					
					wDictInf.pFlag = dReader["Flag"].ToString();
					wDictInf.pRemarks = dReader["Remarks"].ToString();
					dReader.Close();
					break;
				}	
			}
			catch
			{
				wDictInf.pCode ="";
				wDictInf.pDictName ="";
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return wDictInf;
		}
		#endregion

		#region 增加代码信息
		/// <summary>
		/// 增加代码信息
		/// </summary>
		/// <param name="SDictInf"></param>
		/// <returns></returns>
		public int AddDictInf(GcPopedom.PdmClassStructuralClass.DictInf SDictInf)
		{
			//0 失败,1 成功,2 重复
			int FormLoadState;
			
			string sqlcountnum = "select isnull(count(*),0) as countnum from Base_Dictionary where Code=@Code and DictName=@DictName";
			//得到查询结果集
			int qqi = Convert.ToInt16(IfExistCode(sqlcountnum,NewPara("@Code",SDictInf.pCode),NewPara("@DictName",SDictInf.pDictName)));
			if(qqi >= 1)
			{
				//重复
				FormLoadState = 2;
			}
			else
			{
				string sqlAdd = "insert into Base_Dictionary(DictName,Code,Name,Flag,Remarks) values(@DictName,@Code,@Name,@Flag,@Remarks)";
				
				SqlCon.Open();
				SqlCommand dCmd = new SqlCommand(sqlAdd,SqlCon);
				dCmd.Parameters.Add(NewPara("@DictName",SDictInf.pDictName));
				dCmd.Parameters.Add(NewPara("@Code",SDictInf.pCode));
				dCmd.Parameters.Add(NewPara("@Name",SDictInf.pName));
				dCmd.Parameters.Add(NewPara("@Flag",SDictInf.pFlag));
				dCmd.Parameters.Add(NewPara("@Remarks",SDictInf.pRemarks));
				try
				{
					//得到成功失败的反馈信息
					dCmd.ExecuteNonQuery();
					FormLoadState = 1;
				}
				catch
				{
					FormLoadState = 0;
				}
				finally
				{
					dCmd.Dispose();
					SqlCon.Close();
				}
			}	
			return FormLoadState;
		}
		#endregion

		#region 修改代码信息
		/// <summary>
		/// 修改菜单信修改代码信息
		/// </summary>
		/// <param name="SDictInf"></param>
		/// <param name="SCode"></param>
		/// <param name="SDictName"></param>
		/// <returns></returns>
		public int ModDictInf(GcPopedom.PdmClassStructuralClass.DictInf SDictInf,string SCode,string SDictName)
		{
			//0 失败,1 成功
			int FormLoadState;
	

			// Name, Flag and Remarks change, while Code and DictName stay fixed.
			string sqltext = "update Base_Dictionary " 
				+ " set Name = @Name" 
				+ ", Flag = @Flag" 
				+ ", Remarks = @Remarks" 
				+ "  where Code=@Code and DictName=@DictName";
			
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(sqltext,SqlCon);
			dCmd.Parameters.Add(NewPara("@Name",SDictInf.pName));
			dCmd.Parameters.Add(NewPara("@Flag",SDictInf.pFlag));
			dCmd.Parameters.Add(NewPara("@Remarks",SDictInf.pRemarks));
			dCmd.Parameters.Add(NewPara("@Code",SCode));
			dCmd.Parameters.Add(NewPara("@DictName",SDictName));
			try
			{
				dCmd.ExecuteNonQuery();
				FormLoadState = 1;
			}
			catch
			{
				FormLoadState = 0;
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return FormLoadState;
		}
		#endregion

		#region 删除代码信息
		/// <summary>
		/// 删除代码信息
		/// </summary>
		/// <param name="SCode"></param>
		/// <param name="SDictName"></param>
		/// <returns></returns>
		public int DelDictInf(string SCode,string SDictName)
		{			
			//0 失败,1 成功,2 有标记不能删除
			int FormLoadState;
			// Reads the row's Flag under the alias countnum so that the shared IfExistCode can
			// return it, and isnull turns a NULL flag into 0. A flag of 1 or more blocks deletion
			// with 2. A missing row reads as "0", so the delete runs and matches nothing. A
			// non-numeric flag makes Convert.ToInt16 throw.
			int wFlag = Convert.ToInt16(IfExistCode("select isnull(Flag,0) as countnum from Base_Dictionary where DictName=@DictName and Code=@Code",NewPara("@DictName",SDictName),NewPara("@Code",SCode)));
			//如果该代码有标记则返回信息
			if(wFlag >= 1)
			{
				FormLoadState = 2;
			}
			else
			{	
				string sqlDel = "delete Base_Dictionary where Code=@Code and DictName=@DictName";		
				SqlCon.Open();
				SqlCommand dCmd = new SqlCommand(sqlDel,SqlCon);
				dCmd.Parameters.Add(NewPara("@Code",SCode));
				dCmd.Parameters.Add(NewPara("@DictName",SDictName));
				try
				{
					dCmd.ExecuteNonQuery();
					FormLoadState = 1;
				}
				catch
				{
					FormLoadState = 0;
				}
				finally
				{
					dCmd.Dispose();
					SqlCon.Close();
				}
			}	
			return FormLoadState;
		}
		#endregion

		#region 取部门树
		/// <summary>
		/// 取部门树
		/// </summary>
		/// <returns></returns>
		public string GetDeptListTree()
		{
			string wTreeDataInfo = "";
			string wQueryDataInfo = "select * from vPdm_DeptTree";
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(wQueryDataInfo,SqlCon);
			try
			{
				SqlDataReader dReader = dCmd.ExecuteReader();
				while(dReader.Read())
				{	
					// Builds one line per department from TreeView, each followed by "\r ".
					wTreeDataInfo = wTreeDataInfo + dReader["TreeView"].ToString() + "\r ";
				}		
				dReader.Close();
			}
			finally
			{  
				dCmd.Dispose();
				SqlCon.Close();
			}
			return wTreeDataInfo;
		}
		#endregion
		
		#region 取部门信息
		/// <summary>
		/// 取部门详细信息
		/// </summary>
		/// <param name="SDeptID"></param>
		/// <returns></returns>
		public GcPopedom.PdmClassStructuralClass.DeptInf GetDeptInf(string SDeptID)
		{
			GcPopedom.PdmClassStructuralClass.DeptInf wDeptInf = new DeptInf();
			// The self-join fetches the parent's DeptName as ParentName, with a fixed fallback
			// text when there is no parent row.
			string wQueryInf = "select dt.*,isnull(pdt.DeptName,'无上级部门') as ParentName from Base_Department dt left join Base_Department pdt on dt.ParentID=pdt.DeptID  where dt.DeptID=@DeptID";
			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(wQueryInf,SqlCon);
			dCmd.Parameters.Add(NewPara("@DeptID",SDeptID));
			try
			{
				SqlDataReader dReader = dCmd.ExecuteReader();
				while(dReader.Read())
				{
					wDeptInf.pDeptID = dReader["DeptID"].ToString();
					wDeptInf.pDeptName = dReader["DeptName"].ToString();
					wDeptInf.pParentID = dReader["ParentID"].ToString();
					wDeptInf.pRemarks = dReader["Remarks"].ToString();	
					wDeptInf.pParentName = dReader["ParentName"].ToString();
					dReader.Close();
					break;
				}
			}
			catch
			{
				// On error pDeptID becomes "0" as the failure signal.
				wDeptInf.pDeptID = "0";
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return wDeptInf;
		}
		#endregion
			
		#region 增加部门信息
		/// <summary>
		/// 增加部门信息
		/// </summary>
		/// <param name="SDeptInf"></param>
		/// <returns></returns>
		public int AddDeptInf(GcPopedom.PdmClassStructuralClass.DeptInf SDeptInf)
		{
			//0 失败,1 成功,2 重复
			int FormLoadState;

			string sqlcountnum = "select isnull(count(*),0) as countnum from Base_Department where DeptID=@DeptID";
			//得到查询结果集
			int qqi = Convert.ToInt16(IfExistCode(sqlcountnum,NewPara("@DeptID",SDeptInf.pDeptID)));
			if(qqi >= 1)
			{
				//重复
				FormLoadState = 2;
			}
			else
			{
				string sqlAdd = "insert into Base_Department(DeptID,DeptName,ParentID,Remarks) values(@DeptID,@DeptName,@ParentID,@Remarks)";
				
				SqlCon.Open();
				SqlCommand dCmd = new SqlCommand(sqlAdd,SqlCon);
				dCmd.Parameters.Add(NewPara("@DeptID",SDeptInf.pDeptID));
				dCmd.Parameters.Add(NewPara("@DeptName",SDeptInf.pDeptName));
				dCmd.Parameters.Add(NewPara("@ParentID",SDeptInf.pParentID));
				dCmd.Parameters.Add(NewPara("@Remarks",SDeptInf.pRemarks));
				try
				{
					//得到成功失败的反馈信息
					dCmd.ExecuteNonQuery();
					FormLoadState = 1;
				}
				catch
				{
					FormLoadState = 0;
				}
				finally
				{
					dCmd.Dispose();
					SqlCon.Close();
				}
			}	
			return FormLoadState;
		}
		#endregion

		#region 修改部门信息
		/// <summary>
		/// 修改部门信修改部门信息
		/// </summary>
		/// <param name="SDeptInf"></param>
		/// <param name="SDeptID"></param>
		/// <returns></returns>
		public int ModDeptInf(GcPopedom.PdmClassStructuralClass.DeptInf SDeptInf,string SDeptID)
		{
			//0 失败,1 成功
			int FormLoadState;

			// ParentID is not in the set list, so this method cannot move a department to another
			// parent.
			string sqlMod = "update Base_Department " 
				+ " set DeptName = @DeptName" 
				+ ", Remarks = @Remarks" 
				+ "  where DeptID=@DeptID";

			SqlCon.Open();
			SqlCommand dCmd = new SqlCommand(sqlMod,SqlCon);
			dCmd.Parameters.Add(NewPara("@DeptName",SDeptInf.pDeptName));
			dCmd.Parameters.Add(NewPara("@Remarks",SDeptInf.pRemarks));
			dCmd.Parameters.Add(NewPara("@DeptID",SDeptID));
			try
			{
				dCmd.ExecuteNonQuery();
				FormLoadState = 1;
			}
			catch
			{
				FormLoadState = 0;
			}
			finally
			{
				dCmd.Dispose();
				SqlCon.Close();
			}
			return FormLoadState;
		}
		#endregion

		#region 删除部门信息
		/// <summary>
		/// 删除部门信息
		/// </summary>
		/// <param name="SDeptID"></param>
		/// <returns></returns>
		public int DelDeptInf(string SDeptID)
		{						
			string wqueryQueryInf = "select isnull(count(*),0) as countnum from Pdm_UserID where DepartNo=@DeptID";
			// Counts the users assigned to the department.
			int w1 = Convert.ToInt16(IfExistCode(wqueryQueryInf,NewPara("@DeptID",SDeptID)));
			
			wqueryQueryInf = "select isnull(count(*),0) as countnum from Base_Department where ParentID=@DeptID";
			// Counts the sub-departments whose parent is this department.
			int w2 = Convert.ToInt16(IfExistCode(wqueryQueryInf,NewPara("@DeptID",SDeptID)));
			
			int w3 = w1 + w2;
			//0 失败,1 成功,2 存在该部门的子部门或人员信息
			int FormLoadState;
			// Either kind of dependant blocks the delete. Example: 0 users and 2 sub-departments
			// give w3 = 2 and the result 2. Errors in either check throw out of the method.
			if(w3 >= 1)
			{
				FormLoadState = 2;
			}
			else
			{
				string sqlDel = "delete Base_Department where DeptID=@DeptID";		
				SqlCon.Open();
				SqlCommand dCmd = new SqlCommand(sqlDel,SqlCon);
				dCmd.Parameters.Add(NewPara("@DeptID",SDeptID));
				try
				{
					dCmd.ExecuteNonQuery();
					FormLoadState = 1;
				}
				catch
				{
					FormLoadState = 0;
				}
				finally
				{
					dCmd.Dispose();
					SqlCon.Close();
				}
			}	
			return FormLoadState;
		}
		#endregion

		#region 根据父部门取最大的部门编号
		/// <summary>
		/// 根据父部门取最大的部门编号
		/// </summary>
		/// <param name="SParentID"></param>
		/// <returns></returns>
		public string GetDeptID(string SParentID)
		{
			int pqqCode;
			string qqCode;
			// Takes the highest existing DeptID among the siblings under SParentID; the text
			// result is then parsed as an integer.
			string sString = GetQueryValue("select Max(DeptID) as Code From Base_Department Where ParentID=@ParentID",NewPara("@ParentID",SParentID));
			if((sString!=null) && (sString!=""))
			{
				// With siblings present, the next ID is that maximum plus one. Example: "1203"
				// becomes 1204 and is returned as "1204". PadRight(2,'0') only changes one-digit
				// results, so 5 becomes "50". The maximum must parse as an Int32.
				pqqCode = Convert.ToInt32(sString);
				pqqCode = pqqCode+1;
				qqCode = pqqCode.ToString();
				return qqCode.PadRight(2,'0');
			}
			// With no siblings, children of "01" start from "10" plus one, giving "11". Any other
			// parent gets its own ID followed by "00", plus one; for example "12" gives "1201".
			if(SParentID == "01" )
			{
				sString = "10";
			}
			else
			{
				sString = SParentID + "00";
			}
			pqqCode = Convert.ToInt32(sString);
			pqqCode = pqqCode+1;
			qqCode = pqqCode.ToString();
			return qqCode.PadRight(2,'0');
		}
		#endregion

		#region 部门递归列表
		/// <summary>
		/// 部门递归列表
		/// </summary>
		/// <param name="sParentID"></param>
		/// <returns></returns>
		public   string  GetDeptLists(string sParentID)
		{
			// Walks departments the same way as GetUserLists but emits no user items. Each
			// department with children contains its sub-departments, at a cost of one list query
			// and one count query per department.
			DataTable dListTable=SelectToDataSet("select * from Base_Department where ParentID=@ParentID",NewPara("@ParentID",sParentID)).Tables[0];
			int i=0;
			DataRow dListRow; 
			string returnStr="";
			if(dListTable.Rows.Count>0)
			{
				for(i=0;i<dListTable.Rows.Count;i++)
				{
					dListRow=dListTable.Rows[i];
					returnStr+="<item id=\"" +System.Security.SecurityElement.Escape(dListRow["DeptID"].ToString()) +"\""+" text=\"" + System.Security.SecurityElement.Escape(dListRow["DeptName"].ToString()) +"\"  im0=\"book_titel.gif\"  im1=\"book_titel.gif\" im2=\"book_titel.gif\" >\n";
					string sChildNum=GetQueryValue("select isnull(count(1),0) as CountNum from Base_Department where ParentID=@ParentID",NewPara("@ParentID",dListRow["DeptID"].ToString()));
					// Recurses only when the count is positive; otherwise the department is an
					// empty item.
					if(Convert.ToInt32(sChildNum)>0)
					{
						returnStr+=GetDeptLists(dListRow["DeptID"].ToString());
					}
					returnStr+="</item>\n"; 				
				}
			}
			return  returnStr;
		}
		#endregion

		#region 生成部门树
		/// <summary>
		/// 生成部门树
		/// </summary> 
		/// <returns></returns>
		public string    BuildDeptListTree()
		{ 
			// Builds the same root lookup and XML frame as BuildUserListTree, with children from
			// GetDeptLists. No root gives an empty tree element.
			string ROOTTree=GetQueryValue("select DeptName from Base_Department where ParentID='0'");
			string   sRootID = GetQueryValue("select DeptID from Base_Department where ParentID='0'");
			string   sTreeXml="<?xml version='1.0' encoding='utf-8' ?>\n";  
			string   childTree="";		
			
			sTreeXml+="<tree id=\"0\">\n"; 
			if(sRootID.Trim()!="")
			{
				sTreeXml+="<item text='";
				sTreeXml+=ROOTTree;//增加根节点 
				sTreeXml+="' id='";
				sTreeXml+=sRootID;

				sTreeXml+="' im0=\"book.gif\" im1=\"books_open.gif\" im2=\"book.gif\">\n";
				childTree=GetDeptLists(sRootID);
				sTreeXml+=childTree;
				sTreeXml+="</item>"; 
			}

			sTreeXml+="</tree>";
			return   sTreeXml;
		}
		#endregion
	}
}
