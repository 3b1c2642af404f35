<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.UserMain" %>
<html>
<head><title>用户管理</title></head>
<frameset cols="200,*">
	<frame name="treeframe" src="UserTree.aspx">
	<frame name="mainframe" src="QueryUserPopedom.aspx?pID=0&amp;pDisplayType=0">
</frameset>
</html>
