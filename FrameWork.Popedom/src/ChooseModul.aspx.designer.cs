//------------------------------------------------------------------------------
// <自动生成>
//     此代码由工具生成。
//
//     对此文件的更改可能会导致不正确的行为，并且如果
//     重新生成代码，这些更改将会丢失。
// </自动生成>
//------------------------------------------------------------------------------

namespace FrameWork.Popedom {

    public partial class ChooseModul {

        /// <summary>
        /// Gcg_Modul 控件。
        /// </summary>
        protected global::NormeZa.Web.ChooseDbGrid.GcChooseDbGrid Gcg_Modul;

        /// <summary>
        /// Lab_OK 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Label Lab_OK;
    }
}
