//------------------------------------------------------------------------------
// <自动生成>
//     此代码由工具生成。
//
//     对此文件的更改可能会导致不正确的行为，并且如果
//     重新生成代码，这些更改将会丢失。
// </自动生成>
//------------------------------------------------------------------------------

namespace FrameWork.Popedom {

    public partial class QueryUserPopedom {

        /// <summary>
        /// Lab_IDValue 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Label Lab_IDValue;

        /// <summary>
        /// Lab_Script 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Label Lab_Script;

        /// <summary>
        /// Pnl_RoleList 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel Pnl_RoleList;

        /// <summary>
        /// Pnl_PdmList 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel Pnl_PdmList;

        /// <summary>
        /// Gpn_UserPdmList 控件。
        /// </summary>
        protected global::NormeZa.Web.Pagination.GcPagination Gpn_UserPdmList;

        /// <summary>
        /// Gpn_UserTree 控件。
        /// </summary>
        protected global::NormeZa.Web.Pagination.GcPagination Gpn_UserTree;

        /// <summary>
        /// Gcg_UserList 控件。
        /// </summary>
        protected global::NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_UserList;

        /// <summary>
        /// Gcg_UserPdmList 控件。
        /// </summary>
        protected global::NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_UserPdmList;

        /// <summary>
        /// Gcg_UserTree 控件。
        /// </summary>
        protected global::NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_UserTree;

        /// <summary>
        /// DdR_QueryIf 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList DdR_QueryIf;

        /// <summary>
        /// DbR_QueryType 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList DbR_QueryType;

        /// <summary>
        /// TbR_Query 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox TbR_Query;

        /// <summary>
        /// Tb_UserID 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_UserID;

        /// <summary>
        /// Tb_UserName 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_UserName;

        /// <summary>
        /// Tb_SysID 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_SysID;

        /// <summary>
        /// Tb_DepartNo 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_DepartNo;

        /// <summary>
        /// Tb_DepartName 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_DepartName;

        /// <summary>
        /// Tb_PositionNo 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_PositionNo;

        /// <summary>
        /// Tb_PositionName 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_PositionName;

        /// <summary>
        /// Tb_RoleCode 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_RoleCode;

        /// <summary>
        /// Tb_RoleName 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_RoleName;

        /// <summary>
        /// Tb_Password 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_Password;

        /// <summary>
        /// Tb_Remarks 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_Remarks;

        /// <summary>
        /// Tb_Enable 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_Enable;

        /// <summary>
        /// Btn_DelUser 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Button Btn_DelUser;

        /// <summary>
        /// Btn_DelUser1 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Button Btn_DelUser1;

        /// <summary>
        /// Btn_DelPdm 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Button Btn_DelPdm;

        /// <summary>
        /// Btn_TreeDel 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Button Btn_TreeDel;
    }
}
