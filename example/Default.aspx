<%@ Page Language="C#" %>
<%@ Register Assembly="Quasatec.OrderedImageLoading.Controls" Namespace="Quasatec.OrderedImageLoading.Controls" TagPrefix="qc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Ordered image loading</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <qc:ImageLoadingManager ID="ImageLoadingManager1" runat="server" />

        <%-- Document order is not loading order: yellow, red, green, then blue. --%>
        <qc:OrderedImage ID="RedImage" runat="server" ImageUrl="~/images/red.gif" LoadingOrder="2" Width="120px" Height="80px" />
        <qc:OrderedImage ID="BlueImage" runat="server" ImageUrl="~/images/blue.gif" LoadingOrder="4" Width="90px" />
        <qc:OrderedImage ID="GreenImage" runat="server" ImageUrl="~/images/green.gif" LoadingOrder="3" />
        <qc:OrderedImage ID="YellowImage" runat="server" ImageUrl="~/images/yellow.gif" LoadingOrder="1" Width="50px" Height="50px" />
    </form>
</body>
</html>
