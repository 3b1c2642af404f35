/*
 * Prepares a user-picking page: on first load it copies the selection mode and the already chosen
 * users from the query string into hidden fields.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GcPopedom.PopedomClass;
using GcPopedom.PdmClassStructuralClass;
using System.Security.Cryptography;
using ComFunction;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using ComputerList;
using Crypt;

public class FrameWork_CommForm_checheckuser : ChoosePageClass.ChoosePage
{
    protected HtmlInputHidden Hd_GetType;
    protected HtmlInputHidden Hd_UserID;
    protected System.Web.UI.WebControls.Label Lab_OK;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        // Postbacks skip this, keeping the posted hidden values.
        if (!this.Page.IsPostBack)
        {
            // Without pGetType the mode defaults to "one"; any value is lower-cased, so "ONE"
            // becomes "one".
            this.Hd_GetType.Value = (this.Request.QueryString["pGetType"] == null ? "One" : this.Request.QueryString["pGetType"].ToString()).ToLower();
            this.Hd_UserID.Value = (this.Request.QueryString["pChooseUser"] == null ? "" : this.Request.QueryString["pChooseUser"].ToString());
        }
    }
}
