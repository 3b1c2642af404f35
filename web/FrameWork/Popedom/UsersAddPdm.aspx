<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.UsersAddPdm" %>
<html>
<head>
<title>用户附加权限</title>
<script type="text/javascript">
// Opens a picker; its confirmSelect hands the chosen value to back(value).
function pick(url, back) {
	window.pickBack = back;
	window.open(url, "pick", "width=560,height=480,scrollbars=yes,resizable=yes");
}
function setValue(id, value) { document.getElementById(id).value = value; }
// ChooseForm answers "FormName,FormCaption"; the screen's buttons are then listed as check boxes.
function chooseForm(v) {
	var a = v.split(',');
	if (!a[0]) return;
	setValue('Tb_FormName', a[0]);
	setValue('Tb_FormCaption', a[1]);
	document.getElementById('Btn_SetPopedom').click();
}
</script>
</head>
<body style="font-size:12px">
<form id="FrmUsersAddPdm" runat="server">
<asp:Label ID="Lab_UserID" runat="server" Visible="false" />
<asp:Label ID="Lab_FormName" runat="server" Visible="false" />
<asp:Label ID="Lab_DisplayType" runat="server" Visible="false" />
<table cellpadding="3">
	<tr><th colspan="2" align="left">用户附加权限</th></tr>
	<tr><td>用户:</td><td><asp:TextBox ID="Tb_UserID" runat="server" ReadOnly="true" Width="80" />
		<asp:RequiredFieldValidator ID="Rfv_ActionCode" runat="server" ControlToValidate="Tb_UserID" ErrorMessage="没有用户!" />
		<asp:TextBox ID="Tb_UserName" runat="server" ReadOnly="true" />
		<asp:RequiredFieldValidator ID="Rfv_ActionName" runat="server" ControlToValidate="Tb_UserName" ErrorMessage="没有用户名称!" /></td></tr>
	<tr><td>功能代码:</td><td><asp:TextBox ID="Tb_FormName" runat="server" Width="300" />
		<input type="button" value="选择屏幕" onclick="pick('ChooseForm.aspx', chooseForm)">
		<asp:Button ID="Btn_SetPopedom" runat="server" Text="列出按钮" OnClick="SetPopedom_Click" CausesValidation="false" />
		<asp:RequiredFieldValidator ID="Rfv_FormName" runat="server" ControlToValidate="Tb_FormName" ErrorMessage="请选择屏幕!" /></td></tr>
	<tr><td>屏幕名称:</td><td><asp:TextBox ID="Tb_FormCaption" runat="server" />
		<asp:RequiredFieldValidator ID="Rfv_FormCaption" runat="server" ControlToValidate="Tb_FormCaption" ErrorMessage="请选择屏幕!" /></td></tr>
	<tr><td valign="top">禁用:</td><td><asp:CheckBoxList ID="Cbl_Popedom" runat="server" RepeatColumns="4" />
		(勾选"控制屏幕"则不能进入屏幕, 勾选按钮则按钮不可用)</td></tr>
	<tr><td></td><td>
		<asp:Button ID="Btn_Save" runat="server" Text="保存" OnClick="Btn_Save_Click" />
		<input type="button" value="返回" onclick="history.back()">
	</td></tr>
</table>
</form>
</body>
</html>
