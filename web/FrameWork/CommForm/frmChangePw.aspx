<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.CommForm.FrmChangePW" ClientTarget="uplevel" %>
<html>
<head><title>修改密码</title></head>
<body>
<form id="FrmChangePW" runat="server">
<asp:TextBox ID="Tb_IsClose" runat="server" style="display:none" />
<table align="center" cellpadding="4" style="margin-top:60px;border:1px solid #8ca0c8">
	<tr><th colspan="3" bgcolor="#e3e8f2">修改密码</th></tr>
	<tr>
		<td>用户帐号:</td>
		<td><asp:TextBox ID="Tb_UserID" runat="server" Width="150" /></td>
		<td><asp:RequiredFieldValidator ID="Rfv_UserID" runat="server" ControlToValidate="Tb_UserID" ErrorMessage="请输入用户帐号!" /></td>
	</tr>
	<tr>
		<td>原密码:</td>
		<td><asp:TextBox ID="Tb_BPW" runat="server" TextMode="Password" Width="150" /></td>
		<td><asp:RequiredFieldValidator ID="Rfv_BPW" runat="server" ControlToValidate="Tb_BPW" ErrorMessage="请输入原密码!" /></td>
	</tr>
	<tr>
		<td>新密码:</td>
		<td><asp:TextBox ID="Tb_NPW" runat="server" TextMode="Password" Width="150" /></td>
		<td><asp:RequiredFieldValidator ID="Rfv_NPW" runat="server" ControlToValidate="Tb_NPW" ErrorMessage="请输入新密码!" /></td>
	</tr>
	<tr>
		<td>确认新密码:</td>
		<td><asp:TextBox ID="Tb_JPW" runat="server" TextMode="Password" Width="150" /></td>
		<td><asp:RequiredFieldValidator ID="Rfv_JPW" runat="server" ControlToValidate="Tb_JPW" ErrorMessage="请确认新密码!" Display="Dynamic" />
			<asp:CompareValidator ID="Cv_BJ" runat="server" ControlToValidate="Tb_JPW" ControlToCompare="Tb_NPW" ErrorMessage="两次输入的新密码不一致!" Display="Dynamic" /></td>
	</tr>
	<tr><td></td><td colspan="2"><asp:Button ID="Btn_OK" runat="server" Text="确定" OnClick="Btn_OK_Click" /></td></tr>
</table>
</form>
</body>
</html>
