<%@ Page Title="New Enquiry: Type" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Create2.aspx.cs" Inherits="CustomerContactSystem.WebForms.Enquiries.Create2" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>New Enquiry: Type</h2>
    <p><asp:HyperLink ID="CreateForFollowUpEnquiryLink" runat="server">For follow up (refer to a colleague)</asp:HyperLink></p>
    <p><asp:HyperLink ID="CreateFirstPointEnquiryLink" runat="server">Resolved at first point of contact</asp:HyperLink></p>
</asp:Content>
