<%@ Page Title="Edit Category" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Edit.aspx.cs" Inherits="CustomerContactSystem.WebForms.Admin.Categories.Edit" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Edit Category</h2>
    <p><asp:Label ID="ErrorMsg" runat="server" CssClass="error" /></p>
    <p><asp:Label ID="DepartmentListCaption" runat="server" AssociatedControlID="DepartmentList" Text="Department" /><asp:DropDownList ID="DepartmentList" runat="server" /></p>
    <p><asp:Label ID="CategoryNameCaption" runat="server" AssociatedControlID="CategoryName" Text="Category name" /><asp:TextBox ID="CategoryName" runat="server" /></p>
    <p><asp:Label ID="AvailableForSelectionCaption" runat="server" AssociatedControlID="AvailableForSelection" Text="Available for selection" /><asp:CheckBox ID="AvailableForSelection" runat="server" /></p>
    <p><asp:Button ID="SaveCategory" runat="server" Text="Save" OnClick="SaveCategoryClick" /></p>
</asp:Content>
