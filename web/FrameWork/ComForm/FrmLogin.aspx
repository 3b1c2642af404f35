<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.CommForm.FrmLogin" ClientTarget="uplevel" %>
<html>
<head>
<title>企业电子文档库系统 - 登录</title>
<script type="text/javascript" src="../../Script/FileManage.js"></script>
</head>
<body>
<form id="FrmLogin" runat="server">
<table align="center" cellpadding="4" style="margin-top:120px;border:1px solid #8ca0c8">
	<tr><th colspan="3" bgcolor="#e3e8f2">企业电子文档库系统</th></tr>
	<tr>
		<td>用户帐号:</td>
		<td><asp:TextBox ID="Tb_UserID" runat="server" Width="150" /></td>
		<td><asp:RequiredFieldValidator ID="Rfv_UserID" runat="server" ControlToValidate="Tb_UserID" ErrorMessage="请输入用户帐号!" /></td>
	</tr>
	<tr>
		<td>用户密码:</td>
		<td><asp:TextBox ID="Tb_PassWord" runat="server" TextMode="Password" Width="150" /></td>
		<td><asp:RequiredFieldValidator ID="Rfv_Pw" runat="server" ControlToValidate="Tb_PassWord" ErrorMessage="请输入用户密码!" /></td>
	</tr>
	<tr>
		<td></td>
		<td>
			<asp:ImageButton ID="ImgBtn_OK" runat="server" ImageUrl="~/FrameWork/ComForm/CommImage/login.gif" AlternateText="登录" ToolTip="登录"
				OnClientClick="if (!Page_ClientValidate('')) return false;" />
			<label for="ImgBtn_OK" style="border:2px outset #eee;background:#d4d0c8;padding:1px 14px;cursor:pointer">登录</label>
			&nbsp;<a href="../CommForm/frmChangePw.aspx">修改密码</a>
		</td>
		<td></td>
	</tr>
</table>
<asp:Label ID="Lab_IsClose" runat="server" style="display:none" />
<asp:Label ID="Lab_OK" runat="server" />
</form>
</body>
</html>
