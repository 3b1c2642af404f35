/*
 * Defines plain record classes that only hold strings: users, menu nodes, forms, form actions,
 * roles, role and user grants on forms and menus, dictionary entries and departments. Each class
 * pairs public get/set properties prefixed "p" with private backing fields prefixed "pa", and no
 * property validates, converts or computes anything. Several classes share property names such as
 * pRoleCode, pMenuID, pFormName and pUserID, but nothing here links the objects or checks that
 * those values match. Any code, name, flag or depth is stored as text.
 */
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace GcPopedom.PdmClassStructuralClass
{
	/// <summary>
	/// Holds one user record as twelve independent strings. Department, position and role names sit
	/// beside their codes, so whoever fills the object must keep each name in step with its code,
	/// because the class never looks either one up.
	/// </summary>
	public class UserINF
	{
		public string pUserID  //*   用户帐
		{ get {return paUserID;}
			set {paUserID = value;}
		}
		public string pSysID  //*   系统名 
		{ get {return paSysID;}
			set {paSysID = value;}
		}
		public string pUserName  //*   用户名称 
		{ get {return paUserName;}
			set {paUserName = value;}
		}
		public string pDepartNo  //*   部门编号 
		{ get {return paDepartNo;}
			set {paDepartNo = value;}
		}
		public string pDepartName  //*   部门名称 
		{ get {return paDepartName;}
			set {paDepartName = value;}
		}
		public string pPositionNo  //*   职务编号 
		{ get {return paPositionNo;}
			set {paPositionNo = value;}
		}
		public string pPositionName  //*   职务名称 
		{ get {return paPositionName;}
			set {paPositionName = value;}
		}
		/// <summary>
		/// The enabled or disabled state is a free string, so its encoding is whatever the caller
		/// writes; the class adds no check and no default.
		/// </summary>
		public string pEnable  //*   禁用启用 
		{ get {return paEnable;}
			set {paEnable = value;}
		}
		public string pPassWord  //*   用户密码 
		{ get {return paPassWord;}
			set {paPassWord = value;}
		}
		public string pRemarks  //*   备注 
		{ get {return paRemarks;}
			set {paRemarks = value;}
		}
		public string pRoleCode  //*   角色编号 
		{ get {return paRoleCode;}
			set {paRoleCode = value;}
		}
		public string pRoleName  //*   角色名称 
		{ get {return paRoleName;}
			set {paRoleName = value;}
		}

		/// <summary>
		/// No constructor or initializer sets these fields, so each starts as null, and a property
		/// read before any set returns null rather than an empty string.
		/// </summary>
		private string paUserID;
		private string paSysID;
		private string paUserName;
		private string paDepartNo;
		private string paDepartName;
		private string paPositionNo;
		private string paPositionName;
		private string paEnable;
		private string paPassWord;
		private string paRemarks;
		private string paRoleCode;
		private string paRoleName;
	}

	/// <summary>
	/// Holds one menu node as strings. A tree exists only where callers match pParentID against
	/// another node's pMenuID. Because pDepth is text, comparing or sorting depths as strings
	/// misorders them; for example "10" sorts before "9" until the values are parsed as numbers.
	/// </summary>
	public class MenusInfo
	{
		public string pMenuID  //*    菜单ID
		{ get {return paMenuID;}
			set {paMenuID = value;}
		}
		public string pContext  //*    菜单名称
		{ get {return paContext;}
			set {paContext = value;}
		}
		public string pParentID  //*    菜单父ID
		{ get {return paParentID;}
			set {paParentID = value;}
		}
		public string pDepth  //*    菜单深度
		{ get {return paDepth;}
			set {paDepth = value;}
		}
		public string pURL  //*    菜单链接
		{ get {return paURL;}
			set {paURL = value;}
		}
		public string pFormName  //*    窗体名称
		{ get {return paFormName;}
			set {paFormName = value;}
		}
		public string pImg  //*    菜单图片
		{ get {return paImg;}
			set {paImg = value;}
		}
		/// <summary>
		/// pParentName is stored separately from pParentID, so changing one does not update the
		/// other.
		/// </summary>
		public string pParentName  //*    父窗体
		{ get {return paParentName;}
			set {paParentName = value;}
		}

		private string paMenuID;
		private string paContext;
		private string paParentID;
		private string paDepth;
		private string paURL;
		private string paFormName;
		private string paImg;
		private string paParentName;
	}

	/// <summary>
	/// Describes one form entry with caption, module, remark and flag strings. pID and pFlag are
	/// text too, so any numeric or boolean meaning depends on the code that fills them.
	/// </summary>
	public class PopedomListInf
	{
		public string pID  //*   序列号 
		{ get {return paID;}
			set {paID = value;}
		}
		public string pFormName  //*   窗体名称 
		{ get {return paFormName;}
			set {paFormName = value;}
		}
		public string pFormCaption  //*   窗体描述 
		{ get {return paFormCaption;}
			set {paFormCaption = value;}
		}
		public string pModulName  //*   模块名称 
		{ get {return paModulName;}
			set {paModulName = value;}
		}
		public string pRemarks  //*   备注 
		{ get {return paRemarks;}
			set {paRemarks = value;}
		}
		public string pFlag  //*   标识 
		{ get {return paFlag;}
			set {paFlag = value;}
		}

		private string paID;
		private string paFormName;
		private string paFormCaption;
		private string paModulName;
		private string paRemarks;
		private string paFlag;
	}

	/// <summary>
	/// Pairs a form name with one action code and caption. pFormCaption is carried here as its own
	/// string, and nothing ties it to the caption held for the same form elsewhere.
	/// </summary>
	public class ActionListInf
	{
		public string pFormName  //*   窗体名称 
		{ get {return paFormName;}
			set {paFormName = value;}
		}
		public string pActionCode  //*   编号 
		{ get {return paActionCode;}
			set {paActionCode = value;}
		}
		public string pActionCaption  //*   描述 
		{ get {return paActionCaption;}
			set {paActionCaption = value;}
		}
		public string pRemarks  //*   备注 
		{ get {return paRemarks;}
			set {paRemarks = value;}
		}
		public string pFormCaption  //*   窗体描述 
		{ get {return paFormCaption;}
			set {paFormCaption = value;}
		}

		private string paFormName; 
		private string paActionCode;
		private string paActionCaption;
		private string paRemarks;
		private string paFormCaption;
	}

	/// <summary>
	/// Holds one role as four strings, keyed by the same pRoleCode property name that appears on
	/// the user and grant classes.
	/// </summary>
	public class RoleListInf
	{
		public string pRoleCode  //*   角色编号 
		{ get {return paRoleCode;}
			set {paRoleCode = value;}
		}
		public string pRoleName  //*   角色名称 
		{ get {return paRoleName;}
			set {paRoleName = value;}
		}
		public string pRemarks  //*   备注 
		{ get {return paRemarks;}
			set {paRemarks = value;}
		}
		public string pFlag  //*   标识 
		{ get {return paFlag;}
			set {paFlag = value;}
		}
		private string paRoleCode;
		private string paRoleName;
		private string paRemarks;
		private string paFlag;
	}

	/// <summary>
	/// Links a role code to a form name and carries a pProperty string. Whatever that grant means
	/// is defined only by the text that callers place in pProperty.
	/// </summary>
	public class RolePdmInf
	{
		public string pID  //*   序列号 
		{ get {return paID;}
			set {paID = value;}
		}
		public string pRoleCode  //*   角色编号 
		{ get {return paRoleCode;}
			set {paRoleCode = value;}
		}
		public string pFormName  //*   窗体名称 
		{ get {return paFormName;}
			set {paFormName = value;}
		}
		public string pFormCaption  //*   窗体描述 
		{ get {return paFormCaption;}
			set {paFormCaption = value;}
		}
		public string pProperty  //*   属性 
		{ get {return paProperty;}
			set {paProperty = value;}
		}
		public string pRoleName  //*   角色名称 
		{ get {return paRoleName;}
			set {paRoleName = value;}
		}

		private string paID;
		private string paRoleCode;
		private string paFormName;
		private string paFormCaption;
		private string paProperty;
		private string paRoleName;
	}

	/// <summary>
	/// Links a role code to a menu ID and carries visibility, URL and form name as strings.
	/// pVisible holds text, so callers must agree on the values they use for shown and hidden.
	/// </summary>
	public class RoleMenuPdmInf
	{
		public string pID  //*   序列号 
		{ get {return paID;}
			set {paID = value;}
		}
		public string pRoleCode  //*   角色编号 
		{ get {return paRoleCode;}
			set {paRoleCode = value;}
		}
		public string pMenuID  //*    菜单ID 
		{ get {return paMenuID;}
			set {paMenuID = value;}
		}
		public string pVisible  //*    菜单可见 
		{ get {return paVisible;}
			set {paVisible = value;}
		}
		public string pURL  //*   URL 
		{ get {return paURL;}
			set {paURL = value;}
		}
		public string pFormName  //*   窗体名称 
		{ get {return paFormName;}
			set {paFormName = value;}
		}
		public string pRoleName  //*   角色名称 
		{ get {return paRoleName;}
			set {paRoleName = value;}
		}
		private string paID;
		private string paRoleCode;
		private string paMenuID;
		private string paVisible;
		private string paURL;
		private string paFormName;
		private string paRoleName;
	}

	/// <summary>
	/// Has the same twelve properties, in the same order, as UserINF, but the two types share no
	/// base class and this file has no conversion between them. A UserINF cannot be passed where a
	/// UserListInf is expected, and copying from one to the other means setting each property by
	/// hand.
	/// </summary>
	public class UserListInf
	{
		public string pUserID  //*   用户帐 
		{ get {return paUserID;}
			set {paUserID = value;}
		}
		public string pSysID  //*   系统名 
		{ get {return paSysID;}
			set {paSysID = value;}
		}
		public string pUserName  //*   用户名称 
		{ get {return paUserName;}
			set {paUserName = value;}
		}
		public string pDepartNo  //*   部门编号 
		{ get {return paDepartNo;}
			set {paDepartNo = value;}
		}
		public string pDepartName  //*   部门名称 
		{ get {return paDepartName;}
			set {paDepartName = value;}
		}
		public string pPositionNo  //*   职务编号 
		{ get {return paPositionNo;}
			set {paPositionNo = value;}
		}
		public string pPositionName  //*   职务名称 
		{ get {return paPositionName;}
			set {paPositionName = value;}
		}
		public string pEnable  //*   禁用启用 
		{ get {return paEnable;}
			set {paEnable = value;}
		}
		public string pPassWord  //*   用户密码 
		{ get {return paPassWord;}
			set {paPassWord = value;}
		}
		public string pRemarks  //*   备注 
		{ get {return paRemarks;}
			set {paRemarks = value;}
		}
		public string pRoleCode  //*   角色编号 
		{ get {return paRoleCode;}
			set {paRoleCode = value;}
		}
		public string pRoleName  //*   角色名称 
		{ get {return paRoleName;}
			set {paRoleName = value;}
		}



		/// <summary>
		/// Like every backing field in this file, these start as null until the matching property
		/// setter runs.
		/// </summary>
		private string paUserID;
		private string paSysID;
		private string paUserName;
		private string paDepartNo;
		private string paDepartName;
		private string paPositionNo;
		private string paPositionName;
		private string paEnable;
		private string paPassWord;
		private string paRemarks;
		private string paRoleCode;
		private string paRoleName;
	}

	/// <summary>
	/// Mirrors RolePdmInf with a user in place of a role. It is keyed by pUserID and carries
	/// pUserName where that class has pRoleCode and pRoleName, and it has no pID.
	/// </summary>
	public class UserAddPdmInf
	{
		public string pUserID  //*   用户号 
		{ get {return paUserID;}
			set {paUserID = value;}
		}
		public string pFormName  //*   窗体名称 
		{ get {return paFormName;}
			set {paFormName = value;}
		}
		public string pFormCaption  //*   窗体描述 
		{ get {return paFormCaption;}
			set {paFormCaption = value;}
		}
		public string pProperty  //*   属性 
		{ get {return paProperty;}
			set {paProperty = value;}
		}
		public string pUserName  //*   用户名称 
		{ get {return paUserName;}
			set {paUserName = value;}
		}
		private string paUserID;
		private string paFormName;
		private string paFormCaption;
		private string paProperty;
		private string paUserName;
	}
	/// <summary>
	/// Mirrors RoleMenuPdmInf with a user in place of a role. It is keyed by pUserID with
	/// pUserName, and like UserAddPdmInf it has no pID.
	/// </summary>
	public class UserAddMenuInf
	{
		public string pUserID  //*   用户帐 
		{ get {return paUserID;}
			set {paUserID = value;}
		}
		public string pMenuID  //*    菜单ID 
		{ get {return paMenuID;}
			set {paMenuID = value;}
		}
		public string pVisible  //*    菜单可见 
		{ get {return paVisible;}
			set {paVisible = value;}
		}
		public string pURL  //*    菜单链接 
		{ get {return paURL;}
			set {paURL = value;}
		}
		public string pFormName  //*   窗体名称 
		{ get {return paFormName;}
			set {paFormName = value;}
		}
		public string pUserName  //*   用户姓名 
		{ get {return paUserName;}
			set {paUserName = value;}
		}
		private string paUserID;
		private string paMenuID;
		private string paVisible;
		private string paURL;
		private string paFormName;
		private string paUserName;
	}

	/// <summary>
	/// Holds one dictionary entry. The backing fields are declared in a different order from the
	/// properties, which has no effect, because each property reads and writes only its own field.
	/// </summary>
	public class DictInf
	{
		public string pID  //*   内码 
		{ get {return paID;}
			set {paID = value;}
		}
		public string pDictName  //*   字典名 
		{ get {return paDictName;}
			set {paDictName = value;}
		}
		public string pCode  //*   编号 
		{ get {return paCode;}
			set {paCode = value;}
		}
		public string pName  //*   名称 
		{ get {return paName;}
			set {paName = value;}
		}
		public string pFlag  //*    标识 
		{ get {return paFlag;}
			set {paFlag = value;}
		}
		public string pRemarks  //*   备注 
		{ get {return paRemarks;}
			set {paRemarks = value;}
		}

		private string paID;
		private string paRemarks;
		private string paCode;
		private string paName;
		private string paDictName;
		private string paFlag;
	}

	/// <summary>
	/// Holds one department. As with MenusInfo, a hierarchy forms only where callers match
	/// pParentID against another department's pDeptID, and pParentName is not kept in step with
	/// pParentID.
	/// </summary>
	public class DeptInf
	{
		public string pDeptID  //*   部门编号 
		{ get {return paDeptID;}
			set {paDeptID = value;}
		}
		public string pDeptName  //*   部门名称 
		{ get {return paDeptName;}
			set {paDeptName = value;}
		}
		public string pParentID  //*   父ID 
		{ get {return paParentID;}
			set {paParentID = value;}
		}
		public string pRemarks  //*    备注 
		{ get {return paRemarks;}
			set {paRemarks = value;}
		}
		public string pParentName  //*   父窗体 
		{ get {return paParentName;}
			set {paParentName = value;}
		}
		/// <summary>
		/// These fields are also null until set. A DeptInf built without setting pParentID
		/// therefore carries null, not an empty parent marker.
		/// </summary>
		private string paDeptID;
		private string paDeptName;
		private string paParentID;
		private string paRemarks;
		private string paParentName;
	}
}
