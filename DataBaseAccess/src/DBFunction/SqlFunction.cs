/*
 * Runs SQL text and stored procedures against SQL Server and hands the results back as strings,
 * status codes, DataSets or data-bound web controls. Each method opens the connection held by the
 * shared SqlConnectClass field, runs one command and closes the connection again, mostly in a
 * finally block. Calls must therefore come one at a time, because SqlConnection.Open throws on a
 * connection that is already open. The drop-down binders reach the database only through
 * SelectToDataSet, so they never open the connection themselves. On failure, some methods return a
 * marker value ("ErrorInf", "0", 0 or null) and others let the exception propagate after closing.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using System.Web.UI.WebControls;
using DataBaseAccess.SqlConnect;
using InterfaceClass.DBFunction;
using NormeZa.Web.ChooseDbGrid;
namespace DataBaseAccess.DBFunction
{
	public class SqlFunction:DBFunctionInterface
	{
		/// <summary>
		/// One connection wrapper per instance, shared by every method; it stays closed between
		/// calls.
		/// </summary>
		private SqlConnectClass oleSqlConnectClass=new SqlConnectClass();
		public SqlFunction()
		{
		}
		public void BindDropDownList (DropDownList Dd_List,string sTextField,string sValueField,string sSQLText)
		{
			/*
			 绑定下拉列表
			*/
			Dd_List.Items.Clear(); 
            // Text and value columns must be set before DataBind, which reads them from each
            // DataSet row.
            Dd_List.DataTextField=sTextField;
            Dd_List.DataValueField=sValueField; 
            Dd_List.DataSource =SelectToDataSet (sSQLText);
            Dd_List.DataBind();
			// Appends a blank entry after the bound rows and selects it, so nothing is chosen by
			// default; with 3 rows the blank is item 3 and SelectedIndex becomes 3.
			Dd_List.Items.Add("");
			Dd_List.SelectedIndex=Dd_List.Items.Count-1;
		}
		public void AddBindDropDownList (DropDownList Dd_List,string sTextField,string sValueField,string sAddText,string sAddValue,string sSQLText)
		{
			/*
			  绑定下拉列表(带加添加某行)
			*/
			ListItem item=new ListItem (sAddText,sAddValue);
            
            // Unlike BindDropDownList, Items is not cleared here first.
            Dd_List.DataTextField=sTextField;
            Dd_List.DataValueField=sValueField; 
            Dd_List.DataSource =SelectToDataSet (sSQLText);
            Dd_List.DataBind();
			Dd_List.Items.Add("");
			// The extra item goes to the top after the blank has been appended, so the blank is
			// still last; with 3 rows: item 0 is the extra, 1 to 3 are data, 4 is blank and
			// SelectedIndex is 4.
			Dd_List.Items.Insert (0,item);
			Dd_List.SelectedIndex=Dd_List.Items.Count-1;
            
		}
	
		/// <summary>
		/// Returns the pFieldName column of the first row as a string, "" when the query returns no
		/// rows, and "ErrorInf" when any exception occurs, including a column name that is not in
		/// the result.
		/// </summary>
		public string  GetCodeToName(string pFieldName,string SQLText) 
		{
			/*
			  根据代码得到名称
			*/
			bool m_Flag;
			string sReturnValue="";
			// Opened outside the try, so a failed Open escapes as an exception rather than
			// "ErrorInf".
			oleSqlConnectClass.SqlCon.Open();
			SqlCommand oleSqlAccesser=new SqlCommand (SQLText, oleSqlConnectClass.SqlCon);
			try
			{
			  SqlDataReader reader =oleSqlAccesser.ExecuteReader();
			  while(true)
			  {
				  if(!(m_Flag=reader.Read()))
				  {
					  break;
				  }
				  else
				  {
					  // Only the first row is read; a DBNull value gives "".
					  sReturnValue=reader[pFieldName].ToString();
					  reader.Close( );
					  break;
				  }	
			  }
			}
			catch(Exception err)
			{
				sReturnValue="ErrorInf";
			}
			finally
			{
				oleSqlAccesser.Dispose();
				oleSqlConnectClass.SqlCon.Close();
			}
			return sReturnValue;
		
		}

		/// <summary>
		/// Returns 1 whenever the statement runs without an exception, even if it affects no rows,
		/// and 0 on any exception, which is swallowed.
		/// </summary>
		public int ExecuteDBOper (string SQLText)
		{
			/*
			  更新,删除,插入
			*/
			int ReturnValue=0;
			oleSqlConnectClass.SqlCon.Open();
			SqlCommand oleSqlAccesser=new SqlCommand (SQLText, oleSqlConnectClass.SqlCon);
			try
			{
				oleSqlAccesser.ExecuteNonQuery();
				ReturnValue=1;
			}
			catch  
			{
				ReturnValue=0;
			}
			finally
			{
				oleSqlAccesser.Dispose();
				oleSqlConnectClass.SqlCon.Close();
			}
			return ReturnValue;
		}
		/// <summary>
		/// Fills one DataSet with every result set of the query; returns null on any error, so
		/// callers must check for null before use.
		/// </summary>
		public DataSet SelectToDataSet(string SQLText)
		{
			/*
			 根据SQL得到DataSet
			*/
			oleSqlConnectClass.SqlCon.Open();
			SqlCommand oleSqlAccesser=new SqlCommand (SQLText,oleSqlConnectClass.SqlCon);
            SqlDataAdapter oleSqlAdapter= new SqlDataAdapter();
			oleSqlAdapter.SelectCommand =oleSqlAccesser;
            DataSet ds =new DataSet();
			try
			{
			   // Fill runs on the connection that is already open and leaves it open, so the
			   // finally block must close it.
			   oleSqlAdapter.Fill(ds);
			}
			catch
			{
				// The finally block still runs before this null is returned.
				return null;
			}
			finally
			{
				oleSqlConnectClass.SqlCon.Close();
			}
			return ds ;
		}
		/// <summary>
		/// Expects the query to yield a column named "countnum" and returns its first-row value as
		/// text, for example "3", or "0" when there are no rows; errors are rethrown after cleanup.
		/// </summary>
		public string IfExistCode(string SQLText) 
		{
			/*
			  检查是否存在满足条件的代码
			*/
			bool m_Flag;
			string sReturnValue="0";
			oleSqlConnectClass.SqlCon.Open();
			SqlCommand oleSqlAccesser=new SqlCommand (SQLText, oleSqlConnectClass.SqlCon);
			try
			{
			  SqlDataReader reader =oleSqlAccesser.ExecuteReader();
			  while(true)
			  {
				  if(!(m_Flag=reader.Read()))
				  {
					  break;
				  }
				  else
				  {
					  // A query whose result has no "countnum" column throws here.
					  sReturnValue=reader["countnum"].ToString ();
					  reader.Close( );
					  break;
				  }	  
			  }
			}
			catch(Exception)
			{
				throw;
			}
			finally
			{
				oleSqlAccesser.Dispose();
				oleSqlConnectClass.SqlCon.Close();
			}
			return sReturnValue;
		}
		
		/// <summary>
		/// Pages a table through the Page_Pagination stored procedure and binds the resulting rows
		/// straight to a DataList; exceptions propagate after the connection is closed.
		/// </summary>
		public void GetDataListPagination(DataList dBindDL,string sTableName,int iPageSize,int iCurPage,string sKeyField, string sKeyAscDesc,string sFields,string sCondition,string sOrder)
		{		  
			oleSqlConnectClass.SqlCon.Open();
			SqlCommand myCommand = new SqlCommand("Page_Pagination", oleSqlConnectClass.SqlCon);
				    myCommand.CommandType = CommandType.StoredProcedure;
				    // String parameters carry declared sizes (30, 4, 500, 500, 50) that bound what
				    // is sent to the procedure.
				    SqlParameter parameterTableName = new SqlParameter("@TableName", SqlDbType.NVarChar, 30);
				    parameterTableName.Value = sTableName;
				    myCommand.Parameters.Add(parameterTableName);
				    SqlParameter parameterPageSize = new SqlParameter("@PageSize", SqlDbType.Int);
				    parameterPageSize.Value = iPageSize;
				    myCommand.Parameters.Add(parameterPageSize);
				    SqlParameter parameterCurPage = new SqlParameter("@CurPage", SqlDbType.Int);
				    parameterCurPage.Value = iCurPage;
				    myCommand.Parameters.Add(parameterCurPage);

				    SqlParameter parameterKeyField = new SqlParameter("@KeyField", SqlDbType.NVarChar, 30);
				    parameterKeyField.Value = sKeyField;
				    myCommand.Parameters.Add(parameterKeyField);

			    SqlParameter parameterKeyAscDesc = new SqlParameter("@KeyAscDesc", SqlDbType.NVarChar, 4);
				    parameterKeyAscDesc.Value = sKeyAscDesc;
				    myCommand.Parameters.Add(parameterKeyAscDesc);
				    SqlParameter parameterFields = new SqlParameter("@Fields", SqlDbType.NVarChar, 500);
				    parameterFields.Value = sFields;
				    myCommand.Parameters.Add(parameterFields);
				    SqlParameter parameterCondition = new SqlParameter("@Condition", SqlDbType.NVarChar, 500);
				    parameterCondition.Value = sCondition;
				    myCommand.Parameters.Add(parameterCondition);
				    SqlParameter parameterOrder = new SqlParameter("@Order", SqlDbType.NVarChar, 50);
				    parameterOrder.Value = sOrder;
				    myCommand.Parameters.Add(parameterOrder);
			try
			{
				// The reader is consumed during DataBind, so binding must finish before the
				// connection is closed in finally.
				dBindDL.DataSource = myCommand.ExecuteReader();
				dBindDL.DataBind();
			}
			finally
			{
				myCommand.Dispose();
				oleSqlConnectClass.SqlCon.Close();
			}
		}
		/// <summary>
		/// Same paging call as GetDataListPagination, but binds to a GcChooseDbGrid.
		/// </summary>
		public void GetDbGridPagination(GcChooseDbGrid dDbGrid,string sTableName,int iPageSize,int iCurPage,string sKeyField, string sKeyAscDesc,string sFields,string sCondition,string sOrder)
		{		  
			oleSqlConnectClass.SqlCon.Open();
			SqlCommand myCommand = new SqlCommand("Page_Pagination", oleSqlConnectClass.SqlCon);
				    myCommand.CommandType = CommandType.StoredProcedure;

				    SqlParameter parameterTableName = new SqlParameter("@TableName", SqlDbType.NVarChar, 30);
				    parameterTableName.Value = sTableName;
				    myCommand.Parameters.Add(parameterTableName);
				    SqlParameter parameterPageSize = new SqlParameter("@PageSize", SqlDbType.Int);
				    parameterPageSize.Value = iPageSize;
				    myCommand.Parameters.Add(parameterPageSize);
				    SqlParameter parameterCurPage = new SqlParameter("@CurPage", SqlDbType.Int);
				    parameterCurPage.Value = iCurPage;
				    myCommand.Parameters.Add(parameterCurPage);
				    SqlParameter parameterKeyField = new SqlParameter("@KeyField", SqlDbType.NVarChar, 30);
				    parameterKeyField.Value = sKeyField;
				    myCommand.Parameters.Add(parameterKeyField);
                SqlParameter parameterKeyAscDesc = new SqlParameter("@KeyAscDesc", SqlDbType.NVarChar, 4);
				    parameterKeyAscDesc.Value = sKeyAscDesc;
				    myCommand.Parameters.Add(parameterKeyAscDesc);
					SqlParameter parameterFields = new SqlParameter("@Fields", SqlDbType.NVarChar, 500);
					parameterFields.Value = sFields;
					myCommand.Parameters.Add(parameterFields);
					SqlParameter parameterCondition = new SqlParameter("@Condition", SqlDbType.NVarChar, 500);
					parameterCondition.Value = sCondition;
					myCommand.Parameters.Add(parameterCondition);
					SqlParameter parameterOrder = new SqlParameter("@Order", SqlDbType.NVarChar, 50);
					parameterOrder.Value = sOrder;
					myCommand.Parameters.Add(parameterOrder);
			try
			{
				// The grid reads the live reader inside DataBind, while the connection is still
				// open.
				dDbGrid.DataSource = myCommand.ExecuteReader();
				dDbGrid.DataBind();
			}
			finally
			{
				myCommand.Dispose();
				oleSqlConnectClass.SqlCon.Close();
			}
		}
		public void GetDataListViewPagination(DataList dBindDL,string sViewName,int iPageSize,int iCurPage,string sKeyField, string sKeyAscDesc,string sFields,string sCondition,string sOrder)
		{		  
			oleSqlConnectClass.SqlCon.Open();
			SqlCommand myCommand = new SqlCommand("Page_ViewPagination", oleSqlConnectClass.SqlCon);
				    myCommand.CommandType = CommandType.StoredProcedure;
				    SqlParameter parameterViewName = new SqlParameter("@ViewName", SqlDbType.NVarChar, 500);
				    parameterViewName.Value = sViewName;
				    myCommand.Parameters.Add(parameterViewName);
				    SqlParameter parameterPageSize = new SqlParameter("@PageSize", SqlDbType.Int);
				    parameterPageSize.Value = iPageSize;
				    myCommand.Parameters.Add(parameterPageSize);
				    SqlParameter parameterCurPage = new SqlParameter("@CurPage", SqlDbType.Int);
				    parameterCurPage.Value = iCurPage;
				    myCommand.Parameters.Add(parameterCurPage);
				    SqlParameter parameterKeyField = new SqlParameter("@KeyField", SqlDbType.NVarChar, 30);
				    parameterKeyField.Value = sKeyField;
				    myCommand.Parameters.Add(parameterKeyField);
				    SqlParameter parameterKeyAscDesc = new SqlParameter("@KeyAscDesc", SqlDbType.NVarChar, 4);
				    parameterKeyAscDesc.Value = sKeyAscDesc;
				    myCommand.Parameters.Add(parameterKeyAscDesc);
				    SqlParameter parameterFields = new SqlParameter("@Fields", SqlDbType.NVarChar, 500);
				    parameterFields.Value = sFields;
				    myCommand.Parameters.Add(parameterFields);
				    SqlParameter parameterCondition = new SqlParameter("@Condition", SqlDbType.NVarChar, 500);
				    parameterCondition.Value = sCondition;
				    myCommand.Parameters.Add(parameterCondition);
				    SqlParameter parameterOrder = new SqlParameter("@Order", SqlDbType.NVarChar, 50);
				    parameterOrder.Value = sOrder;
				    myCommand.Parameters.Add(parameterOrder);
				try
				{
					dBindDL.DataSource = myCommand.ExecuteReader();
					dBindDL.DataBind();
				}
				finally
				{
					myCommand.Dispose();
					oleSqlConnectClass.SqlCon.Close();
				}
		}
		/// <summary>
		/// View paging as in GetDataListViewPagination, bound to a GcChooseDbGrid.
		/// </summary>
		public void GetDbGridViewPagination(GcChooseDbGrid dDbGrid,string sViewName,int iPageSize,int iCurPage,string sKeyField, string sKeyAscDesc,string sFields,string sCondition,string sOrder)
		{		  
			oleSqlConnectClass.SqlCon.Open();
			SqlCommand myCommand = new SqlCommand("Page_ViewPagination", oleSqlConnectClass.SqlCon);
				myCommand.CommandType = CommandType.StoredProcedure;
				SqlParameter parameterViewName = new SqlParameter("@ViewName", SqlDbType.NVarChar, 500);
				parameterViewName.Value = sViewName;
				myCommand.Parameters.Add(parameterViewName);
				SqlParameter parameterPageSize = new SqlParameter("@PageSize", SqlDbType.Int);
				parameterPageSize.Value = iPageSize;
				myCommand.Parameters.Add(parameterPageSize);
				SqlParameter parameterCurPage = new SqlParameter("@CurPage", SqlDbType.Int);
				parameterCurPage.Value = iCurPage;
				myCommand.Parameters.Add(parameterCurPage);
				SqlParameter parameterKeyField = new SqlParameter("@KeyField", SqlDbType.NVarChar, 30);
				parameterKeyField.Value = sKeyField;
				myCommand.Parameters.Add(parameterKeyField);
				SqlParameter parameterKeyAscDesc = new SqlParameter("@KeyAscDesc", SqlDbType.NVarChar, 4);
				parameterKeyAscDesc.Value = sKeyAscDesc;
				myCommand.Parameters.Add(parameterKeyAscDesc);
				SqlParameter parameterFields = new SqlParameter("@Fields", SqlDbType.NVarChar, 500);
				parameterFields.Value = sFields;
				myCommand.Parameters.Add(parameterFields);
				SqlParameter parameterCondition = new SqlParameter("@Condition", SqlDbType.NVarChar, 500);
				parameterCondition.Value = sCondition;
				myCommand.Parameters.Add(parameterCondition);
				SqlParameter parameterOrder = new SqlParameter("@Order", SqlDbType.NVarChar, 50);
				parameterOrder.Value = sOrder;
				myCommand.Parameters.Add(parameterOrder);
			try
			{
				dDbGrid.DataSource = myCommand.ExecuteReader();
				dDbGrid.DataBind();
			}
			finally
			{
				myCommand.Dispose();
				oleSqlConnectClass.SqlCon.Close();
			}
		}
		/// <summary>
		/// Returns the first column of the first row as text; Convert.ToString turns both a null
		/// result and DBNull into "". Exceptions propagate after the connection is closed.
		/// </summary>
		public string GetQueryValue(string pSQLText)
		{
			string iQueryValue="";
			oleSqlConnectClass.SqlCon.Open();
			SqlCommand oleSqlAccesser=new SqlCommand (pSQLText, oleSqlConnectClass.SqlCon);
			try
			{
				iQueryValue=Convert.ToString(oleSqlAccesser.ExecuteScalar());
			}
			finally
			{
				oleSqlAccesser.Dispose();
				oleSqlConnectClass.SqlCon.Close();
			}
			return iQueryValue;;
		}
		/// <summary>
		/// Takes the current date and time from the database server's clock, not from the web
		/// server.
		/// </summary>
		public DateTime GetSysDate()
		{
			oleSqlConnectClass.SqlCon.Open();
			DateTime iSysDate;
			SqlCommand oleSqlAccesser=new SqlCommand ("select getdate() as SysDate", oleSqlConnectClass.SqlCon);
			iSysDate=Convert.ToDateTime(oleSqlAccesser.ExecuteScalar());
			oleSqlAccesser.Dispose();
			oleSqlConnectClass.SqlCon.Close();
			return iSysDate;;
		}
		
		public string GetDeptName(string sDeptID)
		{
			//根据部门ID得到部名称
			oleSqlConnectClass.SqlCon.Open();
			
			SqlCommand oleSqlCommand=new SqlCommand ("Sys_GetDeptName", oleSqlConnectClass.SqlCon);
			oleSqlCommand.CommandType=CommandType.StoredProcedure;
			
			SqlParameter parameterCode =new SqlParameter("@sCode",SqlDbType.VarChar,90);
			parameterCode.Value=sDeptID;
			oleSqlCommand.Parameters.Add (parameterCode);
			
			// A variable-length output parameter needs an explicit size, here 400, for SqlClient
			// to accept it. The direction only has to be set before execution, not before Add.
			SqlParameter parameterReturns=new SqlParameter("@Returns",SqlDbType.VarChar,400);
			oleSqlCommand.Parameters.Add (parameterReturns);
			parameterReturns.Direction=ParameterDirection.Output;
			
			try
			{
				oleSqlCommand.ExecuteNonQuery() ;
				// If the procedure leaves @Returns null, its DBNull value converts to "" rather
				// than "0".
				return oleSqlCommand.Parameters["@Returns"].Value.ToString();
			}
			catch
			{
				return "0";
			}
			finally
			{
				oleSqlCommand.Dispose();
				oleSqlConnectClass.SqlCon.Close();
			}
		}
		
		/// <summary>
		/// Same pattern as GetDeptName, using Sys_GetRoleName with input up to 60 and output up to
		/// 250 characters.
		/// </summary>
		public string GetRoleName(string sRoleCode)
		{
			//根据角色代码得到角色名称
			oleSqlConnectClass.SqlCon.Open();
			
			SqlCommand oleSqlCommand=new SqlCommand ("Sys_GetRoleName",oleSqlConnectClass.SqlCon) ;
			oleSqlCommand.CommandType=CommandType.StoredProcedure;
			
			SqlParameter parameterCode =new SqlParameter("@sCode",SqlDbType.VarChar,60);
			parameterCode.Value=sRoleCode;
			oleSqlCommand.Parameters.Add (parameterCode);
			
			SqlParameter parameterReturns=new SqlParameter("@Returns",SqlDbType.VarChar,250);
			oleSqlCommand.Parameters.Add (parameterReturns);
			parameterReturns.Direction=ParameterDirection.Output;
			
			try
			{
				oleSqlCommand.ExecuteNonQuery() ;
				return oleSqlCommand.Parameters["@Returns"].Value.ToString();
			}
			catch
			{
				return "0";
			}
			finally
			{
				oleSqlCommand.Dispose();
				oleSqlConnectClass.SqlCon.Close();
			}
		}

		/// <summary>
		/// Same pattern using Sys_GetUserName, with input up to 400 and output up to 2000
		/// characters; "0" on any exception.
		/// </summary>
		public string GetUserName(string sSysID)
		{
			//根据用户ID得到用户名称
			oleSqlConnectClass.SqlCon.Open();
			
			SqlCommand oleSqlCommand=new SqlCommand ("Sys_GetUserName",oleSqlConnectClass.SqlCon) ;
			oleSqlCommand.CommandType=CommandType.StoredProcedure;
			
			SqlParameter parameterCode =new SqlParameter("@sCode",SqlDbType.VarChar,400);
			parameterCode.Value=sSysID;
			oleSqlCommand.Parameters.Add (parameterCode);
			
			SqlParameter parameterReturns=new SqlParameter("@Returns",SqlDbType.VarChar,2000);
			oleSqlCommand.Parameters.Add (parameterReturns);
			parameterReturns.Direction=ParameterDirection.Output;
			
			try
			{
				oleSqlCommand.ExecuteNonQuery() ;
				return oleSqlCommand.Parameters["@Returns"].Value.ToString();
			}
			catch
			{
				return "0";
			}
			finally
			{
				oleSqlCommand.Dispose();
				oleSqlConnectClass.SqlCon.Close();
			}
		}
	}
}
