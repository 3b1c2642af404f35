<%@ Page Language="C#" AutoEventWireup="true" Inherits="FileManage.ShowUserFileDetail" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>个人文档详细信息</title>
<script type="text/javascript">
// Opens the stored file.
function OpenFile(url) {
	var win = window.open(url, '_blank');
	if (!win) location.href = url;
}
// Opens the folder picker; once the file is moved, the picker shows this page again.
function MoveTree(dirId, sysId) {
	var win = window.open('chooseuserdir.aspx?pDirID=' + encodeURIComponent(dirId) + '&pSysID=' + encodeURIComponent(sysId),
		'ChooseUserDirWin', 'width=360,height=460,resizable=yes,scrollbars=yes');
	if (win) win.focus();
}
</script>
<style type="text/css">.BtnText { display: none } input + .BtnText { display: inline }</style>
</head>
<body>
<form id="Form1" runat="server">
<table width="100%" cellspacing="0" cellpadding="3" border="1" style="border-collapse:collapse">
	<tr>
		<td width="90">文档名称</td>
		<td><b><asp:Label ID="Lab_Title" runat="server" /></b> (编号 <asp:Label ID="Lab_SysID" runat="server" />)</td>
	</tr>
	<tr>
		<td>上传人</td>
		<td><asp:Label ID="Lab_Creater" runat="server" /> 于 <asp:Label ID="Lab_CreateDate" runat="server" /></td>
	</tr>
	<tr>
		<td>修改人</td>
		<td><asp:Label ID="Lab_Modifier" runat="server" /> 于 <asp:Label ID="Lab_ModifyDate" runat="server" /></td>
	</tr>
	<tr>
		<td>存放目录</td>
		<td><asp:TextBox ID="Tb_DirName" runat="server" ReadOnly="True" Columns="40" />
			<asp:TextBox ID="Tb_DirID" runat="server" ReadOnly="True" Columns="10" />
			<asp:ImageButton ID="ImgBtn_MoveDir" runat="server" ImageUrl="FileImage/move.gif" AlternateText="移动" ToolTip="移动到其他目录" BorderWidth="1" Width="16" Height="16" /><label for="ImgBtn_MoveDir" class="BtnText">移动</label></td>
	</tr>
	<tr>
		<td>阅读/下载</td>
		<td>阅读 <asp:Label ID="Lab_Num" runat="server" /> 次, 下载 <asp:Label ID="Lab_DownloadNum" runat="server" /> 次</td>
	</tr>
	<tr>
		<td>文件</td>
		<td><asp:ImageButton ID="ImgBtn_Download" runat="server" AlternateText="下载" ToolTip="下载" BorderWidth="1" Width="16" Height="16" />
			<asp:Label ID="Lab_FileName" runat="server" />
			<asp:LinkButton ID="Lb_Download" runat="server" Text="下载" OnClick="Lb_Download_Click" /></td>
	</tr>
	<tr>
		<td>下载地址</td>
		<td><asp:Label ID="Lab_URL" runat="server" /></td>
	</tr>
	<tr>
		<td>说明</td>
		<td><asp:TextBox ID="Tb_Remarks" runat="server" ReadOnly="True" TextMode="MultiLine" Rows="3" Columns="50" /></td>
	</tr>
	<tr>
		<td>发送</td>
		<td><table cellspacing="0" cellpadding="0"><tr>
			<td id="Td_SendEail" runat="server"></td>
			<td id="Td_SendURL" runat="server">&nbsp;&nbsp;<a href="javascript:void(0)" onclick="prompt('下载地址', location.protocol + '//' + location.host + document.getElementById('Lab_URL').innerText); return false;">复制下载地址</a></td>
		</tr></table></td>
	</tr>
	<tr>
		<td>操作记录</td>
		<td id="Td_OperLog" runat="server"></td>
	</tr>
	<tr>
		<td>移动记录</td>
		<td id="Td_MoveLog" runat="server"></td>
	</tr>
</table>
<asp:Label ID="Lab_OK" runat="server" />
</form>
</body>
</html>
