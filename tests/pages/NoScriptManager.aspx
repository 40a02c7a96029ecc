<%@ Page Language="C#" %>
<%@ Register Assembly="Quasatec.OrderedImageLoading.Controls" Namespace="Quasatec.OrderedImageLoading.Controls" TagPrefix="qc" %>
<qc:ImageLoadingManager ID="ImageLoadingManager1" runat="server" />
