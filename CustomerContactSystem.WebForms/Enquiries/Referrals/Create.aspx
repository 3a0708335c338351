<%@ Page Title="Refer Enquiry" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Create.aspx.cs" Inherits="CustomerContactSystem.WebForms.Enquiries.Referrals.Create" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Refer Enquiry</h2>
    <p>Enquiry <asp:HyperLink ID="EnquiryIdCaption" runat="server" /></p>
    <p><asp:Label ID="ReferEnquiryResultMessage" runat="server" CssClass="error" /></p>
    <p><asp:Label ID="RefereesCaption" runat="server" AssociatedControlID="Referees" Text="Refer to" /><asp:DropDownList ID="Referees" runat="server" /></p>
    <p><asp:Button ID="ReferEnquiry" runat="server" Text="Refer" OnClick="ReferEnquiryClick" /></p>
</asp:Content>
