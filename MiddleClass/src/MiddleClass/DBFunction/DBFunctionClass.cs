using System;
using System.Data;
using System.Web.UI.WebControls;
using NormeZa.Web.ChooseDbGrid;
using TaskDriverClass.DBFunction;


namespace MiddleClass.DBFunction
{
	/// <summary>
	/// 数据库公共操作函数中间类(DBFunctionClass)。
	/// </summary>
	public class DBFunctionClass
	{
		//新建所有DBFunctiong中间层需要使用到的驱动器对象
		private DBFunctionDriver clsDriver = new DBFunctionDriver();

		/// <summary>
		///  公共数据库操作类
		/// </summary>
		public DBFunctionClass()
		{}


		#region 绑定下拉框通用方法

		/// <summary>
		/// 绑定下拉框通用方法
		/// </summary>
		/// <param name="pDd_List">下拉框控件ID</param>
		/// <param name="pTextField">下拉框显示字段</param>
		/// <param name="pValueField">下拉框数据绑定字段</param>
		/// <param name="pSQLText">绑定下拉框查询语句</param>
		public void BindDropDownList(DropDownList pDd_List,string pTextField,string pValueField,string pSQLText)
		{
			// Every call fetches the driver through DriveFunClass(). This class caches nothing and
			// holds no state beyond clsDriver, so each method here only passes its arguments
			// through.
			clsDriver.DriveFunClass().BindDropDownList(pDd_List,pTextField,pValueField,pSQLText);
		}

		/// <summary>
		/// 绑定下拉框(提供默认项目)通用方法
		/// </summary>
		/// <param name="pDd_List">下拉框控件ID</param>
		/// <param name="pTextField">下拉框显示字段</param>
		/// <param name="pValueField">下拉框数据绑定字段</param>
		/// <param name="pAddText">增加的下拉文本显示项</param>
		/// <param name="pAddValue">增加的下拉文本绑定项</param>
		/// <param name="pSQLText">绑定下拉框查询语句</param>
		public void BindDropDownList(DropDownList pDd_List,string pTextField,string pValueField,string pAddText,string pAddValue,string pSQLText)
		{
			// This overload is chosen over the four-argument one only by argument count. pAddText
			// and pAddValue come before pSQLText, and all six are strings, so a swapped order
			// still compiles. The default item is added by the driver's AddBindDropDownList.
			clsDriver.DriveFunClass().AddBindDropDownList(pDd_List,pTextField,pValueField,pAddText,pAddValue,pSQLText);
		}

		#endregion


		#region 数据分页处理

		/// <summary>
		/// 数据集数据分页处理
		/// </summary>
		/// <param name="pBindDataList">数据分页所绑定的DataList控件</param>
		/// <param name="pTableName">数据分页所绑定的表名</param>
		/// <param name="pPageSize">每页的记录数</param>
		/// <param name="pCurrentPage">当前页码</param>
		/// <param name="pKeyField">用于排序的关键字</param>
		/// <param name="pKeyAscDesc">用于排序关键字的排序方式(ASC 正序，DESC 倒序)</param>
		/// <param name="pShowFields">表中要显示的字段代码串</param>
		/// <param name="pWhere">附加的Where条件</param>
		/// <param name="pOrder">附加的Order by条件</param>
		public void GetPagination(DataList pBindDataList,string pTableName,int pPageSize,int pCurrentPage,string pKeyField,string pKeyAscDesc,string pShowFields,string pWhere,string pOrder)
		{
			// The control type alone picks the driver routine: a DataList goes to
			// GetDataListPagination and a GcChooseDbGrid goes to GetDbGridPagination. Most
			// arguments are strings, so keep the order: table, size, page, key, ASC or DESC,
			// fields, where, order.
			clsDriver.DriveFunClass().GetDataListPagination(pBindDataList,pTableName,pPageSize,pCurrentPage,pKeyField,pKeyAscDesc,pShowFields,pWhere,pOrder);
		}

		/// <summary>
		/// 数据集数据分页处理
		/// </summary>
		/// <param name="pBindDbGrid">数据分页所绑定的DataGrid控件</param>
		/// <param name="pTableName">数据分页所绑定的表名</param>
		/// <param name="pPageSize">每页的记录数</param>
		/// <param name="pCurrentPage">当前页码</param>
		/// <param name="pKeyField">用于排序的关键字</param>
		/// <param name="pKeyAscDesc">用于排序关键字的排序方式(ASC 正序，DESC 倒序)</param>
		/// <param name="pShowFields">表中要显示的字段代码串</param>
		/// <param name="pWhere">附加的Where条件</param>
		/// <param name="pOrder">附加的Order by条件</param>
		public void GetPagination(GcChooseDbGrid pBindDbGrid,string pTableName,int pPageSize,int pCurrentPage,string pKeyField,string pKeyAscDesc,string pShowFields,string pWhere,string pOrder)
		{
			clsDriver.DriveFunClass().GetDbGridPagination(pBindDbGrid,pTableName,pPageSize,pCurrentPage,pKeyField,pKeyAscDesc,pShowFields,pWhere,pOrder);
		}

		/// <summary>
		/// 视图数据分页处理
		/// </summary>
		/// <param name="pBindDataList">数据分页所绑定的DataList控件</param>
		/// <param name="pViewName">数据分页所绑定的视图名称</param>
		/// <param name="pPageSize">每页的记录数</param>
		/// <param name="pCurrentPage">当前页码</param>
		/// <param name="pKeyField">用于排序的关键字</param>
		/// <param name="pKeyAscDesc">用于排序关键字的排序方式(ASC 正序，DESC 倒序)</param>
		/// <param name="pShowFields">表中要显示的字段代码串</param>
		/// <param name="pWhere">附加的Where条件</param>
		/// <param name="pOrder">附加的Order by条件</param>
		public void GetViewPagination(DataList pBindDataList,string pViewName,int pPageSize,int pCurrentPage,string pKeyField,string pKeyAscDesc,string pShowFields,string pWhere,string pOrder)
		{
			// The argument list matches GetPagination, except that a view name takes the table's
			// place and the driver's view routine is used. Passing a table name here still
			// compiles.
			clsDriver.DriveFunClass().GetDataListViewPagination(pBindDataList,pViewName,pPageSize,pCurrentPage,pKeyField,pKeyAscDesc,pShowFields,pWhere,pOrder);
		}

		/// <summary>
		/// 视图数据分页处理
		/// </summary>
		/// <param name="pBindDbGrid">视图数据分页所绑定的DataList控件</param>
		/// <param name="pViewName">数据分页所绑定的视图名称</param>
		/// <param name="pPageSize">每页的记录数</param>
		/// <param name="pCurrentPage">当前页码</param>
		/// <param name="pKeyField">用于排序的关键字</param>
		/// <param name="pKeyAscDesc">用于排序关键字的排序方式(ASC 正序，DESC 倒序)</param>
		/// <param name="pShowFields">表中要显示的字段代码串</param>
		/// <param name="pWhere">附加的Where条件</param>
		/// <param name="pOrder">附加的Order by条件</param>
		public void GetViewPagination(GcChooseDbGrid pBindDbGrid,string pViewName,int pPageSize,int pCurrentPage,string pKeyField,string pKeyAscDesc,string pShowFields,string pWhere,string pOrder)
		{
			clsDriver.DriveFunClass().GetDbGridViewPagination(pBindDbGrid,pViewName,pPageSize,pCurrentPage,pKeyField,pKeyAscDesc,pShowFields,pWhere,pOrder);
		}

		#endregion


		#region 数据库操作

		/// <summary>
		/// SQL语句查询执行并返回数据集
		/// </summary>
		/// <param name="pSQLText">SQL语句</param>
		/// <returns>返回数据集结果</returns>
		public DataSet GetQueryDataSet(string pSQLText)
		{
			// The SQL text reaches the driver exactly as given. Nothing is checked or changed at
			// this layer.
			return clsDriver.DriveFunClass().SelectToDataSet(pSQLText);
		}


		/// <summary>
		/// SQL语句执行0：成功 1：出错
		/// </summary>
		/// <param name="pSQLText">SQL语句</param>
		/// <returns>0：成功 - 1：出错</returns>
		public int ExecDBOper(string pSQLText)
		{
			// The driver's result code is returned unchanged. Compare it with the codes in the
			// summary rather than treating it as a bool.
			return clsDriver.DriveFunClass().ExecuteDBOper(pSQLText);
		}


		/// <summary>
		/// 判断是否已经存在编码
		/// </summary>
		/// <param name="pSQLText">用于判断语句</param>
		/// <returns>"0" - "不存在" "非0" - 存在[返回存在的编码]</returns>
		public string IfExistCode(string pSQLText)
		{
			// The result is a string. Compare it with "0" as text for "not found"; any other value
			// is the existing code.
			return clsDriver.DriveFunClass().IfExistCode(pSQLText);
		}

		/// <summary>
		/// 取相关语句执行后的值
		/// </summary>
		/// <param name="pSQLText">用于判断语句</param>
		/// <returns>存在则返回查询相关值[否则则返回空]</returns>
		public string GetQueryValue(string pSQLText)
		{
			return clsDriver.DriveFunClass().GetQueryValue(pSQLText);
		}

		/// <summary>
		/// 根据代码检索名称
		/// </summary>
		/// <param name="pFieldName">用于得到名称代码</param>
		/// <param name="pSQLText">用于查询的语句</param>
		/// <returns>取得的结果</returns>
		public string GetCodeToName(string pFieldName,string pSQLText)
		{
			return clsDriver.DriveFunClass().GetCodeToName(pFieldName,pSQLText);
		}

		/// <summary>
		/// 取系统日期
		/// </summary>
		/// <returns>返回的系统日期时间结果</returns>
		public DateTime GetSysDate()
		{
			// The date comes from the driver; this method does not read the local clock.
			return clsDriver.DriveFunClass().GetSysDate();
		}
 
		/// <summary>
		/// 根据部门ID取部门名称
		/// </summary>
		/// <param name="pDeptID">部门编码</param>
		/// <returns>部门名称</returns>
		public string GetDeptName(string pDeptID)
		{
			return clsDriver.DriveFunClass().GetDeptName(pDeptID);
		}

		/// <summary>
		/// 根据用户ID取用户名称
		/// </summary>
		/// <param name="pSysID">用户编码</param>
		/// <returns>用户名称</returns>
		public string GetUserName(string pSysID)
		{
			return clsDriver.DriveFunClass().GetUserName(pSysID);
		}

		/// <summary>
		/// 根据角色代码取角色名称
		/// </summary>
		/// <param name="pRoleCode">角色代码</param>
		/// <returns>角色名称</returns>
		public string GetRoleName(string pRoleCode)
		{
			return clsDriver.DriveFunClass().GetRoleName(pRoleCode);
		}	

		#endregion

	}
}
