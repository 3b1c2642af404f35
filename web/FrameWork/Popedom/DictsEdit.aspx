<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.DictsEdit" %>
<html>
<head><title>数据字典</title></head>
<body style="font-size:12px">
<form id="FrmDictsEdit" runat="server">
<asp:Label ID="Lab_Code" runat="server" Visible="false" />
<asp:Label ID="Lab_DictName" runat="server" Visible="false" />
<asp:Label ID="Lab_DisplayType" runat="server" Visible="false" />
<table cellpadding="3">
	<tr><th colspan="2" align="left">数据字典</th></tr>
	<tr><td>字典类别:</td><td><asp:TextBox ID="Tb_DictName" runat="server" ReadOnly="true" /></td></tr>
	<tr><td>编号:</td><td><asp:TextBox ID="Tb_Code" runat="server" MaxLength="20" /></td></tr>
	<tr><td>名称:</td><td><asp:TextBox ID="Tb_Name" runat="server" MaxLength="50" /></td></tr>
	<tr><td>标记:</td><td>
		<asp:DropDownList ID="Dd_Flag" runat="server">
			<asp:ListItem Value="2">不能修改和删除</asp:ListItem>
			<asp:ListItem Value="1">不能删除</asp:ListItem>
			<asp:ListItem Value="0" Selected="True">可修改删除</asp:ListItem>
		</asp:DropDownList></td></tr>
	<tr><td>备注:</td><td><asp:TextBox ID="Tb_Remarks" runat="server" MaxLength="200" Width="300" /></td></tr>
	<tr><td></td><td>
		<asp:Button ID="Btn_Save" runat="server" Text="保存" OnClick="Btn_Save_Click" />
		<input type="button" value="返回" onclick="history.back()">
	</td></tr>
</table>
</form>
</body>
</html>
