<%@ Page Title="Create Category" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Create.aspx.cs" Inherits="CustomerContactSystem.WebForms.Admin.Categories.Create" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Create Category</h2>
    <p><asp:Label ID="ErrorMsg" runat="server" CssClass="error" /></p>
    <p><asp:Label ID="DepartmentListCaption" runat="server" AssociatedControlID="DepartmentList" Text="Department" /><asp:DropDownList ID="DepartmentList" runat="server" /></p>
    <p><asp:Label ID="CategoryNameCaption" runat="server" AssociatedControlID="CategoryName" Text="Category name" /><asp:TextBox ID="CategoryName" runat="server" /></p>
    <p><asp:Button ID="CreateNewCategory" runat="server" Text="Create" OnClick="CreateNewCategoryClick" /></p>
</asp:Content>
