<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.QueryDicts" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.ChooseDbGrid" Assembly="NormeZa.Web.ChooseDbGrid" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.Pagination" Assembly="NormeZa.Web.Pagination" %>
<html>
<head><title>数据字典</title></head>
<body style="font-size:12px">
<form id="FrmQueryDicts" runat="server">
<table width="100%" cellpadding="2">
	<tr><td>数据字典 (类别: <asp:Label ID="Lab_IDValue" runat="server" />)</td></tr>
	<tr><td>
		<asp:DropDownList ID="Dd_QueryIf" runat="server">
			<asp:ListItem Value="Name">名称</asp:ListItem>
			<asp:ListItem Value="Code">编号</asp:ListItem>
			<asp:ListItem Value="Remarks">备注</asp:ListItem>
		</asp:DropDownList>
		<asp:DropDownList ID="Db_QueryType" runat="server">
			<asp:ListItem Value="like">包含</asp:ListItem>
			<asp:ListItem Value="=">等于</asp:ListItem>
		</asp:DropDownList>
		<asp:TextBox ID="Tb_Query" runat="server" />
		<asp:Button ID="Btn_Quy" runat="server" Text="查询" OnClick="Btn_Quy_Click" />
		<asp:Button ID="Btn_Add" runat="server" Text="增加" CommandArgument="1" OnClick="Btn_Add_Click" />
		<asp:Button ID="Btn_Del" runat="server" Text="删除" CommandArgument="2" OnClick="Btn_Del_Click" />
		<asp:Button ID="Btn_Mod" runat="server" Text="修改" CommandArgument="3" OnClick="Btn_Mod_Click" />
	</td></tr>
	<tr><td>
		<gc:GcChooseDbGrid ID="Gcg_Dict" runat="server" CheckBoxType="ChkOne" AutoGenerateColumns="False" Width="100%">
			<Columns>
				<asp:BoundColumn DataField="DictName" HeaderText="字典类别" />
				<asp:BoundColumn DataField="Code" HeaderText="编号" />
				<asp:BoundColumn DataField="Name" HeaderText="名称" />
				<asp:BoundColumn DataField="Flag" HeaderText="标记" />
				<asp:BoundColumn DataField="Remarks" HeaderText="备注" />
			</Columns>
		</gc:GcChooseDbGrid>
		<gc:GcPagination ID="Gpn_Dict" runat="server" PageSize="10" />
	</td></tr>
</table>
</form>
</body>
</html>
