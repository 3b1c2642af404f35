<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.DictMain" %>
<html>
<head><title>数据字典</title></head>
<frameset cols="200,*">
	<frame name="treeframe" src="DictTree.aspx">
	<frame name="mainframe" src="QueryDicts.aspx?pID=0">
</frameset>
</html>
