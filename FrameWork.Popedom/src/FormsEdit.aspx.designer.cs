//------------------------------------------------------------------------------
// <自动生成>
//     此代码由工具生成。
//
//     对此文件的更改可能会导致不正确的行为，并且如果
//     重新生成代码，这些更改将会丢失。
// </自动生成>
//------------------------------------------------------------------------------

namespace FrameWork.Popedom {

    public partial class FormsEdit {

        /// <summary>
        /// Lab_FormName 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Label Lab_FormName;

        /// <summary>
        /// Lab_DisplayType 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Label Lab_DisplayType;

        /// <summary>
        /// Tb_ModulName 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_ModulName;

        /// <summary>
        /// Tb_FormName 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_FormName;

        /// <summary>
        /// Tb_FormCaption 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_FormCaption;

        /// <summary>
        /// Tb_Remarks 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_Remarks;
    }
}
