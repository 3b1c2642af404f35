<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.RolesTreeEdit" %>
<html>
<head>
<title>角色菜单</title>
<script type="text/javascript">
// Opens a picker; its confirmSelect hands the chosen value to back(value).
function pick(url, back) {
	window.pickBack = back;
	window.open(url, "pick", "width=560,height=480,scrollbars=yes,resizable=yes");
}
function setValue(id, value) { document.getElementById(id).value = value; }
// ChooseTree answers "MenuID,URL,FormName".
function chooseTree(v) {
	var a = v.split(',');
	if (!a[0]) return;
	setValue('Tb_MenuID', a[0]);
	setValue('Tb_URL', a[1]);
	setValue('Tb_FormName', a.slice(2).join(','));
}
</script>
</head>
<body style="font-size:12px">
<form id="FrmRolesTreeEdit" runat="server">
<asp:Label ID="Lab_RoleCode" runat="server" Visible="false" />
<asp:Label ID="Lab_MenuID" runat="server" Visible="false" />
<asp:Label ID="Lab_DisplayType" runat="server" Visible="false" />
<table cellpadding="3">
	<tr><th colspan="2" align="left">角色菜单</th></tr>
	<tr><td>角色:</td><td><asp:TextBox ID="Tb_RoleCode" runat="server" ReadOnly="true" Width="80" /> <asp:TextBox ID="Tb_RoleName" runat="server" ReadOnly="true" /></td></tr>
	<tr><td>菜单编号:</td><td><asp:TextBox ID="Tb_MenuID" runat="server" Width="80" />
		<input type="button" value="选择菜单" onclick="pick('ChooseTree.aspx', chooseTree)"></td></tr>
	<tr><td>URL:</td><td><asp:TextBox ID="Tb_URL" runat="server" Width="300" /></td></tr>
	<tr><td>功能代码:</td><td><asp:TextBox ID="Tb_FormName" runat="server" Width="300" /></td></tr>
	<tr><td>可见:</td><td><asp:CheckBox ID="Cb_Visible" runat="server" Checked="true" /></td></tr>
	<tr><td></td><td>
		<asp:Button ID="Btn_Save" runat="server" Text="保存" OnClick="Btn_Save_Click" />
		<input type="button" value="返回" onclick="history.back()">
	</td></tr>
</table>
</form>
</body>
</html>
