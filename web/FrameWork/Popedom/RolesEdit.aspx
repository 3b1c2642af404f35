<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.RolesEdit" %>
<html>
<head><title>角色信息</title></head>
<body style="font-size:12px">
<form id="FrmRolesEdit" runat="server">
<asp:Label ID="Lab_RoleCode" runat="server" Visible="false" />
<asp:Label ID="Lab_DisplayType" runat="server" Visible="false" />
<table cellpadding="3">
	<tr><th colspan="2" align="left">角色信息</th></tr>
	<tr><td>角色编号:</td><td><asp:TextBox ID="Tb_RoleCode" runat="server" MaxLength="20" />
		<asp:RequiredFieldValidator ID="Rfv_FormName" runat="server" ControlToValidate="Tb_RoleCode" ErrorMessage="请输入角色编号!" Display="Dynamic" />
		<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="Tb_RoleCode" ValidationExpression="[A-Za-z0-9_]+" ErrorMessage="角色编号只能是字母、数字!" Display="Dynamic" /></td></tr>
	<tr><td>角色名称:</td><td><asp:TextBox ID="Tb_RoleName" runat="server" MaxLength="50" />
		<asp:RequiredFieldValidator ID="Rfv_FormCaption" runat="server" ControlToValidate="Tb_RoleName" ErrorMessage="请输入角色名称!" /></td></tr>
	<tr><td>备注:</td><td><asp:TextBox ID="Tb_Remarks" runat="server" MaxLength="200" Width="300" /></td></tr>
	<tr><td></td><td>
		<asp:Button ID="Btn_Save" runat="server" Text="保存" OnClick="Btn_Save_Click" />
		<input type="button" value="返回" onclick="location.href='QueryRolePopedom.aspx?pID=0&amp;pDisplayType=0'">
	</td></tr>
</table>
</form>
</body>
</html>
