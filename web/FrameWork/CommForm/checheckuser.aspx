<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork_CommForm_checheckuser" %>
<html>
<head>
<title>选择用户</title>
<script type="text/javascript" src="../../XmlTree/xmltree.js"></script>
<script type="text/javascript">
// Hands the chosen users' ids and names (comma lists) to pickBack(ids, names) of the window that opened this picker.
function confirmSelect(ids, names) {
	if (window.opener && window.opener.pickBack) window.opener.pickBack(ids, names);
	window.close();
}
var tree;
function choose() {
	var nodes = tree.getChecked(), ids = [], names = [];
	for (var i = 0; i < nodes.length; i++) if (nodes[i].im0 == 'User.gif') { ids.push(nodes[i].id); names.push(nodes[i].text); }
	confirmSelect(ids.join(','), names.join(','));
}
window.onload = function () {
	tree = new XmlTree('Div_Tree', 'check');
	tree.cascade = document.getElementById('Hd_GetType').value == 'all';
	tree.pickable = function (node) { return node.im0 == 'User.gif' || tree.cascade; };
	tree.load('UserTreeManage.aspx', function () { tree.setChecked(document.getElementById('Hd_UserID').value); });
};
</script>
</head>
<body style="font-size:12px">
<form id="Form1" runat="server">
	<input type="hidden" id="Hd_GetType" runat="server">
	<input type="hidden" id="Hd_UserID" runat="server">
	<div id="Div_Tree" style="margin:4px 0">...</div>
	<input type="button" value="确定" onclick="choose()">
	<input type="button" value="取消" onclick="window.close()">
	<asp:Label ID="Lab_OK" runat="server" />
</form>
</body>
</html>
