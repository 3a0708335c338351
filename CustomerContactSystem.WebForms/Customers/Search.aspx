<%@ Page Title="Customers" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Search.aspx.cs" Inherits="CustomerContactSystem.WebForms.Customers.Search" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Customers</h2>
    <p><asp:HyperLink ID="CreateNewLink" runat="server">New customer</asp:HyperLink></p>
    <div id="SearchForm" runat="server" class="search-form">
    <p><asp:Label ID="FirstNameCaption" runat="server" AssociatedControlID="FirstName" Text="First name" /><asp:TextBox ID="FirstName" runat="server" /></p>
    <p><asp:Label ID="SecondNameCaption" runat="server" AssociatedControlID="SecondName" Text="Second name" /><asp:TextBox ID="SecondName" runat="server" /></p>
    <p><asp:Label ID="AddressCaption" runat="server" AssociatedControlID="Address" Text="Address" /><asp:TextBox ID="Address" runat="server" /></p>
    <p><asp:Label ID="ContactableOnlyCaption" runat="server" AssociatedControlID="ContactableOnly" Text="Contactable only" /><asp:CheckBox ID="ContactableOnly" runat="server" /></p>
    <p><asp:Button ID="SearchCustomers" runat="server" Text="Search" OnClick="SearchCustomersClick" /></p>
    </div>
    <p><asp:Label ID="SearchResultMessage" runat="server" /></p>
    <ul id="PagingList" runat="server" class="paging">
        <li><asp:HyperLink ID="FirstLink" runat="server">First</asp:HyperLink></li>
        <li><asp:HyperLink ID="PreviousLink" runat="server">Previous</asp:HyperLink></li>
        <li><asp:Literal ID="PagingInfo" runat="server" /></li>
        <li><asp:HyperLink ID="NextLink" runat="server">Next</asp:HyperLink></li>
        <li><asp:HyperLink ID="LastLink" runat="server">Last</asp:HyperLink></li>
    </ul>
    <p><asp:HyperLink ID="ExcelLink" runat="server"><asp:Image ID="ExcelImage" runat="server" AlternateText="Export to Excel" /></asp:HyperLink></p>
    <asp:Repeater ID="CustomerList" runat="server" OnItemDataBound="CustomerListItemDataBound">
        <HeaderTemplate><table><tr><th>Name</th><th>Address</th><th>Contactable</th><th id="OptionsHeader" runat="server">Options</th></tr></HeaderTemplate>
        <ItemTemplate><tr>
            <td id="NameCell" runat="server"><%# HttpUtility.HtmlEncode(Eval("FullName")) %></td>
            <td id="AddressCell" runat="server"><%# HttpUtility.HtmlEncode(Eval("AddressLine")) %></td>
            <td id="ContactableCell" runat="server"><%# HttpUtility.HtmlEncode(Eval("CanBeContactedForFeedback")) %></td>
            <td id="OptionsCell" runat="server"><asp:HyperLink ID="UseInNewEnquiryLink" runat="server">New enquiry</asp:HyperLink>
                <asp:HyperLink ID="ViewEnquiriesLink" runat="server">Enquiries</asp:HyperLink>
                <asp:HyperLink ID="EditCustomerLink" runat="server">Edit</asp:HyperLink></td>
        </tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
