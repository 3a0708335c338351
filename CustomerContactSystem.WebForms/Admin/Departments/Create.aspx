<%@ Page Title="Create Department" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Create.aspx.cs" Inherits="CustomerContactSystem.WebForms.Admin.Departments.Create" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Create Department</h2>
    <p><asp:Label ID="CreateNewDepartmentResultMessage" runat="server" CssClass="error" /></p>
    <p><asp:Label ID="DepartmentNameCaption" runat="server" AssociatedControlID="DepartmentName" Text="Department name" /><asp:TextBox ID="DepartmentName" runat="server" /></p>
    <p><asp:Button ID="CreateNewDepartment" runat="server" Text="Create" OnClick="CreateNewDepartmentClick" /></p>
</asp:Content>
