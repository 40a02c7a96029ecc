<%@ Page Language="C#" %>
<script runat="server">void Page_Load() { DataBind(); }</script>
<form runat="server"><asp:ScriptManager runat="server" /><qc:ImageLoadingManager runat="server" />
<qc:BoundImage runat="server" /><qc:OrderedImage ID="Hidden" runat="server" Visible="false" /></form>
