<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.UsersAddMenu" %>
<html>
<head>
<title>用户附加菜单</title>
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
<form id="FrmUsersAddMenu" runat="server">
<asp:Label ID="Lab_UserID" runat="server" Visible="false" />
<asp:Label ID="Lab_MenuID" runat="server" Visible="false" />
<asp:Label ID="Lab_DisplayType" runat="server" Visible="false" />
<table cellpadding="3">
	<tr><th colspan="2" align="left">用户附加菜单</th></tr>
	<tr><td>用户:</td><td><asp:TextBox ID="Tb_UserID" runat="server" ReadOnly="true" Width="80" /> <asp:TextBox ID="Tb_UserName" runat="server" ReadOnly="true" />
		<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="Tb_UserID" ErrorMessage="没有用户!" /></td></tr>
	<tr><td>菜单编号:</td><td><asp:TextBox ID="Tb_MenuID" runat="server" Width="80" />
		<input type="button" value="选择菜单" onclick="pick('ChooseTree.aspx', chooseTree)">
		<asp:RequiredFieldValidator ID="Rfv_MenuID" runat="server" ControlToValidate="Tb_MenuID" ErrorMessage="请选择菜单!" /></td></tr>
	<tr><td>URL:</td><td><asp:TextBox ID="Tb_URL" runat="server" Width="300" />
		<asp:RequiredFieldValidator ID="Requiredfieldvalidator2" runat="server" ControlToValidate="Tb_URL" ErrorMessage="请选择菜单!" /></td></tr>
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
