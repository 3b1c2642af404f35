<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.ButtonsEdit" %>
<html>
<head><title>屏幕按钮</title></head>
<body style="font-size:12px">
<form id="FrmButtonsEdit" runat="server">
<asp:Label ID="Lab_ActionCode" runat="server" Visible="false" />
<asp:Label ID="Lab_DisplayType" runat="server" Visible="false" />
<table cellpadding="3">
	<tr><th colspan="2" align="left">屏幕按钮</th></tr>
	<tr><td>功能代码:</td><td><asp:TextBox ID="Tb_FormName" runat="server" ReadOnly="true" Width="300" />
		<asp:RequiredFieldValidator ID="Rfv_FormName" runat="server" ControlToValidate="Tb_FormName" ErrorMessage="没有屏幕!" /></td></tr>
	<tr><td>屏幕名称:</td><td><asp:TextBox ID="Tb_FormCaption" runat="server" ReadOnly="true" />
		<asp:RequiredFieldValidator ID="Rfv_FormCaption" runat="server" ControlToValidate="Tb_FormCaption" ErrorMessage="没有屏幕名称!" /></td></tr>
	<tr><td>按钮编号:</td><td><asp:TextBox ID="Tb_ActionCode" runat="server" MaxLength="2" Width="40" /> (1-40, 按钮的 CommandArgument)
		<asp:RequiredFieldValidator ID="Rfv_ActionCode" runat="server" ControlToValidate="Tb_ActionCode" ErrorMessage="请输入按钮编号!" /></td></tr>
	<tr><td>按钮名称:</td><td><asp:TextBox ID="Tb_ActionName" runat="server" MaxLength="50" />
		<asp:RequiredFieldValidator ID="Rfv_ActionName" runat="server" ControlToValidate="Tb_ActionName" ErrorMessage="请输入按钮名称!" /></td></tr>
	<tr><td>备注:</td><td><asp:TextBox ID="Tb_Remarks" runat="server" MaxLength="200" Width="300" /></td></tr>
	<tr><td></td><td>
		<asp:Button ID="Btn_Save" runat="server" Text="保存" OnClick="Btn_Save_Click" />
		<input type="button" value="返回" onclick="history.back()">
	</td></tr>
</table>
</form>
</body>
</html>
