//------------------------------------------------------------------------------
// <自动生成>
//     此代码由工具生成。
//
//     对此文件的更改可能会导致不正确的行为，并且如果
//     重新生成代码，这些更改将会丢失。
// </自动生成>
//------------------------------------------------------------------------------

namespace FrameWork.Popedom {

    public partial class RolesTreeEdit {

        /// <summary>
        /// Lab_RoleCode 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Label Lab_RoleCode;

        /// <summary>
        /// Lab_MenuID 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Label Lab_MenuID;

        /// <summary>
        /// Lab_DisplayType 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Label Lab_DisplayType;

        /// <summary>
        /// Tb_RoleCode 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_RoleCode;

        /// <summary>
        /// Tb_RoleName 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_RoleName;

        /// <summary>
        /// Tb_MenuID 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_MenuID;

        /// <summary>
        /// Tb_URL 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_URL;

        /// <summary>
        /// Tb_FormName 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_FormName;

        /// <summary>
        /// Cb_Visible 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.CheckBox Cb_Visible;
    }
}
