<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameWork.Popedom.ShowOnlines" %>
<%@ Import Namespace="System.Data" %>
<html>
<head><title>在线用户</title></head>
<body style="font-size:12px">
<form id="Form1" runat="server">
<p>在线用户</p>
<table border="1" cellpadding="3" style="border-collapse:collapse">
	<tr bgcolor="#8FC1E6"><th>用户帐号</th><th>用户名称</th><th>登录时间</th><th>最后访问时间</th><th>IP地址</th></tr>
<%-- Global keeps Application["UserOnLine"]: one row per session user (sessions not logged in have an empty UserID). --%>
<% DataTable online = Application["UserOnLine"] as DataTable;
   if (online != null) foreach (DataRow row in online.Select("UserID <> ''", "UserID")) { %>
	<tr>
		<td><%= Server.HtmlEncode(row["UserID"].ToString()) %></td>
		<td><%= Server.HtmlEncode(row["UserName"].ToString()) %></td>
		<td><%= Server.HtmlEncode(row["FirstRequestTime"].ToString()) %></td>
		<td><%= Server.HtmlEncode(row["LastRequestTime"].ToString()) %></td>
		<td><%= Server.HtmlEncode(row["ClientIP"].ToString()) %></td>
	</tr>
<% } %>
</table>
</form>
</body>
</html>
