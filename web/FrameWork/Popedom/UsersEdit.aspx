<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.UsersEdit" %>
<html>
<head>
<title>用户信息</title>
<script type="text/javascript">
// Opens a picker; its confirmSelect hands the chosen value to back(value).
function pick(url, back) {
	window.pickBack = back;
	window.open(url, "pick", "width=560,height=480,scrollbars=yes,resizable=yes");
}
function setValue(id, value) { document.getElementById(id).value = value; }
// The two-part answers ("code,name" of ChooseRole and ChooseDict, ids and names of CheRadioDept) fill a code box and a name box.
function fill(codeBox, nameBox) {
	return function (code, name) {
		if (name === undefined) { var a = code.split(','); code = a[0]; name = a.slice(1).join(','); }
		if (!code) return;
		setValue(codeBox, code);
		setValue(nameBox, name);
	};
}
</script>
</head>
<body style="font-size:12px">
<form id="FrmUsersEdit" runat="server">
<asp:Label ID="Lab_UserID" runat="server" Visible="false" />
<asp:Label ID="Lab_DisplayType" runat="server" Visible="false" />
<table cellpadding="3">
	<tr><th colspan="2" align="left">用户信息</th></tr>
	<tr><td>用户帐号:</td><td><asp:TextBox ID="Tb_UserID" runat="server" MaxLength="20" />
		<asp:RequiredFieldValidator ID="Rfv_FormName" runat="server" ControlToValidate="Tb_UserID" ErrorMessage="请输入用户帐号!" Display="Dynamic" />
		<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="Tb_UserID" ValidationExpression="[A-Za-z0-9_]+" ErrorMessage="用户帐号只能是字母、数字!" Display="Dynamic" /></td></tr>
	<tr><td>用户名称:</td><td><asp:TextBox ID="Tb_UserName" runat="server" MaxLength="50" />
		<asp:RequiredFieldValidator ID="Requiredfieldvalidator1" runat="server" ControlToValidate="Tb_UserName" ErrorMessage="请输入用户名称!" /></td></tr>
	<tr><td>系统编号:</td><td><asp:TextBox ID="Tb_SysID" runat="server" ReadOnly="true" Width="60" /> (增加时自动生成)</td></tr>
	<tr><td>部门:</td><td><asp:TextBox ID="Tb_DepartNo" runat="server" Width="60" /> <asp:TextBox ID="Tb_DepartName" runat="server" />
		<input type="button" value="选择" onclick="pick('../CommForm/CheRadioDept.aspx?pChooseDept=' + encodeURIComponent(document.getElementById('Tb_DepartNo').value), fill('Tb_DepartNo', 'Tb_DepartName'))">
		<asp:RequiredFieldValidator ID="Requiredfieldvalidator6" runat="server" ControlToValidate="Tb_DepartNo" ErrorMessage="请选择部门!" /></td></tr>
	<tr><td>职务:</td><td><asp:TextBox ID="Tb_PositionNo" runat="server" Width="60" /> <asp:TextBox ID="Tb_PositionName" runat="server" />
		<input type="button" value="选择" onclick="pick('../CommForm/ChooseDict.aspx?pDictType=02', fill('Tb_PositionNo', 'Tb_PositionName'))">
		<asp:RequiredFieldValidator ID="Requiredfieldvalidator5" runat="server" ControlToValidate="Tb_PositionNo" ErrorMessage="请选择职务!" /></td></tr>
	<tr><td>角色:</td><td><asp:TextBox ID="Tb_RoleCode" runat="server" Width="60" /> <asp:TextBox ID="Tb_RoleName" runat="server" />
		<input type="button" value="选择" onclick="pick('ChooseRole.aspx', fill('Tb_RoleCode', 'Tb_RoleName'))">
		<asp:RequiredFieldValidator ID="Requiredfieldvalidator3" runat="server" ControlToValidate="Tb_RoleCode" ErrorMessage="请选择角色!" Display="Dynamic" />
		<asp:RequiredFieldValidator ID="Requiredfieldvalidator4" runat="server" ControlToValidate="Tb_RoleName" ErrorMessage="*" Display="Dynamic" /></td></tr>
	<tr><td>密码:</td><td><asp:TextBox ID="Tb_Password" runat="server" TextMode="Password" MaxLength="50" />
		<asp:RequiredFieldValidator ID="Requiredfieldvalidator2" runat="server" ControlToValidate="Tb_Password" ErrorMessage="请输入密码!" /></td></tr>
	<tr><td>有效:</td><td><asp:CheckBox ID="Cb_Visible" runat="server" Checked="true" /></td></tr>
	<tr><td>备注:</td><td><asp:TextBox ID="Tb_Remarks" runat="server" MaxLength="200" Width="300" /></td></tr>
	<tr><td></td><td>
		<asp:Button ID="Btn_Save" runat="server" Text="保存" OnClick="Btn_Save_Click" />
		<input type="button" value="返回" onclick="location.href='QueryUserPopedom.aspx?pID=0&amp;pDisplayType=0'">
	</td></tr>
</table>
</form>
</body>
</html>
