<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.ComForm.ShowHide" %>
<html>
<head>
<title>ShowHide</title>
<script type="text/javascript">
// Shows or hides the menu frame (the first column of DeskTop's frameset).
function ShowHideMenu(link) {
	var set = parent.document.getElementById('Fs_Desk');
	var hidden = set.cols.split(',')[0] == '0';
	set.cols = hidden ? '180,10,*' : '0,10,*';
	link.innerHTML = hidden ? '&lt;' : '&gt;';
	link.title = hidden ? '隐藏菜单' : '显示菜单';
}
</script>
</head>
<body style="margin:0;background:#e3e8f2">
<form id="FrmHide" runat="server">
<a href="javascript:void(0)" onclick="ShowHideMenu(this)" title="隐藏菜单" style="display:block;margin-top:200px;text-decoration:none;font-weight:bold">&lt;</a>
</form>
</body>
</html>
