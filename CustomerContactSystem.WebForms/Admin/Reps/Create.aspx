<%@ Page Title="Create Rep" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Create.aspx.cs" Inherits="CustomerContactSystem.WebForms.Admin.Reps.Create" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Create Rep</h2>
    <p><asp:Label ID="ErrorMsg" runat="server" CssClass="error" /></p>
    <p><asp:Label ID="FirstNameCaption" runat="server" AssociatedControlID="FirstName" Text="First name" /><asp:TextBox ID="FirstName" runat="server" /></p>
    <p><asp:Label ID="SecondNameCaption" runat="server" AssociatedControlID="SecondName" Text="Second name" /><asp:TextBox ID="SecondName" runat="server" /></p>
    <p><asp:Label ID="EmailCaption" runat="server" AssociatedControlID="Email" Text="Email" /><asp:TextBox ID="Email" runat="server" /></p>
    <p><asp:Button ID="CreateNewRep" runat="server" Text="Create" OnClick="CreateNewRepClick" /></p>
</asp:Content>
