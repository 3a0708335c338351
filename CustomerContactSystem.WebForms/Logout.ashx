<%@ WebHandler Language="C#" Class="CustomerContactSystem.WebForms.Logout" %>
