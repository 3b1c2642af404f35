<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork_CommForm_About" %>
<html>
<head><title>关于系统</title></head>
<body>
<form id="FrmAbout" runat="server">
<table align="center" cellpadding="4" style="margin-top:40px;border:1px solid #8ca0c8">
	<tr><th bgcolor="#e3e8f2">企业电子文档库系统</th></tr>
	<tr><td>本机校验码: <asp:TextBox ID="Tb_VerifyCode" runat="server" ReadOnly="true" Width="300" /></td></tr>
</table>
<table id="Tab_Reg" runat="server" align="center" cellpadding="4" style="margin-top:10px;border:1px solid #8ca0c8">
	<tr><th colspan="2" bgcolor="#e3e8f2">软件未注册</th></tr>
	<tr><td>注册码:</td><td><asp:TextBox ID="Tb_RegCode" runat="server" Width="300" /> <asp:Button ID="Btn_Reg" runat="server" Text="注册" OnClick="Btn_Reg_Click" /></td></tr>
	<tr><td>公司名称:</td><td><asp:TextBox ID="Tb_CompName" runat="server" Width="300" /> <asp:Button ID="Btn_ApplyReg" runat="server" Text="申请注册码" OnClick="Btn_ApplyReg_Click" /></td></tr>
	<tr><td colspan="2">把公司名称与本机校验码发送给软件供应商以申请注册码。</td></tr>
</table>
<table id="Tab_RegInf" runat="server" align="center" cellpadding="4" style="margin-top:10px;border:1px solid #8ca0c8">
	<tr><th bgcolor="#e3e8f2">软件已注册</th></tr>
</table>
</form>
</body>
</html>
