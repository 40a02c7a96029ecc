<%@ Control Language="C#" %>
<qc:OrderedImage ID="Image" runat="server" ImageUrl='<%# "bound.gif" %>' LoadingOrder='<%# 2 %>' />
