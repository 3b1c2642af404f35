<%@ Page Language="C#" AutoEventWireup="true" Inherits="FileManage.ShowDocFileDetail" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>企业文档</title>
<script type="text/javascript">
// Opens a window; where the browser blocks it, goes there in this one.
function OpenOrGo(url, name, features) {
	var win = window.open(url, name, features);
	if (!win) location.href = url;
}
// The page calls this after logging a download.
function OpenFile(url) { OpenOrGo(url, '_blank', ''); }
// The page calls this when an auditor moves the document: choose the new folder.
function MoveTree(dirId, sysId, docId) {
	OpenOrGo('choosedocdir.aspx?pDirID=' + encodeURIComponent(dirId) + '&pSysID=' + encodeURIComponent(sysId) + '&pDocID=' + encodeURIComponent(docId),
		'ChooseDocDirWin', 'width=340,height=460,resizable=yes,scrollbars=yes');
}
// Opens the folder window on the click itself (see MoveTree), so that no popup blocker stops it.
function OpenMoveWin() {
	MoveTree(document.getElementById('Tb_DirID').value, document.getElementById('Lab_SysID').innerHTML, document.getElementById('Lab_DocID').innerHTML);
}
function ShowURL() {
	var url = document.getElementById('Lab_URL').innerHTML.replace(/&amp;/g, '&');
	prompt('文档下载地址', url.charAt(0) == '/' ? location.protocol + '//' + location.host + url : url);
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<span style="display:none"><asp:Label ID="Lab_URL" runat="server" /><asp:Label ID="Lab_SysID" runat="server" /><asp:Label ID="Lab_DocID" runat="server" /><asp:TextBox ID="Tb_DirID" runat="server" /></span>
<h3><asp:Label ID="Lab_Title" runat="server" /></h3>
<table cellpadding="3" width="100%">
	<tr>
		<td>文档库</td>
		<td><asp:TextBox ID="Tb_DocName" runat="server" ReadOnly="true" Columns="30" /></td>
		<td>目录</td>
		<td><asp:TextBox ID="Tb_DirName" runat="server" ReadOnly="true" Columns="30" /></td>
	</tr>
	<tr>
		<td>上传人</td>
		<td><asp:Label ID="Lab_Creater" runat="server" /></td>
		<td>上传时间</td>
		<td><asp:Label ID="Lab_CreateDate" runat="server" /></td>
	</tr>
	<tr>
		<td>修改人</td>
		<td><asp:Label ID="Lab_Modifier" runat="server" /></td>
		<td>修改时间</td>
		<td><asp:Label ID="Lab_ModifyDate" runat="server" /></td>
	</tr>
	<tr>
		<td>阅读次数</td>
		<td><asp:Label ID="Lab_Num" runat="server" /></td>
		<td>下载次数</td>
		<td><asp:Label ID="Lab_DownloadNum" runat="server" /></td>
	</tr>
	<tr>
		<td>说明</td>
		<td colspan="3"><asp:TextBox ID="Tb_Remarks" runat="server" TextMode="MultiLine" ReadOnly="true" Rows="3" Columns="70" /></td>
	</tr>
	<tr>
		<td>文件</td>
		<td colspan="3"><asp:ImageButton ID="ImgBtn_Download" runat="server" AlternateText="下载" BorderWidth="1" Width="16" Height="16" />
			<asp:Label ID="Lab_FileName" runat="server" />
			<asp:LinkButton ID="Lb_Download" runat="server" Text="下载" OnClick="Lb_Download_Click" /></td>
	</tr>
	<tr>
		<td></td>
		<td id="Td_SendEail" runat="server"></td>
		<td id="Td_SendURL" runat="server" colspan="2"><label><asp:ImageButton ID="ImgBtn_MoveDir" runat="server" ImageUrl="FileImage/move.gif" AlternateText="移动" BorderWidth="1" Width="16" Height="16" OnClientClick="OpenMoveWin();" />移动到其他目录</label>
			<a href="javascript:ShowURL()">复制下载地址</a></td>
	</tr>
</table>
<h4>操作记录</h4>
<table width="100%"><tr><td id="Td_OperLog" runat="server"></td></tr></table>
<h4>移动记录</h4>
<table width="100%"><tr><td id="Td_MoveLog" runat="server"></td></tr></table>
<asp:Label ID="Lab_OK" runat="server" />
</form>
</body>
</html>
