<%@ Page Language="C#" Inherits="NWFreight.Default" %>
<form id="frmDefault" runat="server">
Customer ID: <asp:TextBox ID="txtCustomerID" runat="server" />
<asp:Button ID="btnBalance" runat="server" Text="Freight total" OnClick="btnBalance_Click" />
<asp:Label ID="lblResult" runat="server" />
</form>
