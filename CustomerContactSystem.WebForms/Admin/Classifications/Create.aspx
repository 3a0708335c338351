<%@ Page Title="Create Classification" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Create.aspx.cs" Inherits="CustomerContactSystem.WebForms.Admin.Classifications.Create" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Create Classification</h2>
    <p><asp:Label ID="CreateNewClassificationResultMessage" runat="server" CssClass="error" /></p>
    <p><asp:Label ID="ClassificationNameCaption" runat="server" AssociatedControlID="ClassificationName" Text="Classification" /><asp:TextBox ID="ClassificationName" runat="server" /></p>
    <p><asp:Button ID="CreateNewClassification" runat="server" Text="Create" OnClick="CreateNewClassificationClick" /></p>
</asp:Content>
