<%@ Page Language="C#" AutoEventWireup="true" Inherits="FileManage.UserFilesEdit" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>修改个人文档</title>
<script type="text/javascript">
// Hands the new name back to the page that opened this dialog, then closes it.
function confirmSelect(value) {
	var o = window.opener;
	if (o && !o.closed && o.dialogDone) o.dialogDone(value);
	window.close();
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="Hd_SysID" runat="server" />
<table cellspacing="0" cellpadding="3">
	<tr><td colspan="2"><b><asp:Label ID="Lab_Flag" runat="server" Text="修改个人文档" /></b></td></tr>
	<tr>
		<td>文档名称</td>
		<td><asp:TextBox ID="Tb_FileName" runat="server" MaxLength="200" /></td>
	</tr>
	<tr>
		<td>说明</td>
		<td><asp:TextBox ID="Tb_Remark" runat="server" TextMode="MultiLine" Rows="3" Columns="36" /></td>
	</tr>
	<tr>
		<td></td>
		<td><asp:Button ID="Btn_Save" runat="server" Text="保存" OnClick="Btn_Save_Click" />
			<input type="button" value="关闭" onclick="window.close()"></td>
	</tr>
</table>
<asp:Label ID="Lab_OK" runat="server" />
</form>
</body>
</html>
