<%@ Page Title="Settings Check" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="SettingsCheck.aspx.cs" Inherits="CustomerContactSystem.WebForms.SettingsCheck" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Settings Check</h2>
    <table>
        <tr><th>Fix Your Street connection</th><td><asp:Literal ID="FysConnectionCheck" runat="server" /></td></tr>
        <tr><th>Database connection</th><td><asp:Literal ID="DatabaseConnectionCheck" runat="server" /></td></tr>
        <tr><th>AdminUsername</th><td><asp:Literal ID="AdminUsernameCheck" runat="server" /></td></tr>
        <tr><th>DefaultGroupId</th><td><asp:Literal ID="DefaultGroupCheck" runat="server" /></td></tr>
        <tr><th>DefaultRoleId</th><td><asp:Literal ID="DefaultRoleCheck" runat="server" /></td></tr>
        <tr><th>CategoryMatchUps</th><td><asp:Literal ID="CategoryMatchUpsCheck" runat="server" /></td></tr>
        <tr><th>DefaultFysClassification</th><td><asp:Literal ID="DefaultClassificationCheck" runat="server" /></td></tr>
        <tr><th>DefaultFysSubmitter</th><td><asp:Literal ID="DefaultSubmitterCheck" runat="server" /></td></tr>
        <tr><th>DefaultFysReferee</th><td><asp:Literal ID="DefaultRefereeCheck" runat="server" /></td></tr>
        <tr><th>FysSourceId</th><td><asp:Literal ID="DefaultSourceCheck" runat="server" /></td></tr>
    </table>
</asp:Content>
