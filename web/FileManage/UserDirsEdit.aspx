<%@ Page Language="C#" AutoEventWireup="true" Inherits="FileManage.UserDirsEdit" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>个人文档目录</title></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="Hd_DirID" runat="server" />
<input type="hidden" id="Hd_DisplayType" runat="server" />
<table cellspacing="0" cellpadding="3">
	<tr><td colspan="2"><b>个人文档目录</b></td></tr>
	<tr>
		<td>目录编号</td>
		<td><asp:TextBox ID="Tb_DirID" runat="server" ReadOnly="True" />
			<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="Tb_DirID" ErrorMessage="目录编号不能为空" Display="Dynamic" /></td>
	</tr>
	<tr>
		<td>父目录</td>
		<td><asp:TextBox ID="Tb_ParentName" runat="server" ReadOnly="True" />
			<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="Tb_ParentName" ErrorMessage="父目录不能为空" Display="Dynamic" /></td>
	</tr>
	<tr>
		<td>目录名称</td>
		<td><asp:TextBox ID="Tb_DirName" runat="server" MaxLength="50" />
			<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="Tb_DirName" ErrorMessage="目录名称不能为空" Display="Dynamic" /></td>
	</tr>
	<tr>
		<td>说明</td>
		<td><asp:TextBox ID="Tb_Remark" runat="server" TextMode="MultiLine" Rows="3" Columns="40" /></td>
	</tr>
	<tr>
		<td>创建人</td>
		<td><asp:TextBox ID="Tb_Creater" runat="server" ReadOnly="True" /> 创建时间 <asp:TextBox ID="Tb_CreateDate" runat="server" ReadOnly="True" /></td>
	</tr>
	<tr>
		<td>修改人</td>
		<td><asp:TextBox ID="Tb_Modifyer" runat="server" ReadOnly="True" /> 修改时间 <asp:TextBox ID="Tb_ModifyDate" runat="server" ReadOnly="True" /></td>
	</tr>
	<tr>
		<td></td>
		<td><asp:Button ID="Btn_Save" runat="server" Text="保存" OnClick="Btn_Save_Click" />
			<input type="button" value="返回" onclick="location.href='QueryUserFile.aspx?pID=' + encodeURIComponent(document.getElementById('Hd_DirID').value)"></td>
	</tr>
</table>
</form>
</body>
</html>
