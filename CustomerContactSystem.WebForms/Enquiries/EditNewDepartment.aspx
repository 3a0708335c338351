<%@ Page Title="Edit Enquiry: New Department" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="EditNewDepartment.aspx.cs" Inherits="CustomerContactSystem.WebForms.Enquiries.EditNewDepartment" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Edit Enquiry: New Department</h2>
    <p>Enquiry <asp:HyperLink ID="EnquiryIdCaption" runat="server" /></p>
    <p><asp:Label ID="UpdateEnquiryResultMessage" runat="server" CssClass="error" /></p>
    <p><asp:Label ID="CategoriesCaption" runat="server" AssociatedControlID="Categories" Text="Category" /><asp:DropDownList ID="Categories" runat="server" /></p>
    <p><asp:Button ID="UpdateEnquiry" runat="server" Text="Save" OnClick="UpdateEnquiryClick" /></p>
</asp:Content>
