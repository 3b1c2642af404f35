<%@ Page Language="C#" AutoEventWireup="true" Inherits="FileManage.QueryUserFile" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.ChooseDbGrid" Assembly="NormeZa.Web.ChooseDbGrid" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.Pagination" Assembly="NormeZa.Web.Pagination" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>个人文档</title>
<script type="text/javascript">
// Dialogs: window.open, and the dialog hands its value back through opener.dialogDone(value).
function openDialog(url, name, w, h, done) {
	window.dialogDone = done;
	var win = window.open(url, name, 'width=' + w + ',height=' + h + ',resizable=yes,scrollbars=yes');
	if (win) win.focus();
}
function currentDir() { return document.getElementById('Hd_IDValue').value; }
function reloadList() { location.href = 'QueryUserFile.aspx?pID=' + encodeURIComponent(currentDir()); }
function UpLoadFile() { openDialog('UserFilesUpLoad.aspx?pDirID=' + encodeURIComponent(currentDir()), 'UpLoadUserFileWin', 480, 320, reloadList); }
function EditFile(id) { openDialog('UserFilesEdit.aspx?pSysID=' + id, 'EditUserFileWin', 480, 300, reloadList); }
function ShowUserFileDetail(id) {
	var win = window.open('ShowUserFileDetail.aspx?pSysID=' + id, 'UserFileDetailWin', 'width=680,height=600,resizable=yes,scrollbars=yes');
	if (win) win.focus();
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="Hd_IDValue" runat="server" />
<table width="100%" cellspacing="0" cellpadding="3">
	<tr>
		<td><b><asp:Label ID="Lab_Flag" runat="server" Text="个人文档" /></b>&nbsp;</td>
		<td id="Td_Flag" runat="server" width="40%"></td>
		<td id="tdNewFolder" runat="server"><asp:ImageButton ID="ImgBtn_NewFolder" runat="server" ImageUrl="FileImage/newfolder.gif" AlternateText="新建目录" ToolTip="新建目录" BorderWidth="1" Width="16" Height="16" /></td>
		<td id="newfolder" runat="server"><asp:Label runat="server" AssociatedControlID="ImgBtn_NewFolder" Text="新建目录" /></td>
		<td id="tdModFolder" runat="server"><asp:ImageButton ID="ImgBtn_ModFolder" runat="server" ImageUrl="FileImage/modfolder.gif" AlternateText="修改目录" ToolTip="修改目录" BorderWidth="1" Width="16" Height="16" /></td>
		<td id="modfolder" runat="server"><asp:Label runat="server" AssociatedControlID="ImgBtn_ModFolder" Text="修改目录" /></td>
		<td id="tdDelFolder" runat="server"><asp:ImageButton ID="ImgBtn_DelFolder" runat="server" ImageUrl="FileImage/delfolder.gif" AlternateText="删除目录" ToolTip="删除目录" BorderWidth="1" Width="16" Height="16" /></td>
		<td id="delfolder" runat="server"><asp:Label runat="server" AssociatedControlID="ImgBtn_DelFolder" Text="删除目录" /></td>
		<td id="tdUploadFile" runat="server"><img src="FileImage/upload.gif" alt="上传文档" title="上传文档" border="1" width="16" height="16" style="cursor:pointer" onclick="UpLoadFile()"></td>
		<td id="uploadfile" runat="server"><a href="javascript:UpLoadFile()">上传文档</a></td>
		<td id="tdChkuploadfile" runat="server"><asp:ImageButton ID="ImgBtn_Chkuploadfile" runat="server" ImageUrl="FileImage/share.gif" AlternateText="共享文档" ToolTip="共享所选文档" BorderWidth="1" Width="16" Height="16" /></td>
		<td id="chkuploadfile" runat="server"><asp:Label runat="server" AssociatedControlID="ImgBtn_Chkuploadfile" Text="共享文档" /></td>
	</tr>
</table>
<table cellspacing="0" cellpadding="2">
	<tr>
		<td>空间使用:</td>
		<td style="border:1px solid #8FC1E6;width:100px;height:10px;padding:0" id="Id_Progress" runat="server" align="left"></td>
		<td id="Id_Space" runat="server"></td>
	</tr>
</table>
<gc:GcChooseDbGrid ID="Gcg_UserFiles" runat="server" CheckBoxType="ChkAll" AutoGenerateColumns="False" Width="100%" CellPadding="2">
	<Columns>
		<asp:BoundColumn DataField="SysID" HeaderText="编号" />
		<asp:BoundColumn DataField="FileImage" HeaderText="类型" />
		<asp:TemplateColumn HeaderText="文档名称">
			<ItemTemplate><a href="javascript:ShowUserFileDetail(<%# Eval("SysID") %>)"><%# Server.HtmlEncode(Convert.ToString(Eval("FileName"))) %></a></ItemTemplate>
		</asp:TemplateColumn>
		<asp:BoundColumn DataField="FileSize" HeaderText="大小(字节)" />
		<asp:BoundColumn DataField="CreateDate" HeaderText="上传时间" />
		<asp:TemplateColumn HeaderText="操作">
			<ItemTemplate>
				<a href="javascript:EditFile(<%# Eval("SysID") %>)">改名</a>
				<asp:ImageButton ID="ImgBtn_DelFile" runat="server" ImageUrl="FileImage/delfile.gif" AlternateText="删除" ToolTip="删除" BorderWidth="1" Width="12" Height="12" OnCommand="CMD_Click" CommandName="DelFile" CommandArgument='<%# Eval("SysID") %>' /><asp:Label runat="server" AssociatedControlID="ImgBtn_DelFile" Text="删除" />
			</ItemTemplate>
		</asp:TemplateColumn>
	</Columns>
</gc:GcChooseDbGrid>
<gc:GcPagination ID="Gpn_UserFiles" runat="server" PageSize="10" />
<asp:Label ID="Lab_OK" runat="server" />
</form>
</body>
</html>
