<%@ Page Language="C#" AutoEventWireup="true" Inherits="FileManage.QueryCommFile" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.ChooseDbGrid" Assembly="NormeZa.Web.ChooseDbGrid" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.Pagination" Assembly="NormeZa.Web.Pagination" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>企业文档库</title>
<script type="text/javascript">
function Field(id) { return document.getElementById(id).value; }
// The dialogs call this when they are done: show the current library or folder again.
function RefreshList() { location.href = 'QueryCommFile.aspx?pType=' + Field('Hd_Type') + '&pID=' + encodeURIComponent(Field('Hd_IDValue')); }
function OpenDialog(url, name, width, height) {
	window.open(url, name, 'width=' + width + ',height=' + height + ',resizable=yes,scrollbars=yes');
}
function UpLoadFile() {
	if (Field('Hd_Type') != '2') { alert('请先在左边选择要上传到的目录!'); return; }
	OpenDialog('DocFilesUpLoad.aspx?pDirID=' + encodeURIComponent(Field('Hd_IDValue')), 'DocFileUpLoadWin', 460, 320);
}
function EditFile(id) { OpenDialog('DocFilesEdit.aspx?pSysID=' + id, 'DocFileEditWin', 460, 300); }
function ShowDocFileDetail(id) { OpenDialog('ShowDocFileDetail.aspx?pSysID=' + id, 'DocFileDetailWin', 720, 600); }
// Opens the approval window on the click itself, so that the window the page then opens under the same
// name is not stopped by a popup blocker.
function OpenCheckWin() {
	window.open('CheckDocFiles.aspx?pDirID=' + encodeURIComponent(Field('Hd_IDValue')) + '&pType=' + Field('Hd_Type'), 'CheckDocFileWin',
		'height=400,width=650,resizable=yes,scrollbars=yes');
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<span style="display:none"><asp:Label ID="Lab_IDValue" runat="server" /><asp:Label ID="Lab_Type" runat="server" /></span>
<input type="hidden" id="Hd_UpLoad" runat="server" />
<input type="hidden" id="Hd_Type" runat="server" />
<input type="hidden" id="Hd_IDValue" runat="server" />
<input type="hidden" id="Hd_Auditer" runat="server" />
<input type="hidden" id="Hd_SQLText" runat="server" />
<h3><asp:Label ID="Lab_Flag" runat="server" /></h3>

<asp:Panel ID="Pnl_Doc" runat="server">
	<p>
		<asp:Button ID="Btn_AddDoc" runat="server" Text="新建文档库" OnClick="Btn_AddDoc_Click" />
		<asp:Button ID="Btn_ModDoc" runat="server" Text="修改文档库" OnClick="Btn_ModDoc_Click" />
		<asp:Button ID="Btn_DelDoc" runat="server" Text="删除文档库" OnClick="Btn_DelDoc_Click" />
	</p>
	<gc:GcChooseDbGrid ID="Gcg_DocDB" runat="server" CheckBoxType="ChkOne" AutoGenerateColumns="False" Width="100%">
		<Columns>
			<asp:BoundColumn DataField="DocID" HeaderText="编号" />
			<asp:HyperLinkColumn DataTextField="Title" DataNavigateUrlField="DocID" DataNavigateUrlFormatString="QueryCommFile.aspx?pType=1&amp;pID={0}" HeaderText="文档库" />
			<asp:BoundColumn DataField="DocTypeName" HeaderText="类型" />
			<asp:BoundColumn DataField="Creater" HeaderText="创建人" />
			<asp:BoundColumn DataField="CreateDate" HeaderText="创建时间" />
			<asp:BoundColumn DataField="Remark" HeaderText="说明" />
		</Columns>
	</gc:GcChooseDbGrid>
	<gc:GcPagination ID="Gpn_DocDB" runat="server" PageSize="10" OnPageChanged="Gpn_DocDB_PageChanged" />
</asp:Panel>

<asp:Panel ID="Pnl_DocFiles" runat="server">
	<table cellspacing="0" cellpadding="3">
		<tr>
			<td id="Td_Flag" runat="server"></td>
			<td id="newfolder" runat="server"><asp:ImageButton ID="ImgBtn_NewFolder" runat="server" ImageUrl="FileImage/newfolder.gif" AlternateText="新建目录" BorderWidth="1" Width="16" Height="16" OnClick="ImgBtn_NewFolder_Click" /></td>
			<td id="tdNewFolder" runat="server"><label for="ImgBtn_NewFolder">新建目录</label></td>
			<td id="modfolder" runat="server"><asp:ImageButton ID="ImgBtn_ModFolder" runat="server" ImageUrl="FileImage/modfolder.gif" AlternateText="修改目录" BorderWidth="1" Width="16" Height="16" OnClick="ImgBtn_ModFolder_Click" /></td>
			<td id="tdModFolder" runat="server"><label for="ImgBtn_ModFolder">修改目录</label></td>
			<td id="delfolder" runat="server"><asp:ImageButton ID="ImgBtn_DelFolder" runat="server" ImageUrl="FileImage/delfolder.gif" AlternateText="删除目录" BorderWidth="1" Width="16" Height="16" OnClick="ImgBtn_DelFolder_Click" /></td>
			<td id="tdDelFolder" runat="server"><label for="ImgBtn_DelFolder">删除目录</label></td>
			<td id="chkuploadfile" runat="server"><asp:ImageButton ID="ImgBtn_Chkuploadfile" runat="server" ImageUrl="FileImage/check.gif" AlternateText="审核文档" BorderWidth="1" Width="16" Height="16" OnClick="ImgBtn_Chkuploadfile_Click" OnClientClick="OpenCheckWin();" /></td>
			<td id="tdChkuploadfile" runat="server"><label for="ImgBtn_Chkuploadfile">审核文档</label></td>
			<td id="uploadfile" runat="server"><a href="javascript:UpLoadFile()"><img src="FileImage/upload.gif" alt="上传文档" border="1" width="16" height="16"></a></td>
			<td id="tdUploadFile" runat="server"><a href="javascript:UpLoadFile()">上传文档</a></td>
		</tr>
	</table>
	<gc:GcChooseDbGrid ID="Gcg_DocFiles" runat="server" AutoGenerateColumns="False" Width="100%" OnItemDataBound="Gcg_DocFiles_ItemDataBound">
		<Columns>
			<asp:BoundColumn DataField="FileImage" />
			<asp:TemplateColumn HeaderText="文档名称">
				<ItemTemplate><a href="javascript:ShowDocFileDetail(<%# Eval("SysID") %>)"><%# HttpUtility.HtmlEncode(Eval("FileName").ToString()) %></a></ItemTemplate>
			</asp:TemplateColumn>
			<asp:BoundColumn DataField="FileSize" HeaderText="大小(字节)" />
			<asp:TemplateColumn HeaderText="状态">
				<ItemTemplate><%# Eval("State").ToString().Trim() == "11" ? "未审核" : "已审核" %></ItemTemplate>
			</asp:TemplateColumn>
			<asp:BoundColumn DataField="Creater" HeaderText="上传人" />
			<asp:BoundColumn DataField="CreateDate" HeaderText="上传时间" />
			<asp:TemplateColumn HeaderText="操作">
				<ItemTemplate>
					<span style='<%# Hd_UpLoad.Value == "true" || Eval("CreateID").ToString().ToLower() == Session["UserID"].ToString().ToLower() ? "" : "display:none" %>'>
						<a href="javascript:EditFile(<%# Eval("SysID") %>)">修改</a>
						<label><asp:ImageButton ID="ImgBtn_DelFile" runat="server" ImageUrl="FileImage/delfile.gif" AlternateText="删除" BorderWidth="1" Width="16" Height="16" CommandName="DelFile" CommandArgument='<%# Eval("SysID") %>' OnCommand="CMD_Click" />删除</label>
					</span>
					<label style='<%# Eval("State").ToString().Trim() == "11" ? "" : "display:none" %>'><asp:ImageButton ID="ImgBtn_ChkFile" runat="server" ImageUrl="FileImage/chkfile.gif" AlternateText="审核" BorderWidth="1" Width="16" Height="16" CommandName="ChkFile" CommandArgument='<%# Eval("SysID") %>' OnCommand="CMD_Click" />审核</label>
				</ItemTemplate>
			</asp:TemplateColumn>
		</Columns>
	</gc:GcChooseDbGrid>
	<gc:GcPagination ID="Gpn_DocFiles" runat="server" PageSize="10" OnPageChanged="Gpn_DocFiles_PageChanged" />
</asp:Panel>
<asp:Label ID="Lab_OK" runat="server" />
</form>
</body>
</html>
