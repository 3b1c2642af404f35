<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.QueryMenus" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.ChooseDbGrid" Assembly="NormeZa.Web.ChooseDbGrid" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.Pagination" Assembly="NormeZa.Web.Pagination" %>
<html>
<head><title>菜单管理</title></head>
<body style="font-size:12px">
<form id="FrmQueryMenus" runat="server">
<table width="100%" cellpadding="2">
	<tr><td>菜单管理</td></tr>
	<tr><td>
		<asp:DropDownList ID="Dd_QueryIf" runat="server">
			<asp:ListItem Value="Context">菜单名称</asp:ListItem>
			<asp:ListItem Value="MenuID">菜单编号</asp:ListItem>
			<asp:ListItem Value="ParentID">上级编号</asp:ListItem>
			<asp:ListItem Value="URL">URL</asp:ListItem>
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
		<gc:GcChooseDbGrid ID="Gcg_Menu" runat="server" CheckBoxType="ChkOne" AutoGenerateColumns="False" Width="100%">
			<Columns>
				<asp:BoundColumn DataField="MenuID" HeaderText="菜单编号" />
				<asp:BoundColumn DataField="Context" HeaderText="菜单名称" />
				<asp:BoundColumn DataField="ParentID" HeaderText="上级编号" />
				<asp:BoundColumn DataField="Depth" HeaderText="层次" />
				<asp:BoundColumn DataField="URL" HeaderText="URL" />
				<asp:BoundColumn DataField="FormName" HeaderText="功能代码" />
			</Columns>
		</gc:GcChooseDbGrid>
		<gc:GcPagination ID="Gpn_Menu" runat="server" PageSize="10" />
	</td></tr>
</table>
</form>
</body>
</html>
