<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.MenusEdit" %>
<html>
<head>
<title>菜单信息</title>
<script type="text/javascript">
// Opens a picker; its confirmSelect hands the chosen value to back(value).
function pick(url, back) {
	window.pickBack = back;
	window.open(url, 'pick', 'width=560,height=480,scrollbars=yes,resizable=yes');
}
// ChooseMenu answers "ParentID,ParentName,Depth,NewMenuID".
function chooseMenu(v) {
	var a = v.split(',');
	if (a.length < 4) return;
	document.getElementById('Tb_ParentID').value = a[0];
	document.getElementById('Tb_ParentName').value = a[1];
	document.getElementById('Tb_Depth').value = a[2];
	if (!document.getElementById('Tb_MenuID').readOnly) document.getElementById('Tb_MenuID').value = a[3];
}
</script>
</head>
<body style="font-size:12px">
<form id="FrmMenusEdit" runat="server">
<asp:Label ID="Lab_MenuID" runat="server" Visible="false" />
<asp:Label ID="Lab_DisplayType" runat="server" Visible="false" />
<table cellpadding="3">
	<tr><th colspan="2" align="left">菜单信息</th></tr>
	<tr><td>上级菜单:</td><td><asp:TextBox ID="Tb_ParentID" runat="server" Width="60" /> <asp:TextBox ID="Tb_ParentName" runat="server" />
		<input type="button" value="选择" onclick="pick('ChooseMenu.aspx', chooseMenu)">
		<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="Tb_ParentID" ErrorMessage="请选择上级菜单!" /></td></tr>
	<tr><td>层次:</td><td><asp:TextBox ID="Tb_Depth" runat="server" MaxLength="1" Width="30" /></td></tr>
	<tr><td>菜单编号:</td><td><asp:TextBox ID="Tb_MenuID" runat="server" MaxLength="5" />
		<asp:RequiredFieldValidator ID="Rfv_MenuID" runat="server" ControlToValidate="Tb_MenuID" ErrorMessage="请输入菜单编号!" /></td></tr>
	<tr><td>菜单名称:</td><td><asp:TextBox ID="Tb_Context" runat="server" MaxLength="50" />
		<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="Tb_Context" ErrorMessage="请输入菜单名称!" /></td></tr>
	<tr><td>URL:</td><td><asp:TextBox ID="Tb_URL" runat="server" MaxLength="200" Width="300" /></td></tr>
	<tr><td>功能代码:</td><td><asp:TextBox ID="Tb_FormName" runat="server" MaxLength="200" Width="300" /></td></tr>
	<tr><td></td><td>
		<asp:Button ID="Btn_Save" runat="server" Text="保存" OnClick="Btn_Save_Click" />
		<input type="button" value="返回" onclick="location.href='QueryMenus.aspx'">
	</td></tr>
</table>
</form>
</body>
</html>
