<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="Header" Src="~/UserControls/UserRegistrationHeader.ascx" %>
<html>
<body>
<form id="form1" runat="server">
<uc:Header ID="Header1" runat="server" />
</form>
</body>
</html>
