<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.PopedmMain" %>
<html>
<head><title>屏幕按钮</title></head>
<frameset cols="200,*">
	<frame name="treeframe" src="PdmModulTree.aspx">
	<frame name="mainframe" src="PopedomList.aspx?pID=0&amp;pDisplayType=0">
</frameset>
</html>
