using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using NormeZa.Web.ChooseDbGrid;
using GcPopedom.PdmClassInterfaceClass;
using GcPopedom.PdmClassStructuralClass;
using SqlServerTaskClass;

namespace GcPopedom.PopedomClass
{
	/// <summary>
	/// 权限处理类(PopedomService)。
	/// </summary>
	public class PopedomService
	{
		//新建权限处理需要使用到的数据库操作对象
		private PdmClassInterface clsPdmClass = new SqlServerTask();

		/// <summary>
		/// 权限处理类
		/// </summary>
		public PopedomService()
		{}


		#region 页面权限控制

		/// <summary>
		/// 页面载入时判断当前用户是否合法(用户为空则抛出异常)
		/// </summary>
		/// <param name="pUserID">当前用户代码</param>
		public void PageLoadPopedom(string pUserID)
		{
			clsPdmClass.PageLoadPopedomFrom(pUserID);
		}

		/// <summary>
		/// 页面载入时按当前用户对此页面的权限控制页面按钮
		/// </summary>
		/// <param name="pWebctls">页面控件集合</param>
		/// <param name="pPageName">页面名称(功能代码)</param>
		/// <param name="pUserID">当前用户代码</param>
		public void PageLoadPopedom(ControlCollection pWebctls,string pPageName,string pUserID)
		{
			clsPdmClass.PageLoadPopedomButton(pWebctls,pPageName,pUserID);
		}

		#endregion


		#region 数据库操作

		/// <summary>
		/// 取相关语句执行后的值
		/// </summary>
		/// <param name="pSQLText">查询语句</param>
		/// <returns>查询结果第一行第一列的值</returns>
		public string GetQueryValue(string pSQLText)
		{
			return clsPdmClass.GetQueryValue(pSQLText);
		}

		/// <summary>
		/// SQL语句查询执行并返回数据集
		/// </summary>
		/// <param name="pSQLText">SQL语句</param>
		/// <returns>返回数据集结果</returns>
		public DataSet GetQueryDataSet(string pSQLText)
		{
			return clsPdmClass.SelectToDataSet(pSQLText);
		}

		/// <summary>
		/// 根据代码检索名称
		/// </summary>
		/// <param name="pFieldName">用于得到名称代码</param>
		/// <param name="pSQLText">用于查询的语句</param>
		/// <returns>取得的结果</returns>
		public string GetCodeToName(string pFieldName,string pSQLText)
		{
			return clsPdmClass.GetCodeToName(pFieldName,pSQLText);
		}

		/// <summary>
		/// SQL语句执行
		/// </summary>
		/// <param name="pSQLText">SQL语句</param>
		/// <returns>1：成功 - 0：出错</returns>
		public int ExecSQL(string pSQLText)
		{
			return clsPdmClass.ExecSQLText(pSQLText);
		}

		#endregion


		#region 数据分页处理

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
			clsPdmClass.GetDbGridPagination(pBindDbGrid,pTableName,pPageSize,pCurrentPage,pKeyField,pKeyAscDesc,pShowFields,pWhere,pOrder);
		}

		/// <summary>
		/// 视图数据分页处理
		/// </summary>
		/// <param name="pBindDbGrid">数据分页所绑定的DataGrid控件</param>
		/// <param name="pViewName">数据分页所绑定的视图名称(或查询语句)</param>
		/// <param name="pPageSize">每页的记录数</param>
		/// <param name="pCurrentPage">当前页码</param>
		/// <param name="pKeyField">用于排序的关键字</param>
		/// <param name="pKeyAscDesc">用于排序关键字的排序方式(ASC 正序，DESC 倒序)</param>
		/// <param name="pShowFields">表中要显示的字段代码串</param>
		/// <param name="pWhere">附加的Where条件</param>
		/// <param name="pOrder">附加的Order by条件</param>
		public void GetViewPagination(GcChooseDbGrid pBindDbGrid,string pViewName,int pPageSize,int pCurrentPage,string pKeyField,string pKeyAscDesc,string pShowFields,string pWhere,string pOrder)
		{
			clsPdmClass.GetDbGridViewPagination(pBindDbGrid,pViewName,pPageSize,pCurrentPage,pKeyField,pKeyAscDesc,pShowFields,pWhere,pOrder);
		}

		#endregion


		#region 用户登录

		/// <summary>
		/// 登录之前验证用户ID是否存在
		/// </summary>
		/// <param name="pUserID">用户代码</param>
		/// <returns>0：存在且可用 - 1：不存在或已停用 - 2：出错</returns>
		public int UserIDIsExists(string pUserID)
		{
			return clsPdmClass.UserIDIsExists(pUserID);
		}

		/// <summary>
		/// 判断用户有无权限登录系统,成功则取得用户信息
		/// </summary>
		/// <param name="pUserID">用户代码</param>
		/// <param name="pPassWord">用户密码</param>
		/// <param name="pUserInfo">用户信息结构</param>
		/// <returns>0：成功 - 1：密码错误 - 2：出错</returns>
		public int UserPassSystem(string pUserID,string pPassWord,UserINF pUserInfo)
		{
			return clsPdmClass.UserPassSystem(pUserID,pPassWord,pUserInfo);
		}

		/// <summary>
		/// 判断用户密码是否正确
		/// </summary>
		/// <param name="pUserID">用户代码</param>
		/// <param name="pPassWord">用户密码</param>
		/// <returns>0：成功 - 1：密码错误 - 2：出错</returns>
		public int IsUserPassSystem(string pUserID,string pPassWord)
		{
			return clsPdmClass.IsUserPassSystem(pUserID,pPassWord);
		}

		/// <summary>
		/// 修改当前用户的登录密码
		/// </summary>
		/// <param name="pNewPassWord">新密码</param>
		/// <param name="pUserID">用户代码</param>
		/// <returns>0：成功 - 1：出错</returns>
		public int ChangePW(string pNewPassWord,string pUserID)
		{
			return clsPdmClass.ChangePW(pNewPassWord,pUserID);
		}

		#endregion


		#region 菜单管理

		/// <summary>
		/// 获取用户菜单树结构(按用户的角色与附加菜单)
		/// </summary>
		/// <param name="pUserID">用户代码</param>
		/// <returns>HTML格式的树结构串</returns>
		public string GetUserMenuTreeView(string pUserID)
		{
			return "<SCRIPT LANGUAGE=JavaScript>\r" 
			+ "<!--\rvar tree = new TreeView('tree'); \r"			
			+ "tree.setIconPath('../SubTreeView/'); \r"
			+ "tree.nodes['-1_0'] = 'text:系统菜单;url:DeskMain.aspx;'; \r"
			+ clsPdmClass.GetUserMenuTree(pUserID)
			+ "tree.setTarget('mainframe');\r"
			+ "document.write(tree.toString());\r"
			+ "//-->\r"
			+ "</SCRIPT>";
		}

		/// <summary>
		/// 获取菜单信息
		/// </summary>
		/// <param name="pMenuID">菜单代码</param>
		/// <returns>菜单信息结构</returns>
		public MenusInfo GetMenusInfo(string pMenuID)
		{
			return clsPdmClass.GetMenusInfo(pMenuID);
		}

		/// <summary>
		/// 增加菜单信息
		/// </summary>
		/// <param name="pMenusInfo">菜单信息结构</param>
		/// <returns>1：成功 - 2：已存在 - 0：失败</returns>
		public int AddMenusInfo(MenusInfo pMenusInfo)
		{
			return clsPdmClass.AddMenusInfo(pMenusInfo);
		}

		/// <summary>
		/// 修改菜单信息
		/// </summary>
		/// <param name="pMenusInfo">菜单信息结构</param>
		/// <param name="pMenuID">菜单代码</param>
		/// <returns>1：成功 - 0：失败</returns>
		public int ModMenusInfo(MenusInfo pMenusInfo,string pMenuID)
		{
			return clsPdmClass.ModMenusInfo(pMenusInfo,pMenuID);
		}

		/// <summary>
		/// 删除菜单信息
		/// </summary>
		/// <param name="pMenuID">菜单代码</param>
		/// <returns>1：成功 - 0：失败 - 2：有下级菜单</returns>
		public int DelMenusInfo(string pMenuID)
		{
			return clsPdmClass.DelMenusInfo(pMenuID);
		}

		/// <summary>
		/// 获取上级菜单下新的菜单编号
		/// </summary>
		/// <param name="pParentID">上级菜单代码</param>
		/// <returns>新的菜单编号</returns>
		public string GetMenuID(string pParentID)
		{
			return clsPdmClass.GetMenuID(pParentID,"");
		}

		#endregion


		#region 功能(屏幕)及按钮管理

		/// <summary>
		/// 获取功能模块树结构
		/// </summary>
		/// <returns>HTML格式的树结构串</returns>
		public string GetPdmListTreeView()
		{
			return "<SCRIPT LANGUAGE=JavaScript>\r" 
			+ "<!--\rvar tree = new TreeView('tree'); \r"			
			+ "tree.setIconPath('../FrameWork/SubTreeView/'); \r"
			+ "tree.nodes['-1_0'] = 'text:系统功能模块;url:PopedomList.aspx?pID=0&pDisplayType=0;'; \r"
			+ clsPdmClass.GetPdmListTree()
			+ "tree.setTarget('mainframe');\r"
			+ "document.write(tree.toString());\r"
			+ "//-->\r"
			+ "</SCRIPT>";
		}

		/// <summary>
		/// 获取功能(屏幕)信息
		/// </summary>
		/// <param name="pFormName">功能代码</param>
		/// <returns>功能信息结构</returns>
		public PopedomListInf GetPopedomListInfo(string pFormName)
		{
			return clsPdmClass.GetPopedomListInf(pFormName);
		}

		/// <summary>
		/// 增加功能(屏幕)信息
		/// </summary>
		/// <param name="pPopedomListInf">功能信息结构</param>
		/// <returns>1：成功 - 2：已存在 - 0：失败</returns>
		public int AddForms(PopedomListInf pPopedomListInf)
		{
			return clsPdmClass.AddPopedomListInf(pPopedomListInf);
		}

		/// <summary>
		/// 修改功能(屏幕)信息
		/// </summary>
		/// <param name="pPopedomListInf">功能信息结构</param>
		/// <param name="pFormName">功能代码</param>
		/// <returns>1：成功 - 0：失败</returns>
		public int ModForms(PopedomListInf pPopedomListInf,string pFormName)
		{
			return clsPdmClass.ModPopedomListInf(pPopedomListInf,pFormName);
		}

		/// <summary>
		/// 删除功能(屏幕)信息
		/// </summary>
		/// <param name="pFormName">功能代码</param>
		/// <returns>1：成功 - 0：失败 - 2：有关联的按钮</returns>
		public int DelForms(string pFormName)
		{
			return clsPdmClass.DelPopedomListInf(pFormName);
		}

		/// <summary>
		/// 获取功能按钮信息
		/// </summary>
		/// <param name="pFormName">功能代码</param>
		/// <param name="pActionCode">按钮代码</param>
		/// <returns>功能按钮信息结构</returns>
		public ActionListInf GetActionListInf(string pFormName,string pActionCode)
		{
			return clsPdmClass.GetActionListInf(pFormName,pActionCode);
		}

		/// <summary>
		/// 增加功能按钮信息
		/// </summary>
		/// <param name="pActionListInf">功能按钮信息结构</param>
		/// <returns>1：成功 - 2：已存在 - 0：失败</returns>
		public int AddButtons(ActionListInf pActionListInf)
		{
			return clsPdmClass.AddActionListInf(pActionListInf);
		}

		/// <summary>
		/// 修改功能按钮信息
		/// </summary>
		/// <param name="pActionListInf">功能按钮信息结构</param>
		/// <param name="pFormName">功能代码</param>
		/// <param name="pActionCode">按钮代码</param>
		/// <returns>1：成功 - 0：失败</returns>
		public int ModButtons(ActionListInf pActionListInf,string pFormName,string pActionCode)
		{
			return clsPdmClass.ModActionListInf(pActionListInf,pFormName,pActionCode);
		}

		/// <summary>
		/// 删除功能按钮信息
		/// </summary>
		/// <param name="pFormName">功能代码</param>
		/// <param name="pActionCode">按钮代码</param>
		/// <returns>1：成功 - 0：失败</returns>
		public int DelButtons(string pFormName,string pActionCode)
		{
			return clsPdmClass.DelActionListInf(pFormName,pActionCode);
		}

		#endregion


		#region 角色管理

		/// <summary>
		/// 获取角色树结构
		/// </summary>
		/// <returns>HTML格式的树结构串</returns>
		public string GetRoleListTreeView()
		{
			return "<SCRIPT LANGUAGE=JavaScript>\r" 
			+ "<!--\rvar tree = new TreeView('tree'); \r"			
			+ "tree.setIconPath('../FrameWork/SubTreeView/'); \r"
			+ "tree.nodes['-1_0'] = 'text:系统角色;url:QueryRolePopedom.aspx?pID=0&pDisplayType=0;'; \r"
			+ clsPdmClass.GetRoleListTree()
			+ "tree.setTarget('mainframe');\r"
			+ "document.write(tree.toString());\r"
			+ "//-->\r"
			+ "</SCRIPT>";
		}

		/// <summary>
		/// 获取角色信息
		/// </summary>
		/// <param name="pRoleCode">角色代码</param>
		/// <returns>角色信息结构</returns>
		public RoleListInf GetRoleListInfo(string pRoleCode)
		{
			return clsPdmClass.GetRoleListInf(pRoleCode);
		}

		/// <summary>
		/// 增加角色信息
		/// </summary>
		/// <param name="pRoleListInf">角色信息结构</param>
		/// <returns>1：成功 - 2：已存在 - 0：失败</returns>
		public int AddRoleList(RoleListInf pRoleListInf)
		{
			return clsPdmClass.AddRoleListInf(pRoleListInf);
		}

		/// <summary>
		/// 修改角色信息
		/// </summary>
		/// <param name="pRoleListInf">角色信息结构</param>
		/// <param name="pRoleCode">角色代码</param>
		/// <returns>1：成功 - 0：失败</returns>
		public int ModRoleList(RoleListInf pRoleListInf,string pRoleCode)
		{
			return clsPdmClass.ModRoleListInf(pRoleListInf,pRoleCode);
		}

		/// <summary>
		/// 删除角色信息
		/// </summary>
		/// <param name="pRoleCode">角色代码</param>
		/// <returns>1：成功 - 0：失败 - 2：角色已被使用</returns>
		public int DelRoleListInf(string pRoleCode)
		{
			return clsPdmClass.DelRoleListInf(pRoleCode);
		}

		/// <summary>
		/// 获取角色功能权限信息
		/// </summary>
		/// <param name="pRoleCode">角色代码</param>
		/// <param name="pFormName">功能代码</param>
		/// <returns>角色功能权限信息结构</returns>
		public RolePdmInf GetRolePdmInfo(string pRoleCode,string pFormName)
		{
			return clsPdmClass.GetRolePdmInf(pRoleCode,pFormName);
		}

		/// <summary>
		/// 增加角色功能权限信息
		/// </summary>
		/// <param name="pRolePdmInf">角色功能权限信息结构</param>
		/// <returns>1：成功 - 2：已存在 - 0：失败</returns>
		public int AddRolePdm(RolePdmInf pRolePdmInf)
		{
			return clsPdmClass.AddRolePdmInf(pRolePdmInf);
		}

		/// <summary>
		/// 修改角色功能权限信息
		/// </summary>
		/// <param name="pRolePdmInf">角色功能权限信息结构</param>
		/// <param name="pFormName">功能代码</param>
		/// <param name="pRoleCode">角色代码</param>
		/// <returns>1：成功 - 0：失败</returns>
		public int ModRolePdm(RolePdmInf pRolePdmInf,string pFormName,string pRoleCode)
		{
			return clsPdmClass.ModRolePdmInf(pRolePdmInf,pFormName,pRoleCode);
		}

		/// <summary>
		/// 删除角色功能权限信息
		/// </summary>
		/// <param name="pFormName">功能代码</param>
		/// <param name="pRoleCode">角色代码</param>
		/// <returns>1：成功 - 0：失败</returns>
		public int DelRolePdm(string pFormName,string pRoleCode)
		{
			return clsPdmClass.DelRolePdmInf(pFormName,pRoleCode);
		}

		/// <summary>
		/// 按功能的按钮设置权限选择框, 并选中权限串中为"1"的项目
		/// </summary>
		/// <param name="pFormName">功能代码</param>
		/// <param name="pPopedomInf">权限串(41位)</param>
		/// <param name="pCkbPopedomList">权限选择框</param>
		public void SetPdmCheckBox(string pFormName,string pPopedomInf,CheckBoxList pCkbPopedomList)
		{
			clsPdmClass.SetPopedomCheckBox(pFormName,pPopedomInf,pCkbPopedomList);
		}

		/// <summary>
		/// 获取角色菜单权限信息
		/// </summary>
		/// <param name="pMenuID">菜单代码</param>
		/// <param name="pRoleCode">角色代码</param>
		/// <returns>角色菜单权限信息结构</returns>
		public RoleMenuPdmInf GetRoleMenuPdmInfo(string pMenuID,string pRoleCode)
		{
			return clsPdmClass.GetRoleMenuPdmInf(pMenuID,pRoleCode);
		}

		/// <summary>
		/// 增加角色菜单权限信息
		/// </summary>
		/// <param name="pRoleMenuPdmInf">角色菜单权限信息结构</param>
		/// <returns>1：成功 - 2：已存在 - 0：失败</returns>
		public int AddRoleMenuPdm(RoleMenuPdmInf pRoleMenuPdmInf)
		{
			return clsPdmClass.AddRoleMenuPdmInf(pRoleMenuPdmInf);
		}

		/// <summary>
		/// 修改角色菜单权限信息
		/// </summary>
		/// <param name="pRoleMenuPdmInf">角色菜单权限信息结构</param>
		/// <param name="pMenuID">菜单代码</param>
		/// <param name="pRoleCode">角色代码</param>
		/// <returns>1：成功 - 0：失败</returns>
		public int ModRoleMenuPdm(RoleMenuPdmInf pRoleMenuPdmInf,string pMenuID,string pRoleCode)
		{
			return clsPdmClass.ModRoleMenuPdmInf(pRoleMenuPdmInf,pMenuID,pRoleCode);
		}

		/// <summary>
		/// 删除角色菜单权限信息
		/// </summary>
		/// <param name="pMenuID">菜单代码</param>
		/// <param name="pRoleCode">角色代码</param>
		/// <returns>1：成功 - 0：失败</returns>
		public int DelRoleMenuPdm(string pMenuID,string pRoleCode)
		{
			return clsPdmClass.DelRoleMenuPdmInf(pMenuID,pRoleCode);
		}

		#endregion


		#region 用户管理

		/// <summary>
		/// 获取新的用户系统编号(SysID)
		/// </summary>
		/// <returns>新的用户系统编号</returns>
		public string GetUserSysID()
		{
			return clsPdmClass.GetUserSysID();
		}

		/// <summary>
		/// 获取部门用户树结构
		/// </summary>
		/// <returns>HTML格式的树结构串</returns>
		public string GetUserListTreeView()
		{
			return "<SCRIPT LANGUAGE=JavaScript>\r" 
			+ "<!--\rvar tree = new TreeView('tree'); \r"			
			+ "tree.setIconPath('../FrameWork/SubTreeView/'); \r"
			+ "tree.nodes['-1_0'] = 'text:系统用户;url:QueryUserPopedom.aspx?pID=0&pDisplayType=0;'; \r"
			+ clsPdmClass.GetUserListTree()
			+ "tree.setTarget('mainframe');\r"
			+ "document.write(tree.toString());\r"
			+ "//-->\r"
			+ "</SCRIPT>";
		}

		/// <summary>
		/// 获取用户信息
		/// </summary>
		/// <param name="pUserID">用户代码</param>
		/// <returns>用户信息结构</returns>
		public UserListInf GetUserListInf(string pUserID)
		{
			return clsPdmClass.GetUserListInf(pUserID);
		}

		/// <summary>
		/// 增加用户信息
		/// </summary>
		/// <param name="pUserListInf">用户信息结构</param>
		/// <returns>1：成功 - 2：已存在 - 0：失败</returns>
		public int AddUsers(UserListInf pUserListInf)
		{
			return clsPdmClass.AddUsers(pUserListInf);
		}

		/// <summary>
		/// 修改用户信息
		/// </summary>
		/// <param name="pUserListInf">用户信息结构</param>
		/// <returns>1：成功 - 0：失败</returns>
		public int ModUsers(UserListInf pUserListInf)
		{
			return clsPdmClass.ModUsers(pUserListInf);
		}

		/// <summary>
		/// 删除用户信息
		/// </summary>
		/// <param name="pUserID">用户代码</param>
		/// <returns>1：成功 - 0：失败</returns>
		public int DelUsers(string pUserID)
		{
			return clsPdmClass.DelUsers(pUserID);
		}

		/// <summary>
		/// 获取用户附加功能权限信息
		/// </summary>
		/// <param name="pFormName">功能代码</param>
		/// <param name="pUserID">用户代码</param>
		/// <returns>用户附加功能权限信息结构</returns>
		public UserAddPdmInf GetUserAddPdm(string pFormName,string pUserID)
		{
			return clsPdmClass.GetUserAddPdm(pFormName,pUserID);
		}

		/// <summary>
		/// 增加用户附加功能权限信息
		/// </summary>
		/// <param name="pUserAddPdm">用户附加功能权限信息结构</param>
		/// <returns>1：成功 - 2：已存在 - 0：失败</returns>
		public int AddUserAddPdm(UserAddPdmInf pUserAddPdm)
		{
			return clsPdmClass.AddUserAddPdm(pUserAddPdm);
		}

		/// <summary>
		/// 修改用户附加功能权限信息
		/// </summary>
		/// <param name="pUserAddPdm">用户附加功能权限信息结构</param>
		/// <param name="pUserID">用户代码</param>
		/// <param name="pFormName">功能代码</param>
		/// <returns>1：成功 - 0：失败</returns>
		public int ModUserAddPdm(UserAddPdmInf pUserAddPdm,string pUserID,string pFormName)
		{
			return clsPdmClass.ModUserAddPdm(pUserAddPdm,pUserID,pFormName);
		}

		/// <summary>
		/// 删除用户附加功能权限信息
		/// </summary>
		/// <param name="pUserID">用户代码</param>
		/// <param name="pFormName">功能代码</param>
		/// <returns>1：成功 - 0：失败</returns>
		public int DelUserAddPdm(string pUserID,string pFormName)
		{
			return clsPdmClass.DelUserAddPdm(pUserID,pFormName);
		}

		/// <summary>
		/// 获取用户附加菜单权限信息
		/// </summary>
		/// <param name="pUserID">用户代码</param>
		/// <param name="pMenuID">菜单代码</param>
		/// <returns>用户附加菜单权限信息结构</returns>
		public UserAddMenuInf GetUserAddMenuInfo(string pUserID,string pMenuID)
		{
			return clsPdmClass.GetUserAddMenuInf(pUserID,pMenuID);
		}

		/// <summary>
		/// 增加用户附加菜单权限信息
		/// </summary>
		/// <param name="pUserAddMenuInf">用户附加菜单权限信息结构</param>
		/// <returns>1：成功 - 2：已存在 - 0：失败</returns>
		public int AddUserAddMenuInfo(UserAddMenuInf pUserAddMenuInf)
		{
			return clsPdmClass.AddUserAddMenuInf(pUserAddMenuInf);
		}

		/// <summary>
		/// 修改用户附加菜单权限信息
		/// </summary>
		/// <param name="pUserAddMenuInf">用户附加菜单权限信息结构</param>
		/// <param name="pUserID">用户代码</param>
		/// <param name="pMenuID">菜单代码</param>
		/// <returns>1：成功 - 0：失败</returns>
		public int ModUserAddMenuInfo(UserAddMenuInf pUserAddMenuInf,string pUserID,string pMenuID)
		{
			return clsPdmClass.ModUserAddMenuInf(pUserAddMenuInf,pUserID,pMenuID);
		}

		/// <summary>
		/// 删除用户附加菜单权限信息
		/// </summary>
		/// <param name="pUserID">用户代码</param>
		/// <param name="pMenuID">菜单代码</param>
		/// <returns>1：成功 - 0：失败</returns>
		public int DelUserAddMenuInfo(string pUserID,string pMenuID)
		{
			return clsPdmClass.DelUserAddMenuInf(pUserID,pMenuID);
		}

		/// <summary>
		/// 生成部门用户树(XML格式)
		/// </summary>
		/// <returns>XML格式的树结构串</returns>
		public string BuildUserTreeXML()
		{
			return clsPdmClass.BuildUserListTree();
		}

		#endregion


		#region 数据字典管理

		/// <summary>
		/// 获取数据字典树结构
		/// </summary>
		/// <returns>HTML格式的树结构串</returns>
		public string GetDictListTreeView()
		{
			return "<SCRIPT LANGUAGE=JavaScript>\r" 
			+ "<!--\rvar tree = new TreeView('tree'); \r"			
			+ "tree.setIconPath('../FrameWork/SubTreeView/'); \r"
			+ "tree.nodes['-1_0'] = 'text:数据字典;url:QueryDicts.aspx?pID=0;'; \r"
			+ clsPdmClass.GetDictListTree()
			+ "tree.setTarget('mainframe');\r"
			+ "document.write(tree.toString());\r"
			+ "//-->\r"
			+ "</SCRIPT>";
		}

		/// <summary>
		/// 获取数据字典信息
		/// </summary>
		/// <param name="pCode">字典代码</param>
		/// <param name="pDictName">字典类别名称</param>
		/// <returns>数据字典信息结构</returns>
		public DictInf GetDictInfo(string pCode,string pDictName)
		{
			return clsPdmClass.GetDictInf(pCode,pDictName);
		}

		/// <summary>
		/// 增加数据字典信息
		/// </summary>
		/// <param name="pDictInf">数据字典信息结构</param>
		/// <returns>1：成功 - 2：已存在 - 0：失败</returns>
		public int AddDictInfo(DictInf pDictInf)
		{
			return clsPdmClass.AddDictInf(pDictInf);
		}

		/// <summary>
		/// 修改数据字典信息
		/// </summary>
		/// <param name="pDictInf">数据字典信息结构</param>
		/// <param name="pCode">字典代码</param>
		/// <param name="pDictName">字典类别名称</param>
		/// <returns>1：成功 - 0：失败</returns>
		public int ModDictInfo(DictInf pDictInf,string pCode,string pDictName)
		{
			return clsPdmClass.ModDictInf(pDictInf,pCode,pDictName);
		}

		/// <summary>
		/// 删除数据字典信息
		/// </summary>
		/// <param name="pCode">字典代码</param>
		/// <param name="pDictName">字典类别名称</param>
		/// <returns>1：成功 - 0：失败 - 2：不能删除</returns>
		public int DelDictInfo(string pCode,string pDictName)
		{
			return clsPdmClass.DelDictInf(pCode,pDictName);
		}

		#endregion


		#region 部门管理

		/// <summary>
		/// 获取部门树结构
		/// </summary>
		/// <returns>HTML格式的树结构串</returns>
		public string GetDeptListTreeView()
		{
			return "<SCRIPT LANGUAGE=JavaScript>\r" 
			+ "<!--\rvar tree = new TreeView('tree'); \r"			
			+ "tree.setIconPath('../FrameWork/SubTreeView/'); \r"
			+ "tree.nodes['-1_0'] = 'text:组织机构;url:QueryDepts.aspx?pID=0;'; \r"
			+ clsPdmClass.GetDeptListTree()
			+ "tree.setTarget('mainframe');\r"
			+ "document.write(tree.toString());\r"
			+ "//-->\r"
			+ "</SCRIPT>";
		}

		/// <summary>
		/// 获取部门信息
		/// </summary>
		/// <param name="pDeptID">部门代码</param>
		/// <returns>部门信息结构</returns>
		public DeptInf GetDeptInfo(string pDeptID)
		{
			return clsPdmClass.GetDeptInf(pDeptID);
		}

		/// <summary>
		/// 增加部门信息
		/// </summary>
		/// <param name="pDeptInf">部门信息结构</param>
		/// <returns>1：成功 - 2：已存在 - 0：失败</returns>
		public int AddDeptInfo(DeptInf pDeptInf)
		{
			return clsPdmClass.AddDeptInf(pDeptInf);
		}

		/// <summary>
		/// 修改部门信息
		/// </summary>
		/// <param name="pDeptInf">部门信息结构</param>
		/// <param name="pDeptID">部门代码</param>
		/// <returns>1：成功 - 0：失败</returns>
		public int ModDeptInfo(DeptInf pDeptInf,string pDeptID)
		{
			return clsPdmClass.ModDeptInf(pDeptInf,pDeptID);
		}

		/// <summary>
		/// 删除部门信息
		/// </summary>
		/// <param name="pDeptID">部门代码</param>
		/// <returns>1：成功 - 2：有下级部门或用户 - 0：失败</returns>
		public int DelDeptInfo(string pDeptID)
		{
			return clsPdmClass.DelDeptInf(pDeptID);
		}

		/// <summary>
		/// 根据上级部门取新的部门编号
		/// </summary>
		/// <param name="pParentID">上级部门代码</param>
		/// <returns>新的部门编号</returns>
		public string GetDeptID(string pParentID)
		{
			return clsPdmClass.GetDeptID(pParentID);
		}

		/// <summary>
		/// 生成部门树(XML格式)
		/// </summary>
		/// <returns>XML格式的树结构串</returns>
		public string BuildDeptTreeXML()
		{
			return clsPdmClass.BuildDeptListTree();
		}

		#endregion

	}
}
