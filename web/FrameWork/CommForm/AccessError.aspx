<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.CommForm.AccessError" %>
<html>
<head><title>访问出错</title></head>
<body>
<table align="center" cellpadding="6" style="margin-top:80px;border:1px solid #8ca0c8">
	<tr><th bgcolor="#e3e8f2">系统出错</th></tr>
	<tr><td><div id="pErrorInf" runat="server" style="color:red"></div></td></tr>
	<tr><td><div id="pErrorPage" runat="server"></div></td></tr>
	<tr><td><div id="pEMail" runat="server"></div></td></tr>
</table>
</body>
</html>
