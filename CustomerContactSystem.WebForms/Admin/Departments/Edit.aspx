<%@ Page Title="Edit Department" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Edit.aspx.cs" Inherits="CustomerContactSystem.WebForms.Admin.Departments.Edit" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Edit Department</h2>
    <p><asp:Label ID="SaveDepartmentResultMessage" runat="server" CssClass="error" /></p>
    <p><asp:Label ID="DepartmentNameCaption" runat="server" AssociatedControlID="DepartmentName" Text="Department name" /><asp:TextBox ID="DepartmentName" runat="server" /></p>
    <p><asp:Button ID="SaveDepartment" runat="server" Text="Save" OnClick="SaveDepartmentClick" /></p>
</asp:Content>
