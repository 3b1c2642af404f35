<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.FormsEdit" %>
<html>
<head>
<title>屏幕信息</title>
<script type="text/javascript">
// Opens a picker; its confirmSelect hands the chosen value to back(value).
function pick(url, back) {
	window.pickBack = back;
	window.open(url, "pick", "width=560,height=480,scrollbars=yes,resizable=yes");
}
function setValue(id, value) { document.getElementById(id).value = value; }
</script>
</head>
<body style="font-size:12px">
<form id="FrmFormsEdit" runat="server">
<asp:Label ID="Lab_FormName" runat="server" Visible="false" />
<asp:Label ID="Lab_DisplayType" runat="server" Visible="false" />
<table cellpadding="3">
	<tr><th colspan="2" align="left">屏幕信息</th></tr>
	<tr><td>模块:</td><td><asp:TextBox ID="Tb_ModulName" runat="server" MaxLength="50" />
		<input type="button" value="选择" onclick="pick('ChooseModul.aspx', function (v) { if (v) setValue('Tb_ModulName', v); })"></td></tr>
	<tr><td>功能代码:</td><td><asp:TextBox ID="Tb_FormName" runat="server" MaxLength="100" Width="300" /> (如 ../Popedom/QueryDepts.aspx)</td></tr>
	<tr><td>屏幕名称:</td><td><asp:TextBox ID="Tb_FormCaption" runat="server" MaxLength="50" /></td></tr>
	<tr><td>备注:</td><td><asp:TextBox ID="Tb_Remarks" runat="server" MaxLength="200" Width="300" /></td></tr>
	<tr><td></td><td>
		<asp:Button ID="Btn_Save" runat="server" Text="保存" OnClick="Btn_Save_Click" />
		<input type="button" value="返回" onclick="history.back()">
	</td></tr>
</table>
</form>
</body>
</html>
