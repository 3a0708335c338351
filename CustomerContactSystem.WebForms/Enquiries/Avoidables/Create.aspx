<%@ Page Title="Mark Avoidable" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Create.aspx.cs" Inherits="CustomerContactSystem.WebForms.Enquiries.Avoidables.Create" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Mark Avoidable</h2>
    <p>Enquiry <asp:HyperLink ID="EnquiryIdCaption" runat="server" /></p>
    <p><asp:Label ID="SubmitAvoidableResultMessage" runat="server" CssClass="error" /></p>
    <p><asp:Label ID="AvoidableReasonCaption" runat="server" AssociatedControlID="AvoidableReason" Text="Why it was avoidable" /><asp:TextBox ID="AvoidableReason" runat="server" TextMode="MultiLine" /></p>
    <p><asp:Button ID="SubmitAvoidable" runat="server" Text="Save" OnClick="SubmitAvoidableClick" /></p>
</asp:Content>
