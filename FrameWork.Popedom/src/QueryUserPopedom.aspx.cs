/*
 * Shows one of two panels, chosen by pDisplayType: a searchable list of users with their role
 * names, or one user's details with paged grids of that user's extra form permissions and
 * menu-tree rights. Page_Load applies page rights on every request. On the first request it stores
 * the user id in Lab_IDValue, which later handlers reuse to filter queries and build links. Add
 * and modify buttons open the matching edit page. Delete buttons read the selected grid row, call
 * a PdmClass delete method, report its result and rebind the affected grid.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using GcPopedom;
using NormeZa.Web.ChooseDbGrid;
using NormeZa.Web.Pagination;
namespace FrameWork.Popedom
{
    public partial class QueryUserPopedom : BasePageClass.BasePage, System.Web.SessionState.IRequiresSessionState
    {       
        /// <summary>
        /// Created fresh on each request and filled only on the first load of the detail panel,
        /// where its values are copied into the detail text boxes.
        /// </summary>
        GcPopedom.PdmClassStructuralClass.UserListInf dUserlist=new GcPopedom.PdmClassStructuralClass.UserListInf();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before the postback check, so page rights are applied on every request;
            // Session["UserID"] must be set or the ToString call throws.
            PdmClass.PageLoadPopedom(Page.Controls, "../Popedom/QueryUserPopedom.aspx", this.Session["UserID"].ToString());

            if (!IsPostBack)
            {
                // A missing pID becomes "0", which UserDataSetBind treats as all users; the value
                // is HTML-encoded before it is stored, and each SQL string below doubles its
                // single quotes.
                Lab_IDValue.Text = Request.QueryString["pID"] == null ? "0" : HttpUtility.HtmlEncode(Request.QueryString["pID"].ToString());
                string lDisplayType = Request.QueryString["pDisplayType"] == null ? "0" : Request.QueryString["pDisplayType"].ToString();

                // Mode "0" shows only the user list; any other value, not just "1", shows the
                // detail panel for the user in pID.
                if (lDisplayType == "0")
                {
                    //角色用户树型菜单
                    Pnl_RoleList.Visible = true;
                    Pnl_PdmList.Visible = false;

                    UserDataSetBind();
                }
                else
                {
                    //增加权限
                    Pnl_RoleList.Visible = false;
                    Pnl_PdmList.Visible = true;

                    //统计要显示的记录行数
                    Gpn_UserPdmList.RecordCount = Convert.ToInt32(PdmClass.GetQueryValue
                                        ("select count(1) as Total from Pdm_UserID pu ,Pdm_AddPopedom pap where  pu.UserID=pap.UserID and pu.UserID='" + Lab_IDValue.Text.Replace("'", "''") + "'"));

                    // Both pager totals are set before the bind calls because PopedomDataSetBind
                    // and MenuTreeDataSetBind print these pagers' RecordCount and PageCount; each
                    // count uses the same joins and user filter as its grid query.
                    Gpn_UserTree.RecordCount = Convert.ToInt32(PdmClass.GetQueryValue
                                        ("select count(1) as Total  from  Pdm_AddMenu mu,Pdm_MenuTree mt,Pdm_UserID pu where mu.MenuID=mt.MenuID and mu.UserID=pu.UserID and pu.UserID='" + Lab_IDValue.Text.Replace("'", "''") + "'"));

                    PopedomDataSetBind();
                    MenuTreeDataSetBind();

                    dUserlist = PdmClass.GetUserListInf(Lab_IDValue.Text);
                    Tb_UserID.Text = dUserlist.pUserID;
                    Tb_UserName.Text =dUserlist.pUserName;
                    Tb_SysID.Text= dUserlist.pSysID;
                    Tb_DepartNo.Text = dUserlist.pDepartNo;
                    Tb_DepartName.Text = dUserlist.pDepartName;
                    Tb_PositionNo.Text=dUserlist.pPositionNo;
                    Tb_PositionName.Text = dUserlist.pPositionName;
                    Tb_RoleCode.Text = dUserlist.pRoleCode;
                    Tb_RoleName.Text=dUserlist.pRoleName;
                    Tb_Password.Text=dUserlist.pPassWord;
                    Tb_Remarks.Text=dUserlist.pRemarks;

                    // Only the exact string "True" counts as enabled; "true", an empty value or
                    // anything else shows the invalid status.
                    if (dUserlist.pEnable == "True")
                    {
                        Tb_Enable.Text = "状态有效";
                    }
                    else
                    {
                        Tb_Enable.Text = "状态无效";
                    }
                }

                // Returning the confirm result from onclick cancels the postback when the user
                // declines, so the delete handlers run only after confirmation.
                Btn_DelUser.Attributes.Add("onclick", "return confirm('你确定要删除所选择的用户信息吗?');");
                Btn_DelUser1.Attributes.Add("onclick", "return confirm('你确定要删除当前的用户信息吗?');");
                Btn_DelPdm.Attributes.Add("onclick", "return confirm('你确定要删除所选择的附加权限信息吗?');");
                Btn_TreeDel.Attributes.Add("onclick", "return confirm('你确定要删除当前的用户操作菜单树的权限信息吗?');");
            }
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
        }

        /// <summary>
        /// 角色用户树型菜单
        /// </summary>
        private void UserDataSetBind()
        {
            // The left join keeps users with no role row, whose RoleName is then null, while a
            // user with several roles appears once per role.
            string sqlStr = "select pu.*,pr.RoleName from Pdm_UserID pu left join (select pur.*,prl.RoleName from Pdm_UserRoles pur,Pdm_RoleList prl where pur.RoleCode=prl.RoleCode) pr on pu.UserID=pr.UserID ";

            //查询字段只能取下拉列表中已有的项
            string lQueryType = DdR_QueryIf.Items.FindByValue(DdR_QueryIf.SelectedValue) == null ? "" : DbR_QueryType.SelectedValue;

            //编号为0时,查询所有用户
            if (Lab_IDValue.Text == "0")
            {
                #region 查询所有用户

                // Example: column C, type "like" and text ab'c give " where C like('%ab''c%')",
                // and type "=" gives " where C='ab''c'"; any other type, including the empty one,
                // adds no WHERE clause and lists every user.
                switch (lQueryType)
                {
                    case "like":
                        sqlStr += " where " + DdR_QueryIf.SelectedValue + " like('%" + TbR_Query.Text.Replace("'", "''") + "%')";
                        break;
                    case "=":
                        sqlStr += " where " + DdR_QueryIf.SelectedValue + "='" + TbR_Query.Text.Replace("'", "''") + "'";
                        break;
                }
                #endregion
            }
            else
            {
                #region 查询指定编号的用户信息
                // With a specific id, the id condition is added together with the search
                // condition, and only when one of the two query types matches.
                switch (lQueryType)
                {
                    case "like":
                        sqlStr += " where  pu.UserID='" + Lab_IDValue.Text.Replace("'", "''") + "' and " + DdR_QueryIf.SelectedValue + " like('%" + TbR_Query.Text.Replace("'", "''") + "%')";
                        break;
                    case "=":
                        sqlStr += " where  pu.UserID='" + Lab_IDValue.Text.Replace("'", "''") + "' and " + DdR_QueryIf.SelectedValue + "='" + TbR_Query.Text.Replace("'", "''") + "'";
                        break;
                }
                #endregion
            }

            Gcg_UserList.DataSource = PdmClass.GetQueryDataSet(sqlStr);
            Gcg_UserList.DataBind();
        }

        /// <summary>
        /// 绑定权限分配列表
        /// </summary>
        private void PopedomDataSetBind()
        {
            // The pager's size and current index select the page, and the UserID condition limits
            // the rows to the user in Lab_IDValue, ordered by ID ascending.
            PdmClass.GetViewPagination(Gcg_UserPdmList, "select pu.UserName,pap.* from Pdm_UserID pu ,Pdm_AddPopedom pap where  pu.UserID=pap.UserID"
            , Gpn_UserPdmList.PageSize, Gpn_UserPdmList.CurrentPageIndex, "ID", "Asc", "*", @" UserID='" + Lab_IDValue.Text.Replace("'", "''") + "'", " order by ID");


            // The first line assigns and the next two append, so each bind rebuilds the info text
            // instead of adding to the previous one.
            Gpn_UserPdmList.CustomInfoText = "记录总数：<font color=\"blue\"><b>" + Gpn_UserPdmList.RecordCount.ToString() + "</b></font>";
            Gpn_UserPdmList.CustomInfoText += " 总页数：<font color=\"blue\"><b>" + Gpn_UserPdmList.PageCount.ToString() + "</b></font>";
            Gpn_UserPdmList.CustomInfoText += " 当前页：<font color=\"red\"><b>" + Gpn_UserPdmList.CurrentPageIndex.ToString() + "</b></font>";
        }

        /// <summary>
        /// 绘制操作菜单树
        /// </summary>
        private void MenuTreeDataSetBind()
        {
            // Follows the same pattern as PopedomDataSetBind for the user's menu-tree rights,
            // joining each right to its menu entry for URL and form name.
            PdmClass.GetViewPagination(Gcg_UserTree, "select mu.*,mt.URL,mt.FormName,pu.UserName from Pdm_AddMenu mu,Pdm_MenuTree mt,Pdm_UserID pu where mu.MenuID=mt.MenuID and mu.UserID=pu.UserID "
            , Gpn_UserTree.PageSize, Gpn_UserTree.CurrentPageIndex, "ID", "Asc", "*", @"UserID='" + Lab_IDValue.Text.Replace("'", "''") + "'", " order by ID");

            Gpn_UserTree.CustomInfoText = "记录总数：<font color=\"blue\"><b>" + Gpn_UserTree.RecordCount.ToString() + "</b></font>";
            Gpn_UserTree.CustomInfoText += " 总页数：<font color=\"blue\"><b>" + Gpn_UserTree.PageCount.ToString() + "</b></font>";
            Gpn_UserTree.CustomInfoText += " 当前页：<font color=\"red\"><b>" + Gpn_UserTree.CurrentPageIndex.ToString() + "</b></font>";
        }

        #region 角色用户树型菜单

        /// <summary>
        /// 增加新用户
        /// </summary>
        protected void Btn_AddUser_Click(object sender, EventArgs e)
        {
            string pMessage = "UsersEdit.aspx?pUserID=0&pDisplayType=1";
            FunClass.OpenPage(Page, pMessage);
        }

        /// <summary>
        /// 删除标记的用户
        /// </summary>
        protected void Btn_DelUser_Click(object sender, EventArgs e)
        {
            // The value from column "1" of the selected row is treated as the user id. The checks
            // run in order: the signed-in user and ADMINSYS are refused first, compared
            // case-insensitively, and only then is an empty result reported as no selection.
            string lReturn=FunClass.GetRadioLYDBGrid(Gcg_UserList, "1");
            if (lReturn.ToUpper() == this.Session["UserID"].ToString().ToUpper())
            {
                FunClass.ShowMessage(Page, "现在操作的用户是不能删除!");
            }
            else if (lReturn.ToUpper() == "ADMINSYS")
            {
                FunClass.ShowMessage(Page, "系统超级用户是不能删除!");
            }
            else if (lReturn.Trim() == "")
            {
                FunClass.ShowMessage(Page, "没有选择要删除的用户信息!");
            }
            else
            {
                // 1 reports success and 0 failure; any other return value shows no message, but
                // the list is rebound in every case so it reflects the current rows.
                int lDelValue = PdmClass.DelUsers(lReturn);
                if (lDelValue == 1)
                {
                    FunClass.ShowMessage(Page, "删除用户信息成功!");
                }
                else if (lDelValue == 0)
                {
                    FunClass.ShowMessage(Page, "删除用户信息失败!");
                }
                UserDataSetBind();
            }
        }

        /// <summary>
        /// 修改选择的用户信息
        /// </summary>
        protected void Btn_ModUser_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only result counts as no selection.
            string lReturn = FunClass.GetRadioLYDBGrid(Gcg_UserList, "1");
            if (lReturn.Trim() == "")
            {
                FunClass.ShowMessage(Page, "没有选择要修改的用户信息!");
            }
            else
            {
                string pMessage = "UsersEdit.aspx?pUserID=" + lReturn + "&pDisplayType=2";
                FunClass.OpenPage(Page, pMessage);
            }
        }
        #endregion

        #region 增加权限分配

        #region 用户基本信息
        /// <summary>
        /// 删除当前的用户信息
        /// </summary>
        protected void Btn_DelUser1_Click(object sender, EventArgs e)
        {
            // Applies the same checks as Btn_DelUser_Click, but takes the id from the detail
            // panel's text box instead of from a grid selection.
            string lReturn = Tb_UserID.Text;
            if (lReturn.ToUpper() == this.Session["UserID"].ToString().ToUpper())
            {
                FunClass.ShowMessage(Page, "现在操作的用户是不能删除!");
            }
            else if (lReturn.ToUpper() == "ADMINSYS")
            {
                FunClass.ShowMessage(Page, "系统超级用户是不能删除!");
            }
            else if (lReturn.Trim() == "")
            {
                FunClass.ShowMessage(Page, "没有选择要删除的用户信息!");
            }
            else
            {
                int lDelValue = PdmClass.DelUsers(lReturn);
                if (lDelValue == 1)
                {
                    FunClass.ShowMessage(Page, "删除用户信息成功!");
                }
                else if (lDelValue == 0)
                {
                    FunClass.ShowMessage(Page, "删除用户信息失败!");
                }
                UserDataSetBind();
            }
        }

        /// <summary>
        /// 修改选择的用户信息
        /// </summary>
        protected void Btn_ModUser1_Click(object sender, EventArgs e)
        {
            string lReturn = Tb_UserID.Text;
            if (lReturn == "")
            {
                FunClass.ShowMessage(Page, "没有选择要修改的用户信息!");
            }
            else
            {
                string pMessage = "UsersEdit.aspx?pUserID=" + lReturn + "&pDisplayType=2";
                FunClass.OpenPage(Page, pMessage);
            }
        }
        #endregion
        #region 用户附加权限分配

        /// <summary>
        /// 增加附加权限分配
        /// </summary>
        protected void Btn_AddPdm_Click(object sender, EventArgs e)
        {
            string pMessage = "UsersAddPdm.aspx?pUserID=" + Lab_IDValue.Text + "&pFormName=0&pDisplayType=1";
            FunClass.OpenPage(Page, pMessage);
        }

        /// <summary>
        /// 删除标记的权限分配信息
        /// </summary>
        protected void Btn_DelPdm_Click(object sender, EventArgs e)
        {
            string lUserID = "";
            string lFormName = "";

            // The code expects two cell values joined by '|' and splits them into the user id and
            // the form name; an empty result leaves both blank and falls through to the message.
            string lReturn = FunClass.GetRadioLYDBGrid(Gcg_UserPdmList, "1|3");
            if (lReturn.Trim() != "")
            {
                string[] strArray = lReturn.Split('|');
                lUserID = strArray[0].ToString();
                lFormName = strArray[1].ToString();
            }

            if (lUserID == "" || lFormName == "")
            {
                FunClass.ShowMessage(Page, "没有选择要删除的用户附加权限信息!");
            }
            else
            {
                // Deletion is keyed on both user id and form name, and the return codes are
                // handled as in Btn_DelUser_Click.
                int lDelValue = PdmClass.DelUserAddPdm(lUserID, lFormName);
                if (lDelValue == 1)
                {
                    FunClass.ShowMessage(Page, "删除用户附加权限信息成功!");
                }
                else if (lDelValue == 0)
                {
                    FunClass.ShowMessage(Page, "删除用户附加权限信息失败!");
                }

                PopedomDataSetBind();

                // After the rebind, a script block calling showtab(1,2,2) is written into the
                // returned page; the menu-tree delete writes showtab(1,3,3) instead.
                Lab_Script.Text = "<script>showtab(1,2,2);</script>";
            }
        }

        /// <summary>
        /// 修改选择的权限分配信息
        /// </summary>
        protected void Btn_ModPdm_Click(object sender, EventArgs e)
        {
            string lUserID = "";
            string lFormName = "";

            string lReturn=FunClass.GetRadioLYDBGrid(Gcg_UserPdmList, "1|3");
            if (lReturn.Trim() != "")
            {
                string[] strArray = lReturn.Split('|');
                lUserID = strArray[0].ToString();
                lFormName = strArray[1].ToString();
            }

            if(lUserID=="" || lFormName=="")
            {
                FunClass.ShowMessage(Page, "没有选择要修改的用户附加权限信息!");
            }
            else
            {
                string pMessage = "UsersAddPdm.aspx?pUserID=" + lUserID + "&pFormName=" + lFormName + "&pDisplayType=2";
                FunClass.OpenPage(Page, pMessage);
            }           
        }
        #endregion

        #region 菜单树操作权限分配

        /// <summary>
        /// 增加操作菜单树
        /// </summary>
        protected void Btn_TreeAdd_Click(object sender, EventArgs e)
        {
            string pMessage = "UsersAddMenu.aspx?pUserID=" + Lab_IDValue.Text + "&pMenuID=0&pDisplayType=1";
            FunClass.OpenPage(Page, pMessage);
        }

        /// <summary>
        /// 删除标记的操作菜单树
        /// </summary>
        protected void Btn_TreeDel_Click(object sender, EventArgs e)
        {
            string lUserID = "";
            string lMenuID = "";

            // Reads the same two columns as Btn_DelPdm_Click, but the second value is used as the
            // menu id.
            string lReturn = FunClass.GetRadioLYDBGrid(Gcg_UserTree, "1|3");
            if (lReturn.Trim() != "")
            {
                string[] strArray = lReturn.Split('|');
                lUserID = strArray[0].ToString();
                lMenuID = strArray[1].ToString();
            }

            if (lUserID == "" || lMenuID == "")
            {
                FunClass.ShowMessage(Page, "没有选择要删除的用户控制的菜单树信息!");
            }
            else
            {
                // The row is keyed on user id and menu id, and only the menu-tree grid is rebound
                // afterwards.
                int lDelValue = PdmClass.DelUserAddMenuInfo(lUserID, lMenuID);
                if (lDelValue == 1)
                {
                    FunClass.ShowMessage(Page, "删除用户控制的菜单树信息成功!");
                }
                else if (lDelValue == 0)
                {
                    FunClass.ShowMessage(Page, "删除用户控制的菜单树信息失败!");
                }

                MenuTreeDataSetBind();

                Lab_Script.Text = "<script>showtab(1,3,3);</script>";
            }
        }

        /// <summary>
        /// 修改标记的操作菜单树
        /// </summary>
        protected void Btn_TreeMod_Click(object sender, EventArgs e)
        {
            string lUserID = "";
            string lMenuID = "";

            // A selected row is required; as in Btn_TreeDel_Click, its two values become pUserID
            // and pMenuID in the edit link.
            string lReturn =FunClass.GetRadioLYDBGrid(Gcg_UserTree, "1|3");
            if (lReturn.Trim() != "")
            {
                string[] strArray = lReturn.Split('|');
                lUserID = strArray[0].ToString();
                lMenuID = strArray[1].ToString();
            }

            if (lUserID == "" || lMenuID == "")
            {
                FunClass.ShowMessage(Page, "没有选择要修改的用户控制的菜单树信息!");
            }
            else
            {
                string pMessage = "UsersAddMenu.aspx?pUserID=" + lUserID + "&pMenuID=" + lMenuID + "&pDisplayType=2";
                FunClass.OpenPage(Page, pMessage);
            }
        }
        #endregion
        #endregion
    }
}
