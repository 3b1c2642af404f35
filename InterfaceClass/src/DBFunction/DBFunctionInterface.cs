/*
 * Declares the data-access operations one database type has to supply: filling DropDownLists from
 * SQL text, with or without one added text/value item, running SQL text for an int, a DataSet or a
 * single string, paging rows into a DataList or GcChooseDbGrid, reading the system date and
 * looking up department, role and user names by ID.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using NormeZa.Web.ChooseDbGrid;

namespace InterfaceClass.DBFunction
{
	/// <summary>
	/// 数据库处理类接口, 由 DBFunctionDriver 按 DataBaseType 取得
	/// </summary>
	public interface DBFunctionInterface
	{
		void BindDropDownList(DropDownList Dd_List,string sTextField,string sValueField,string sSQLText);
		void AddBindDropDownList(DropDownList Dd_List,string sTextField,string sValueField,string sAddText,string sAddValue,string sSQLText);
		string GetCodeToName(string pFieldName,string SQLText);
		int ExecuteDBOper(string SQLText);
		DataSet SelectToDataSet(string SQLText);
		string IfExistCode(string SQLText);
		/// <summary>
		/// The four paging methods take the same paging arguments and differ only in target control
		/// (DataList or GcChooseDbGrid) and source (table or view); they return void, so the rows
		/// reach the caller only through the control passed in.
		/// </summary>
		void GetDataListPagination(DataList dBindDL,string sTableName,int iPageSize,int iCurPage,string sKeyField,string sKeyAscDesc,string sFields,string sCondition,string sOrder);
		void GetDbGridPagination(GcChooseDbGrid dDbGrid,string sTableName,int iPageSize,int iCurPage,string sKeyField,string sKeyAscDesc,string sFields,string sCondition,string sOrder);
		void GetDataListViewPagination(DataList dBindDL,string sViewName,int iPageSize,int iCurPage,string sKeyField,string sKeyAscDesc,string sFields,string sCondition,string sOrder);
		void GetDbGridViewPagination(GcChooseDbGrid dDbGrid,string sViewName,int iPageSize,int iCurPage,string sKeyField,string sKeyAscDesc,string sFields,string sCondition,string sOrder);
		string GetQueryValue(string pSQLText);
		DateTime GetSysDate();
		string GetDeptName(string sDeptID);
		string GetRoleName(string sRoleCode);
		string GetUserName(string sSysID);
	}
}
