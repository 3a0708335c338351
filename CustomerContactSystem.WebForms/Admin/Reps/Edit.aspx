<%@ Page Title="Edit Rep" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Edit.aspx.cs" Inherits="CustomerContactSystem.WebForms.Admin.Reps.Edit" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Edit Rep</h2>
    <p><asp:Label ID="ErrorMsg" runat="server" CssClass="error" /></p>
    <p><asp:Label ID="FirstNameCaption" runat="server" AssociatedControlID="FirstName" Text="First name" /><asp:TextBox ID="FirstName" runat="server" /></p>
    <p><asp:Label ID="SecondNameCaption" runat="server" AssociatedControlID="SecondName" Text="Second name" /><asp:TextBox ID="SecondName" runat="server" /></p>
    <p><asp:Label ID="EmailCaption" runat="server" AssociatedControlID="Email" Text="Email" /><asp:TextBox ID="Email" runat="server" /></p>
    <p><asp:Label ID="IsActiveCaption" runat="server" AssociatedControlID="IsActive" Text="Active" /><asp:CheckBox ID="IsActive" runat="server" /></p>
    <p><asp:Button ID="UpdateRep" runat="server" Text="Save" OnClick="UpdateRepClick" /></p>
</asp:Content>
