<%@ WebService Language="C#" Class="CustomerContactSystem.WebForms.Services.CustomerContactSystemService" %>
