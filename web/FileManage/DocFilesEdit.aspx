<%@ Page Language="C#" AutoEventWireup="true" Inherits="FileManage.DocFilesEdit" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>修改企业文档</title>
<script type="text/javascript">
// Called by the page once the document is saved: show the opener's list again and close.
function confirmSelect(fileName) {
	if (window.opener && !window.opener.closed && window.opener.RefreshList) window.opener.RefreshList();
	window.close();
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="Hd_SysID" runat="server" />
<h3><asp:Label ID="Lab_Flag" runat="server" Text="修改企业文档" /></h3>
<table cellpadding="3">
	<tr>
		<td>文档名称</td>
		<td><asp:TextBox ID="Tb_FileName" runat="server" MaxLength="200" Columns="36" /></td>
	</tr>
	<tr>
		<td>说明</td>
		<td><asp:TextBox ID="Tb_Remark" runat="server" TextMode="MultiLine" Rows="3" Columns="36" /></td>
	</tr>
	<tr>
		<td></td>
		<td><asp:Button ID="Btn_Save" runat="server" Text="保存" OnClick="Btn_Save_Click" />
			<input type="button" value="关闭" onclick="window.close()" /></td>
	</tr>
</table>
<asp:Label ID="Lab_OK" runat="server" />
</form>
</body>
</html>
