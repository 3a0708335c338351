<%@ Page Title="Set as Anonymous" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="SetAsAnon.aspx.cs" Inherits="CustomerContactSystem.WebForms.Enquiries.SetAsAnon" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Set as Anonymous</h2>
    <p>Enquiry <asp:HyperLink ID="EnquiryIdCaption" runat="server" /></p>
    <p>Remove the customer from this enquiry?</p>
    <p><asp:Button ID="SubmitSetAsAnon" runat="server" Text="Set as anonymous" OnClick="SubmitSetAsAnonClick" /></p>
    <p><asp:HyperLink ID="CancelSetAsAnonLink" runat="server">Cancel</asp:HyperLink></p>
</asp:Content>
