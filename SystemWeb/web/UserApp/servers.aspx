<%@ Page Language="C#" Inherits="UserApp_servers" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<html>
<head><title>分区管理</title></head>
<body>
<form id="form1" runat="server">
<p><a href="ChooseGame.htm">添加分区</a></p>
类型：<asp:DropDownList ID="dpdGameType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="dpdGameType_SelectedIndexChanged"><asp:ListItem Value="-1">所有类型</asp:ListItem><asp:ListItem Value="1">热血传奇</asp:ListItem><asp:ListItem Value="2">传奇世界</asp:ListItem><asp:ListItem Value="3">SQL通用</asp:ListItem><asp:ListItem Value="4">传奇3</asp:ListItem></asp:DropDownList>
分组：<asp:DropDownList ID="dpdGameGroup" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="">所有分组</asp:ListItem></asp:DropDownList>
模板：<asp:DropDownList ID="dpdTemplet" runat="server" />
<asp:Button ID="referButton" runat="server" Text="查询" OnClick="referButton_Click" />
<table>
<tr><th></th><th>ID</th><th>分区名称</th><th>类型</th><th>地址</th><th>端口</th><th>路径</th><th>模板</th><th>排序</th><th>操作</th></tr>
<asp:Repeater ID="repList" runat="server"><ItemTemplate>
<tr><td><input type="checkbox" name="serverid" value="<%# Eval("id") %>" /></td><td><%# Eval("id") %></td><td><%# Eval("gameName") %></td><td><%# Eval("gameType") %></td><td><%# Eval("host") %></td><td><%# Eval("port") %></td><td><%# Eval("gamePath") %></td>
<td><%# getTempName(Eval("gameType"), Eval("TempletID")) %></td>
<td><input type="text" name="sort_<%# Eval("id") %>" value="<%# Eval("sort") %>" size="4" /></td>
<td><a href="CopyServer.aspx?id=<%# Eval("id") %>">复制</a> <a href="ShareGame.aspx?gameid=<%# Eval("id") %>">共享</a> <a href="servers.aspx?action=del&gameid=<%# Eval("id") %>">删除</a></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<webdiyer:AspNetPager ID="ListPage" runat="server" PageSize="20" OnPageChanging="ListPage_PageChanging" />
<asp:Button ID="deleteServers" runat="server" Text="删除选中" OnClick="deleteServers_Click" />
<asp:Button ID="saveIndex" runat="server" Text="保存排序" OnClick="saveIndex_Click" />
</form>
</body>
</html>
