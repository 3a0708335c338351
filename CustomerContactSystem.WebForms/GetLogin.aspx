<%@ Page Title="Get Login" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="GetLogin.aspx.cs" Inherits="CustomerContactSystem.WebForms.GetLogin" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Forgotten your login?</h2>
    <asp:PlaceHolder ID="RetrievalFormContent" runat="server">
        <p><asp:Label ID="ErrorMsg" runat="server" CssClass="error" /></p>
        <p><asp:Label runat="server" AssociatedControlID="DepartmentList" Text="Department" /><asp:DropDownList ID="DepartmentList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DepartmentListSelectedIndexChanged" /></p>
        <p><asp:Label runat="server" AssociatedControlID="UserList" Text="Your name" /><asp:DropDownList ID="UserList" runat="server"><asp:ListItem Value="0">--Select Your Name--</asp:ListItem></asp:DropDownList></p>
        <p><asp:Button ID="RetrieveLogin" runat="server" Text="Email my login" OnClick="RetrieveLoginClick" /></p>
    </asp:PlaceHolder>
    <asp:PlaceHolder ID="ThankYouContent" runat="server" Visible="false">
        <p>Thank you. Your login details have been emailed to you.</p>
    </asp:PlaceHolder>
</asp:Content>
