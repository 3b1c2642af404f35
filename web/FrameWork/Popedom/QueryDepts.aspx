<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.QueryDepts" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.ChooseDbGrid" Assembly="NormeZa.Web.ChooseDbGrid" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.Pagination" Assembly="NormeZa.Web.Pagination" %>
<html>
<head><title>部门管理</title></head>
<body style="font-size:12px">
<form id="FrmQueryDepts" runat="server">
<table width="100%" cellpadding="2">
	<tr><td>部门管理 (部门: <asp:Label ID="Lab_IDValue" runat="server" />)</td></tr>
	<tr><td>
		<asp:DropDownList ID="Dd_QueryIf" runat="server">
			<asp:ListItem Value="DeptName">部门名称</asp:ListItem>
			<asp:ListItem Value="DeptID">部门编号</asp:ListItem>
			<asp:ListItem Value="ParentName">上级部门</asp:ListItem>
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
		<gc:GcChooseDbGrid ID="Gcg_Dept" runat="server" CheckBoxType="ChkOne" AutoGenerateColumns="False" Width="100%">
			<Columns>
				<asp:BoundColumn DataField="DeptID" HeaderText="部门编号" />
				<asp:BoundColumn DataField="DeptName" HeaderText="部门名称" />
				<asp:BoundColumn DataField="ParentName" HeaderText="上级部门" />
				<asp:BoundColumn DataField="Remarks" HeaderText="备注" />
			</Columns>
		</gc:GcChooseDbGrid>
		<gc:GcPagination ID="Gpn_Dept" runat="server" PageSize="10" />
	</td></tr>
</table>
</form>
</body>
</html>
