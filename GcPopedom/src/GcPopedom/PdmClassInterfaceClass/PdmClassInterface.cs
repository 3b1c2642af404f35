/*
 * Declares the permission-system data contract that PopedomService reaches through a SqlServerTask
 * instance: raw SQL helpers, grid paging, login checks, and get/add/modify/delete operations for
 * menus, forms and their buttons, roles, users, dictionary entries and departments. PopedomService
 * forwards each call unchanged, except that it wraps the tree strings in a generated TreeView
 * script and passes an empty second argument to GetMenuID.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using NormeZa.Web.ChooseDbGrid;
using GcPopedom.PdmClassStructuralClass;

namespace GcPopedom.PdmClassInterfaceClass
{
	/// <summary>
	/// 权限处理类接口, 由 PopedomService 取得其实现(SqlServerTask)
	/// </summary>
	public interface PdmClassInterface
	{
		//数据库公共操作
		string GetCodeToName(string pFieldName,string SQLText);
		DataSet SelectToDataSet(string SQLText);
		/// <summary>
		/// Binds one page of rows to the supplied grid instead of returning data; the view variant
		/// takes a view name in place of the table name.
		/// </summary>
		void GetDbGridPagination(GcChooseDbGrid dDbGrid,string sTableName,int iPageSize,int iCurPage,string sKeyField,string sKeyAscDesc,string sFields,string sCondition,string sOrder);
		void GetDbGridViewPagination(GcChooseDbGrid dDbGrid,string sViewName,int iPageSize,int iCurPage,string sKeyField,string sKeyAscDesc,string sFields,string sCondition,string sOrder);
		string GetQueryValue(string pSQLText);
		int ExecSQLText(string pSQLText);

		//页面权限与登录
		void PageLoadPopedomFrom(string pUserID);
		void PageLoadPopedomButton(ControlCollection pWebctls,string pPageName,string pUserID);
		int UserIDIsExists(string pUserID);
		int UserPassSystem(string pUserID,string pPW,UserINF pUserInfo);
		int IsUserPassSystem(string aUserID,string aPassword);
		int ChangePW(string aNewPw,string aUserID);

		//菜单
		string GetUserMenuTree(string pUserID);
		MenusInfo GetMenusInfo(string SMenuID);
		int AddMenusInfo(MenusInfo SMenusInfo);
		int ModMenusInfo(MenusInfo SMenusInfo,string SMenuID);
		int DelMenusInfo(string SMenuID);
		/// <summary>
		/// PopedomService.GetMenuID always passes an empty string as sReturns.
		/// </summary>
		string GetMenuID(string ssCode,string sReturns);

		//功能(屏幕)与按钮
		string GetPdmListTree();
		PopedomListInf GetPopedomListInf(string SFormName);
		int AddPopedomListInf(PopedomListInf SPopedomListInf);
		int ModPopedomListInf(PopedomListInf SPopedomListInf,string SFormName);
		int DelPopedomListInf(string SFormName);
		ActionListInf GetActionListInf(string SFormName,string SActionCode);
		int AddActionListInf(ActionListInf SActionListInf);
		int ModActionListInf(ActionListInf SActionListInf,string SFormName,string SActionCode);
		int DelActionListInf(string SFormName,string SActionCode);

		//角色
		string GetRoleListTree();
		RoleListInf GetRoleListInf(string SRoleCode);
		int AddRoleListInf(RoleListInf SRoleListInf);
		int ModRoleListInf(RoleListInf SRoleListInf,string SRoleCode);
		int DelRoleListInf(string SRoleCode);
		RolePdmInf GetRolePdmInf(string SRoleCode,string SFormName);
		int AddRolePdmInf(RolePdmInf SRolePdmInf);
		/// <summary>
		/// Key order differs from GetRolePdmInf, which takes the role first; ModRolePdmInf and
		/// DelRolePdmInf take the form name first.
		/// </summary>
		int ModRolePdmInf(RolePdmInf SRolePdmInf,string SFormName,string SRoleCode);
		int DelRolePdmInf(string SFormName,string SRoleCode);
		/// <summary>
		/// Works on the caller's CheckBoxList, using the form name and the permission string.
		/// </summary>
		void SetPopedomCheckBox(string sFormName,string sPopedomInf,CheckBoxList pCkbPopedomList);
		RoleMenuPdmInf GetRoleMenuPdmInf(string SMenuID,string SRoleCode);
		int AddRoleMenuPdmInf(RoleMenuPdmInf SRoleMenuPdmInf);
		int ModRoleMenuPdmInf(RoleMenuPdmInf SRoleMenuPdmInf,string SMenuID,string SRoleCode);
		int DelRoleMenuPdmInf(string SMenuID,string SRoleCode);

		//用户
		string GetUserSysID();
		string GetUserListTree();
		UserListInf GetUserListInf(string SUserID);
		int AddUsers(UserListInf SUserList);
		int ModUsers(UserListInf SUserList);
		int DelUsers(string SUserID);
		UserAddPdmInf GetUserAddPdm(string SFormName,string SUserID);
		int AddUserAddPdm(UserAddPdmInf SUserAddPdm);
		/// <summary>
		/// Takes user then form, the reverse of GetUserAddPdm.
		/// </summary>
		int ModUserAddPdm(UserAddPdmInf SUserAddPdm,string SUserID,string SFormName);
		int DelUserAddPdm(string SUserID,string SFormName);
		UserAddMenuInf GetUserAddMenuInf(string SUserID,string SMenuID);
		int AddUserAddMenuInf(UserAddMenuInf SUserAddMenuInf);
		int ModUserAddMenuInf(UserAddMenuInf SUserAddMenuInf,string SUserID,string SMenuID);
		int DelUserAddMenuInf(string SUserID,string SMenuID);
		/// <summary>
		/// Separate from GetUserListTree: PopedomService returns this result unwrapped through
		/// BuildUserTreeXML.
		/// </summary>
		string BuildUserListTree();

		//数据字典
		string GetDictListTree();
		DictInf GetDictInf(string SCode,string SDictName);
		int AddDictInf(DictInf SDictInf);
		int ModDictInf(DictInf SDictInf,string SCode,string SDictName);
		int DelDictInf(string SCode,string SDictName);

		//部门
		string GetDeptListTree();
		DeptInf GetDeptInf(string SDeptID);
		int AddDeptInf(DeptInf SDeptInf);
		int ModDeptInf(DeptInf SDeptInf,string SDeptID);
		int DelDeptInf(string SDeptID);
		/// <summary>
		/// Works from the parent department code, which PopedomService passes through unchanged.
		/// </summary>
		string GetDeptID(string SParentID);
		string BuildDeptListTree();
	}
}
