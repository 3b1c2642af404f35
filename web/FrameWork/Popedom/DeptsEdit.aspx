<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.DeptsEdit" %>
<html>
<head><title>部门信息</title></head>
<body style="font-size:12px">
<form id="FrmDeptsEdit" runat="server">
<asp:Label ID="Lab_DeptID" runat="server" Visible="false" />
<asp:Label ID="Lab_DisplayType" runat="server" Visible="false" />
<table cellpadding="3">
	<tr><th colspan="2" align="left">部门信息</th></tr>
	<tr><td>上级部门:</td><td><asp:TextBox ID="Tb_ParentID" runat="server" ReadOnly="true" Width="60" /> <asp:TextBox ID="Tb_ParentName" runat="server" ReadOnly="true" /></td></tr>
	<tr><td>部门编号:</td><td><asp:TextBox ID="Tb_DeptID" runat="server" MaxLength="10" /></td></tr>
	<tr><td>部门名称:</td><td><asp:TextBox ID="Tb_DeptName" runat="server" MaxLength="50" /></td></tr>
	<tr><td>备注:</td><td><asp:TextBox ID="Tb_Remarks" runat="server" MaxLength="200" Width="300" /></td></tr>
	<tr><td></td><td>
		<asp:Button ID="Btn_Save" runat="server" Text="保存" OnClick="Btn_Save_Click" />
		<input type="button" value="返回" onclick="history.back()">
	</td></tr>
</table>
</form>
</body>
</html>
