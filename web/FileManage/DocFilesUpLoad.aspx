<%@ Page Language="C#" AutoEventWireup="true" Inherits="FileManage.DocFilesUpLoad" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.UpLoad" Assembly="NormeZa.Web.UpLoad" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>上传企业文档</title>
<script type="text/javascript">
// Called by the page once the document is stored: show the folder's list again and close.
function confirmSelect(fileId) {
	if (window.opener && !window.opener.closed && window.opener.RefreshList) window.opener.RefreshList();
	window.close();
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="Hd_DirID" runat="server" />
<h3><asp:Label ID="Lab_Flag" runat="server" Text="企业文档上传" /></h3>
<table cellpadding="3">
	<tr>
		<td>文件</td>
		<td><gc:GcUpload ID="Gud_UpLoadFiles" runat="server" SavePath="EntpseFileDB\EntpseFile" /> <asp:Label ID="Lab_MaxSize" runat="server" /></td>
	</tr>
	<tr>
		<td>文档名称</td>
		<td><asp:TextBox ID="Tb_FileName" runat="server" MaxLength="200" Columns="36" /> (不填则用文件名)</td>
	</tr>
	<tr>
		<td>说明</td>
		<td><asp:TextBox ID="Tb_Remark" runat="server" TextMode="MultiLine" Rows="3" Columns="36" /></td>
	</tr>
	<tr>
		<td></td>
		<td><asp:Button ID="Btn_Upload" runat="server" Text="上传" OnClick="Btn_Upload_Click" />
			<asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="FileImage/close.gif" AlternateText="关闭" BorderWidth="1" Width="16" Height="16" OnClientClick="window.close(); return false;" /><label for="ImageButton1">关闭</label></td>
	</tr>
</table>
<asp:Label ID="Lab_OK" runat="server" />
</form>
</body>
</html>
