<%@ Application Codebehind="Global.asax.cs" Inherits="DraraTro.MvcApplication" Language="C#" %>
