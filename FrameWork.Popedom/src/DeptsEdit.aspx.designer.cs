//------------------------------------------------------------------------------
// <自动生成>
//     此代码由工具生成。
//
//     对此文件的更改可能会导致不正确的行为，并且如果
//     重新生成代码，这些更改将会丢失。
// </自动生成>
//------------------------------------------------------------------------------

namespace FrameWork.Popedom {

    public partial class DeptsEdit {

        /// <summary>
        /// Lab_DeptID 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Label Lab_DeptID;

        /// <summary>
        /// Lab_DisplayType 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Label Lab_DisplayType;

        /// <summary>
        /// Tb_ParentName 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_ParentName;

        /// <summary>
        /// Tb_ParentID 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_ParentID;

        /// <summary>
        /// Tb_DeptID 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_DeptID;

        /// <summary>
        /// Tb_DeptName 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_DeptName;

        /// <summary>
        /// Tb_Remarks 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_Remarks;
    }
}
