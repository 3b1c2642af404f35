<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.ChooseTree" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.ChooseDbGrid" Assembly="NormeZa.Web.ChooseDbGrid" %>
<%@ Register TagPrefix="gc" Namespace="NormeZa.Web.Pagination" Assembly="NormeZa.Web.Pagination" %>
<html>
<head>
<title>选择菜单</title>
<script type="text/javascript">
// Hands the chosen value (cell texts decoded, blank cells empty) to the pickBack function of the window that
// opened this picker, and closes it.
function confirmSelect(v) {
	var t = document.createElement("textarea");
	t.innerHTML = v;
	if (window.opener && window.opener.pickBack) window.opener.pickBack(t.value.replace(/\u00a0/g, ""));
	window.close();
}
</script>
</head>
<body style="font-size:12px">
<form id="ChooseForm" runat="server">
	<p>
		<asp:DropDownList ID="Dd_QueryIf" runat="server">
			<asp:ListItem Value="Context">菜单名称</asp:ListItem>
			<asp:ListItem Value="MenuID">菜单编号</asp:ListItem>
			<asp:ListItem Value="URL">URL</asp:ListItem>
		</asp:DropDownList>
		<asp:DropDownList ID="Db_QueryType" runat="server">
			<asp:ListItem Value="like">包含</asp:ListItem>
			<asp:ListItem Value="=">等于</asp:ListItem>
		</asp:DropDownList>
		<asp:TextBox ID="Tb_Query" runat="server" />
		<asp:Button ID="Btn_Quy" runat="server" Text="查询" OnClick="Btn_Quy_Click" />
	</p>
	<%-- The answer is "column 1,column 3,column 2", i.e. MenuID,URL,FormName. --%>
	<gc:GcChooseDbGrid ID="Gcg_Tree" runat="server" CheckBoxType="ChkOne" AutoGenerateColumns="False" Width="100%">
		<Columns>
			<asp:BoundColumn DataField="MenuID" HeaderText="菜单编号" />
			<asp:BoundColumn DataField="FormName" HeaderText="功能代码" />
			<asp:BoundColumn DataField="URL" HeaderText="URL" />
			<asp:BoundColumn DataField="Context" HeaderText="菜单名称" />
		</Columns>
	</gc:GcChooseDbGrid>
	<gc:GcPagination ID="Gpn_Tree" runat="server" PageSize="10" />
	<asp:Button ID="Btn_OK" runat="server" Text="确定" OnClick="Btn_OK_Click" />
	<input type="button" value="取消" onclick="window.close()">
	<asp:Label ID="Lab_OK" runat="server" />
</form>
</body>
</html>
