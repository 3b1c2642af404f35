<%@ Page Language="C#" AutoEventWireup="true" Inherits="FileManage.UserFilesUpLoad" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.UpLoad" Assembly="NormeZa.Web.UpLoad" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>上传个人文档</title>
<script type="text/javascript">
// Hands the stored file name back to the page that opened this dialog, then closes it.
function confirmSelect(value) {
	var o = window.opener;
	if (o && !o.closed && o.dialogDone) o.dialogDone(value);
	window.close();
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="Hd_DirID" runat="server" />
<table cellspacing="0" cellpadding="3">
	<tr><td colspan="2"><b><asp:Label ID="Lab_Flag" runat="server" Text="员工文档上传" /></b></td></tr>
	<tr>
		<td>选择文件</td>
		<td><gc:GcUpload ID="Gud_UpLoadFiles" runat="server" SavePath="EntpseFileDB\UserFile" />
			<asp:Label ID="Lab_MaxSize" runat="server" /></td>
	</tr>
	<tr>
		<td>文档名称</td>
		<td><asp:TextBox ID="Tb_FileName" runat="server" MaxLength="200" /> (空则用文件名)</td>
	</tr>
	<tr>
		<td>说明</td>
		<td><asp:TextBox ID="Tb_Remark" runat="server" TextMode="MultiLine" Rows="3" Columns="36" /></td>
	</tr>
	<tr>
		<td></td>
		<td><asp:Button ID="Btn_Upload" runat="server" Text="上传" OnClick="Btn_Upload_Click" />
			<input type="button" value="关闭" onclick="window.close()"></td>
	</tr>
</table>
<% if (IsPostBack && Lab_OK.Text == "") { %><p style="color:red">文档没有上传: 没有选择文件, 或文件超过了允许的大小。</p><% } %>
<asp:Label ID="Lab_OK" runat="server" />
</form>
</body>
</html>
