<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.RoleMain" %>
<html>
<head><title>角色管理</title></head>
<frameset cols="200,*">
	<frame name="treeframe" src="RoleTree.aspx">
	<frame name="mainframe" src="QueryRolePopedom.aspx?pID=0&amp;pDisplayType=0">
</frameset>
</html>
