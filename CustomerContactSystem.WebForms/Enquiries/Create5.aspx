<%@ Page Title="Enquiry Created" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Create5.aspx.cs" Inherits="CustomerContactSystem.WebForms.Enquiries.Create5" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Enquiry Created</h2>
    <ul>
        <li><asp:HyperLink ID="ViewEnquiryLink" runat="server">View the enquiry</asp:HyperLink></li>
        <li><asp:HyperLink ID="AddCommentLink" runat="server">Add a comment</asp:HyperLink></li>
        <li><asp:HyperLink ID="AddDocumentLink" runat="server">Add a document</asp:HyperLink></li>
        <li><asp:HyperLink ID="CreateEnquiryLink" runat="server">Create another enquiry</asp:HyperLink></li>
    </ul>
</asp:Content>
