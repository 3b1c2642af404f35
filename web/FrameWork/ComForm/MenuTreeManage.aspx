<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.ComForm.FrmMenuTree" %>
<html>
<head>
<title>MenuTreeManage</title>
<script type="text/javascript" src="../SubTreeView/TreeView.js"></script>
<script type="text/javascript">
// A menu item opens in mainframe; the title frame shows where it is (FrmTitle.aspx?FormName=<menu url>).
document.onclick = function (e) {
	var a = e.target.closest ? e.target.closest('a') : null;
	var title = parent.frames['titleframe'];
	if (a && a.target == 'mainframe' && title)
		title.location.href = 'FrmTitle.aspx?FormName=' + encodeURIComponent(a.getAttribute('href'));
};
</script>
</head>
<body style="margin:2px;background:#f5f7fb;font-size:12px">
<form id="FrmMenuTree" runat="server">
<asp:Label ID="Lab_Role" runat="server" />
<asp:ImageButton ID="ImgBtn_refresh" runat="server" ImageUrl="CommImage/refresh.gif" AlternateText="刷新" ToolTip="刷新菜单" />
<label for="ImgBtn_refresh" style="cursor:pointer;color:blue">刷新</label>
<hr>
<%= PdmClass.GetUserMenuTreeView(Session["UserID"] == null ? "" : Session["UserID"].ToString()) %>
</form>
</body>
</html>
