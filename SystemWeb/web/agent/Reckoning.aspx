<%@ Page Language="C#" Inherits="Agent_Reckoning" %>
<html>
<head><title>申请结算</title></head>
<body>
<form id="form1" runat="server">
<p>代理：<%= agentName %> 可结算金额：<asp:Label ID="labPrice" runat="server" /></p>
备注：<asp:TextBox ID="txtRemark" runat="server" />
<asp:Button ID="Btn_Submit" runat="server" Text="申请结算" OnClick="Btn_Submit_Click" />
<asp:GridView ID="MGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="id" HeaderText="ID" />
<asp:BoundField DataField="remark" HeaderText="备注" />
<asp:BoundField DataField="Status" HeaderText="状态" />
<asp:BoundField DataField="date" HeaderText="申请时间" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
