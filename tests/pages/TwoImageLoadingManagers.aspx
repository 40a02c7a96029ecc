<%@ Page Language="C#" %>
<qc:ImageLoadingManager ID="ImageLoadingManager1" runat="server" />
<qc:ImageLoadingManager ID="ImageLoadingManager2" runat="server" />
