<%@ Page Language="C#" AutoEventWireup="true" Inherits="FileManage.CheckDocFiles" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.ChooseDbGrid" Assembly="NormeZa.Web.ChooseDbGrid" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.Pagination" Assembly="NormeZa.Web.Pagination" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>审核企业文档</title>
<script type="text/javascript">
function CloseWin() {
	if (window.opener && !window.opener.closed && window.opener.RefreshList) window.opener.RefreshList();
	window.close();
}
</script>
</head>
<body>
<form id="QueryCommFile" runat="server">
<span style="display:none"><asp:Label ID="Lab_IDValue" runat="server" /><asp:Label ID="Lab_Type" runat="server" /></span>
<table width="100%" cellpadding="3">
	<tr>
		<td id="Td_Flag" runat="server"><asp:Label ID="Lab_Flag" runat="server" Text="待审核的企业文档" /></td>
	</tr>
	<tr>
		<td>
			<asp:DropDownList ID="Dd_QueryIf" runat="server">
				<asp:ListItem Value="FileName">文档名称</asp:ListItem>
				<asp:ListItem Value="Creater">上传人</asp:ListItem>
				<asp:ListItem Value="Remarks">说明</asp:ListItem>
			</asp:DropDownList>
			<asp:DropDownList ID="Db_QueryType" runat="server">
				<asp:ListItem Value="like">包含</asp:ListItem>
				<asp:ListItem Value="=">等于</asp:ListItem>
			</asp:DropDownList>
			<asp:TextBox ID="Tb_Query" runat="server" Columns="16" />
			<label><asp:ImageButton ID="ImgBtn_Query" runat="server" ImageUrl="FileImage/query.gif" AlternateText="查询" BorderWidth="1" Width="16" Height="16" />查询</label>
			<label><asp:ImageButton ID="ImgBtn_Check" runat="server" ImageUrl="FileImage/check.gif" AlternateText="审核通过" BorderWidth="1" Width="16" Height="16" />审核通过</label>
			<input type="button" value="关闭" onclick="CloseWin()" />
		</td>
	</tr>
</table>
<gc:GcChooseDbGrid ID="Gcg_DocFiles" runat="server" CheckBoxType="ChkAll" AutoGenerateColumns="False" Width="100%">
	<Columns>
		<asp:BoundColumn DataField="SysID" HeaderText="序号" />
		<asp:BoundColumn DataField="FileImage" />
		<asp:TemplateColumn HeaderText="文档名称"><ItemTemplate><%# HttpUtility.HtmlEncode(Eval("FileName").ToString()) %></ItemTemplate></asp:TemplateColumn>
		<asp:BoundColumn DataField="Creater" HeaderText="上传人" />
		<asp:BoundColumn DataField="CreateDate" HeaderText="上传时间" />
		<asp:TemplateColumn HeaderText="说明"><ItemTemplate><%# HttpUtility.HtmlEncode(Eval("Remarks").ToString()) %></ItemTemplate></asp:TemplateColumn>
	</Columns>
</gc:GcChooseDbGrid>
<gc:GcPagination ID="Gpn_DocFiles" runat="server" PageSize="10" />
</form>
</body>
</html>
