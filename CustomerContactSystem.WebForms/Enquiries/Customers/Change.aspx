<%@ Page Title="Change Customer" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Change.aspx.cs" Inherits="CustomerContactSystem.WebForms.Enquiries.Customers.Change" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Change Customer</h2>
    <p>Enquiry <asp:HyperLink ID="EnquiryIdCaption" runat="server" /></p>
    <p>Current customer: <asp:Literal ID="CurrentCustomer" runat="server" /></p>
    <p><asp:HyperLink ID="CreateNewLink" runat="server">New customer for this enquiry</asp:HyperLink></p>
    <div id="SearchForm" runat="server" class="search-form">
    <p><asp:Label ID="FirstNameCaption" runat="server" AssociatedControlID="FirstName" Text="First name" /><asp:TextBox ID="FirstName" runat="server" /></p>
    <p><asp:Label ID="SecondNameCaption" runat="server" AssociatedControlID="SecondName" Text="Second name" /><asp:TextBox ID="SecondName" runat="server" /></p>
    <p><asp:Label ID="AddressCaption" runat="server" AssociatedControlID="Address" Text="Address" /><asp:TextBox ID="Address" runat="server" /></p>
    <p><asp:Button ID="SearchCustomers" runat="server" Text="Search" OnClick="SearchCustomersClick" /></p>
    </div>
    <p><asp:Label ID="SearchResultMessage" runat="server" /></p>
    <asp:Repeater ID="CustomerList" runat="server" OnItemDataBound="CustomerListItemDataBound">
        <HeaderTemplate><table><tr><th>Name</th><th>Address</th><th></th></tr></HeaderTemplate>
        <ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(Eval("FullName")) %></td><td><%# HttpUtility.HtmlEncode(Eval("AddressLine")) %></td>
            <td><asp:HyperLink ID="UseInCurrentEnquiryLink" runat="server">Use in this enquiry</asp:HyperLink></td></tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
