<%@ Application Language="C#" Inherits="CustomerContactSystem.WebForms.Global" %>
