<%@ Application Codebehind="Global.asax.cs" Inherits="webbox_api.WebApiApplication" Language="C#" %>
