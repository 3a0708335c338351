<%@ Page Title="New Enquiry" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Create.aspx.cs" Inherits="CustomerContactSystem.WebForms.Enquiries.Create" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>New Enquiry</h2>
    <p><asp:HyperLink ID="CreateKnownEnquiryLink" runat="server">For a known customer (find the customer first)</asp:HyperLink></p>
    <p><asp:HyperLink ID="CreateAnonEnquiryLink" runat="server">For an anonymous customer</asp:HyperLink></p>
</asp:Content>
