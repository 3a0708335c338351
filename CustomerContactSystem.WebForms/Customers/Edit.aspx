<%@ Page Title="Edit Customer" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Edit.aspx.cs" Inherits="CustomerContactSystem.WebForms.Customers.Edit" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Edit Customer</h2>
    <p><asp:HyperLink ID="ReturnToSearchLink" runat="server">Back to search</asp:HyperLink></p>
    <p><asp:Label ID="SaveCustomerResultMessage" runat="server" CssClass="error" /></p>
    <p><asp:Label ID="FirstNameCaption" runat="server" AssociatedControlID="FirstName" Text="First name" /><asp:TextBox ID="FirstName" runat="server" /></p>
    <p><asp:Label ID="SecondNameCaption" runat="server" AssociatedControlID="SecondName" Text="Second name" /><asp:TextBox ID="SecondName" runat="server" /></p>
    <p><asp:Label ID="Address1Caption" runat="server" AssociatedControlID="Address1" Text="Address 1" /><asp:TextBox ID="Address1" runat="server" /></p>
    <p><asp:Label ID="Address2Caption" runat="server" AssociatedControlID="Address2" Text="Address 2" /><asp:TextBox ID="Address2" runat="server" /></p>
    <p><asp:Label ID="Address3Caption" runat="server" AssociatedControlID="Address3" Text="Address 3" /><asp:TextBox ID="Address3" runat="server" /></p>
    <p><asp:Label ID="Address4Caption" runat="server" AssociatedControlID="Address4" Text="Address 4" /><asp:TextBox ID="Address4" runat="server" /></p>
    <p><asp:Label ID="Address5Caption" runat="server" AssociatedControlID="Address5" Text="Address 5" /><asp:TextBox ID="Address5" runat="server" /></p>
    <p><asp:Label ID="EmailCaption" runat="server" AssociatedControlID="Email" Text="Email" /><asp:TextBox ID="Email" runat="server" /></p>
    <p><asp:Label ID="PhoneCaption" runat="server" AssociatedControlID="Phone" Text="Phone" /><asp:TextBox ID="Phone" runat="server" /></p>
    <p><asp:Label ID="FaxCaption" runat="server" AssociatedControlID="Fax" Text="Fax" /><asp:TextBox ID="Fax" runat="server" /></p>
    <p><asp:Label ID="ContactableCaption" runat="server" AssociatedControlID="Contactable" Text="Can be contacted for feedback" /><asp:CheckBox ID="Contactable" runat="server" /></p>
    <p><asp:Label ID="FlaggedCaption" runat="server" AssociatedControlID="Flagged" Text="Flagged" /><asp:CheckBox ID="Flagged" runat="server" /></p>
    <p><asp:Button ID="SaveCustomer" runat="server" Text="Save" OnClick="SaveCustomerClick" /></p>
</asp:Content>
