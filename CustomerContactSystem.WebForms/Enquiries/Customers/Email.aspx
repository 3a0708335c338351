<%@ Page Title="Email Customer" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Email.aspx.cs" Inherits="CustomerContactSystem.WebForms.Enquiries.Customers.Email" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Email Customer</h2>
    <p>Enquiry <asp:HyperLink ID="EnquiryIdCaption" runat="server" /></p>
    <p><asp:Label ID="SubmitEmailResultMessage" runat="server" CssClass="error" /></p>
    <p><asp:Label ID="EmailFromCaption" runat="server" AssociatedControlID="EmailFrom" Text="From" /><asp:TextBox ID="EmailFrom" runat="server" /></p>
    <p><asp:Label ID="EmailToCaption" runat="server" AssociatedControlID="EmailTo" Text="To" /><asp:TextBox ID="EmailTo" runat="server" /></p>
    <p><asp:Label ID="EmailSubjectCaption" runat="server" AssociatedControlID="EmailSubject" Text="Subject" /><asp:TextBox ID="EmailSubject" runat="server" /></p>
    <p><asp:Label ID="EmailContentCaption" runat="server" AssociatedControlID="EmailContent" Text="Message" /><asp:TextBox ID="EmailContent" runat="server" TextMode="MultiLine" /></p>
    <p><asp:Button ID="SubmitEmail" runat="server" Text="Send" OnClick="SubmitEmailClick" /></p>
</asp:Content>
