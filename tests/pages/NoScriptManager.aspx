<%@ Page Language="C#" %>
<qc:ImageLoadingManager ID="ImageLoadingManager1" runat="server" />
