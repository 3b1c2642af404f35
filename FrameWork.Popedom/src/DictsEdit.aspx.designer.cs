//------------------------------------------------------------------------------
// <自动生成>
//     此代码由工具生成。
//
//     对此文件的更改可能会导致不正确的行为，并且如果
//     重新生成代码，这些更改将会丢失。
// </自动生成>
//------------------------------------------------------------------------------

namespace FrameWork.Popedom {

    public partial class DictsEdit {

        /// <summary>
        /// Lab_Code 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Label Lab_Code;

        /// <summary>
        /// Lab_DictName 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Label Lab_DictName;

        /// <summary>
        /// Lab_DisplayType 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Label Lab_DisplayType;

        /// <summary>
        /// Tb_Code 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_Code;

        /// <summary>
        /// Tb_DictName 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_DictName;

        /// <summary>
        /// Tb_Name 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_Name;

        /// <summary>
        /// Tb_Remarks 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_Remarks;

        /// <summary>
        /// Dd_Flag 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList Dd_Flag;
    }
}
