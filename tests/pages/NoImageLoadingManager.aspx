<%@ Page Language="C#" %>
<%@ Register Assembly="Quasatec.OrderedImageLoading.Controls" Namespace="Quasatec.OrderedImageLoading.Controls" TagPrefix="qc" %>
<qc:OrderedImage ID="Image1" runat="server" ImageUrl="~/image.gif" />
