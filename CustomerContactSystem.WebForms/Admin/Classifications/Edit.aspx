<%@ Page Title="Edit Classification" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Edit.aspx.cs" Inherits="CustomerContactSystem.WebForms.Admin.Classifications.Edit" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Edit Classification</h2>
    <p><asp:Label ID="SaveClassificationResultMessage" runat="server" CssClass="error" /></p>
    <p><asp:Label ID="ClassificationNameCaption" runat="server" AssociatedControlID="ClassificationName" Text="Classification" /><asp:TextBox ID="ClassificationName" runat="server" /></p>
    <p><asp:Button ID="SaveClassification" runat="server" Text="Save" OnClick="SaveClassificationClick" /></p>
</asp:Content>
