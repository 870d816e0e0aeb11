<%-- Stand-in for the site's sign-in page, which is not part of this code: it copies each
     query-string value into Session under its own name and opens the home page. --%>
<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        foreach (string sKey in Request.QueryString)
            Session[sKey] = Request.QueryString[sKey];
        Response.Redirect("~/iNetNet/Home.aspx", false);
    }
</script>
