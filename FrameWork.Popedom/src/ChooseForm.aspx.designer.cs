//------------------------------------------------------------------------------
// <自动生成>
//     此代码由工具生成。
//
//     对此文件的更改可能会导致不正确的行为，并且如果
//     重新生成代码，这些更改将会丢失。
// </自动生成>
//------------------------------------------------------------------------------

namespace FrameWork.Popedom {

    public partial class ChooseForm {

        /// <summary>
        /// Dd_Modul 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList Dd_Modul;

        /// <summary>
        /// Gpn_Form 控件。
        /// </summary>
        protected global::NormeZa.Web.Pagination.GcPagination Gpn_Form;

        /// <summary>
        /// Gcg_Form 控件。
        /// </summary>
        protected global::NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_Form;

        /// <summary>
        /// Tb_Query 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox Tb_Query;

        /// <summary>
        /// Lab_OK 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Label Lab_OK;
    }
}
