<%@ Page Language="C#" ContentType="application/json" %><%= WebSoftwareUpdaterClient.SoftwareUpdaterWebClient.CheckForUpdate(Request["name"], Request["version"]) %>
