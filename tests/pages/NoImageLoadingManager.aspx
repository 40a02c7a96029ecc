<%@ Page Language="C#" %>
<qc:OrderedImage ID="Image1" runat="server" ImageUrl="~/image.gif" />
