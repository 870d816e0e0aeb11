// Runs against the site that ./start serves on 127.0.0.1:8080, its database and RabbitMQ.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using RabbitMQ.Client;
using Xunit;

public class HeaderTests
{
    /// <summary>
    /// These market flags are sent with every sign-in unless a test passes its own. MSXSPT starts
    /// OFF, so the first test can switch it ON with a plain Replace.
    /// </summary>
    const string Markets = "CONST_STR_ENABLE_MARKET_NSEEQ=ON&CONST_STR_ENABLE_MARKET_NSEFAO=OFF&CONST_STR_ENABLE_MARKET_BSEEQ=ON"
        + "&CONST_STR_ENABLE_MARKET_MCXFUT=OFF&CONST_STR_ENABLE_MARKET_MCXSPT=ON&CONST_STR_ENABLE_MARKET_NCDEXFUT=ON"
        + "&CONST_STR_ENABLE_MARKET_NCDEXSPT=OFF&CONST_STR_ENABLE_MARKET_MSXFUT=OFF&CONST_STR_ENABLE_MARKET_MSXSPT=OFF";
    /// <summary>
    /// Resolved from the test output folder to src/App_Data/Main.db, the same file the running site
    /// reads.
    /// </summary>
    static readonly string Db = Path.Combine(AppContext.BaseDirectory, "../../../../src/App_Data/Main.db");

    static string Sql(string sSql)
    {
        // The sqlite3 command-line tool runs each statement. ".timeout 5000" makes it wait up to 5
        // seconds for a lock held by the site instead of failing at once.
        var psi = new ProcessStartInfo("sqlite3", new[] { "-cmd", ".timeout 5000", Db, sSql }) { RedirectStandardOutput = true };
        using var p = Process.Start(psi);
        // The output is read before WaitForExit so a full pipe cannot stall the child. Trimming
        // drops the final newline, so multi-row results come back as "|"-separated columns joined
        // by "\n", as the logout test compares.
        string sOut = p.StandardOutput.ReadToEnd().Trim();
        p.WaitForExit();
        return sOut;
    }

    // Signs in through the stand-in Login.aspx, then works the header as a user does.
    class Browser
    {
        static readonly Uri Site = new Uri("http://127.0.0.1:8080/");
        public readonly CookieContainer Cookies = new CookieContainer();
        readonly HttpClient http;

        /// <summary>
        /// Redirects are not followed, so tests read the Location header rather than the target
        /// page. The shared CookieContainer keeps the ASP.NET session between calls.
        /// </summary>
        Browser() => http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = Cookies }) { BaseAddress = Site };

        /// <summary>
        /// Throws if the site has not yet set the session cookie, because the cookie lookup then
        /// returns null.
        /// </summary>
        public string SessionId => Cookies.GetCookies(Site)["ASP.NET_SessionId"].Value;

        public static async Task<Browser> SignIn(string sQuery, string sMarkets = Markets)
        {
            // Each sign-in starts a new Browser with empty cookies, so no session carries over
            // from an earlier sign-in.
            var b = new Browser();
            var r = await b.http.GetAsync("Login.aspx?" + sQuery + "&" + sMarkets);
            Assert.Equal("/iNetNet/Home.aspx", r.Headers.Location.OriginalString);
            return b;
        }

        public Task<string> Home() => http.GetStringAsync("iNetNet/Home.aspx");

        public async Task<HttpResponseMessage> Click(string sId)
        {
            string sPage = await Home();
            // Pulls hidden WebForms fields out of the freshly loaded page. A missing field yields
            // "" because an unmatched group's Value is empty.
            string Field(string n) => Regex.Match(sPage, "id=\"" + n + "\" value=\"([^\"]*)\"").Groups[1].Value;
            // The __EVENTTARGET "Header1$" plus the id is how a WebForms LinkButton postback names
            // its control, so the page runs that button's click handler in the Header1 control.
            return await http.PostAsync("iNetNet/Home.aspx", new FormUrlEncodedContent(new Dictionary<string, string> {
                ["__EVENTTARGET"] = "Header1$" + sId, ["__EVENTARGUMENT"] = "",
                ["__VIEWSTATE"] = Field("__VIEWSTATE"), ["__EVENTVALIDATION"] = Field("__EVENTVALIDATION") }));
        }

        /// <summary>
        /// Null when the click answers without a redirect, as the alert responses do.
        /// </summary>
        public async Task<string> ClickTo(string sId) => (await Click(sId)).Headers.Location?.OriginalString;
    }

    [Fact]
    public async Task HeaderShowsDateTickerAndIndexesByMode()
    {
        // Replaces all index rows. Values are in hundredths: 10550 against a close of 10000 shows
        // 105.50 with a change of 5.50 and 5.50%. Likewise, 9800 against 10000 shows 98.00, -2.00
        // and -2.00%.
        Sql("DELETE FROM IndexInfo; INSERT INTO IndexInfo VALUES (26000,10550,10000,10600,9900,10000),(-31,9800,9900,10000,9700,10000),(323,5000,5000,5000,5000,0),(103,700,700,700,700,700),(40,1234,1234,1234,1234,1234);");

        string sPage = await (await Browser.SignIn("MODE=&UserID=load&Ticker=Markets+open", Markets.Replace("MSXSPT=OFF", "MSXSPT=ON"))).Home();
        // The expected date is UTC plus 330 minutes, that is UTC+05:30, as month abbreviation,
        // two-digit day and year, followed by a space.
        Assert.Contains(">" + DateTime.UtcNow.AddMinutes(330).ToString("MMM dd yyyy ") + "</span>", sPage);
        Assert.Contains("<div id=\"Header1_divTicker\">Markets open</div>", sPage);
        Assert.Contains("105.50 (<label style='color:blue' title='5.50%'>5.50 <img src='../images/ArrowUp.gif'", sPage);
        Assert.Contains("98.00 (<label style='color:red' title='-2.00%'>-2.00 <img src='../images/ArrowDown.gif'", sPage);
        // The row whose close is 0 shows 5000 as 50.00 with a zero change and no coloured label.
        Assert.Contains(">50.00 ( 0.00 )<", sPage);
        Assert.Contains(">NCDEX AGRI</a>", sPage);
        // 1234 with an equal close of 1234 gives 12.34 ( 0.00 ). It only appears because this
        // sign-in turned MSXSPT on.
        Assert.Contains("Header1_tdMSX1\" style=\"border-style:None;border-bottom:Solid 1px;text-align:right;\">12.34 ( 0.00 )<", sPage);

        // Streaming mode hides the logon cell, the ticker and the index names.
        sPage = await (await Browser.SignIn("MODE=Streaming&UserID=load")).Home();
        Assert.DoesNotContain("Header1_tdLogon", sPage);
        Assert.DoesNotContain("Header1_divTicker", sPage);
        Assert.DoesNotContain("NIFTY", sPage);

        // WebAdmin mode with an empty UserID hides user details, ticker, indexes and menu.
        var b = await Browser.SignIn("MODE=WebAdmin&UserID=");
        sPage = await b.Home();
        foreach (string sId in new[] { "tblUserDtl", "divTicker", "tblIndex", "tblMenu" })
            Assert.DoesNotContain("Header1_" + sId, sPage);
        Assert.Contains(">NIFTY</a>", await b.Home());  // MODE was cleared

        // Product=diet drops the menu and the MSX cells but keeps the index links.
        sPage = await (await Browser.SignIn("MODE=&UserID=load&Product=diet")).Home();
        Assert.DoesNotContain("Header1_tblMenu", sPage);
        Assert.DoesNotContain("Header1_tdMSX", sPage);
        Assert.Contains(">NIFTY</a>", sPage);
    }

    [Theory]
    [InlineData("lbtnNSE", "/iNetNet/IndexDetails.aspx?Index=NSE")]
    [InlineData("lbtnBSE", "/iNetNet/IndexDetails.aspx?Index=BSE")]
    [InlineData("lbtnMCX", "/iNetNet/IndexDetails.aspx?Index=MCX")]
    [InlineData("lbtnNCDEX", "/iNetNet/IndexDetails.aspx?Index=NCDEX")]
    [InlineData("lbTrading", "/iNetNet/MarketWatch.aspx")]
    [InlineData("lbIPO", "/eIPO/AuthenticateNetnet.aspx?UserId=link")]
    [InlineData("lbPMS", "/PMS/frmPortfolioSummary.aspx")]
    [InlineData("lbAlerts", "/Alerts/PriceAlerts.aspx")]
    [InlineData("LinkButton1", "/Sitemap.aspx")]
    [InlineData("lbUserDetails", "/EndUser/UserDetails.aspx")]
    public async Task LinksRedirect(string sId, string sLocation)
    {
        // Each link is clicked from a fresh sign-in as user "link" in group G1; the IPO target
        // carries that user id.
        Assert.Equal(sLocation, await (await Browser.SignIn("MODE=&UserID=link&GroupID=G1")).ClickTo(sId));
    }

    [Fact]
    public async Task MutualFundAndIpoBiddingFollowProductsAllowed()
    {
        // Rows with the "pa" prefix are deleted first, so every run starts from the same data. As
        // the assertions pair them, the third ProductsAllowed column gates Mutual Fund and the
        // fourth gates IPO bidding: pa1/G1 ('Y','N') gets the fund link and the POA alert, and
        // pa2/G1 ('N','Y') the reverse.
        Sql("DELETE FROM UserInfo WHERE sUserID LIKE 'pa%'; DELETE FROM ProductsAllowed WHERE sUserID LIKE 'pa%';"
            + "INSERT INTO UserInfo (sUserID, sGroupID, WEBADMINConString) VALUES ('pa1','G1','Data Source=|DataDirectory|Main.db'),('pa2','G1','Data Source=|DataDirectory|Main.db');"
            + "INSERT INTO ProductsAllowed VALUES ('pa1','G1','Y','N'),('pa2','G1','N','Y'),('pa2','G2','Y','N');");
        const string sMFAlert = "alert('Permission for Mutual Fund", sPOAAlert = "alert('POA is not submitted";

        var b = await Browser.SignIn("MODE=&UserID=pa1&GroupID=G1");
        // The expected fund link repeats the user id as SessionID.
        Assert.Equal("/MutualFund/frmSchemeLookUp.aspx?UserID=pa1&SessionID=pa1", await b.ClickTo("lbMF"));
        Assert.Contains(sPOAAlert, await (await b.Click("lbIPOC")).Content.ReadAsStringAsync());

        // pa2 also has a G2 row allowing Mutual Fund, so the alert below shows that only the
        // signed-in group's row counts.
        b = await Browser.SignIn("MODE=&UserID=pa2&GroupID=G1");
        Assert.Equal("/IPOWEB/frmIPOLookUp.aspx", await b.ClickTo("lbIPOC"));
        Assert.Contains(sMFAlert, await (await b.Click("lbMF")).Content.ReadAsStringAsync());

        b = await Browser.SignIn("MODE=&UserID=pa1&GroupID=G3");  // no row for this group
        Assert.Contains(sMFAlert, await (await b.Click("lbMF")).Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task GatewaysAndBackOfficeCarryTheUser()
    {
        // The user row's PGOMIP value is expected as the manager id on both gateway links.
        Sql("DELETE FROM UserInfo WHERE sUserID = 'gw'; INSERT INTO UserInfo (sUserID, sGroupID, PGOMIP) VALUES ('gw','G1','MGR7');");
        var b = await Browser.SignIn("MODE=&UserID=gw&GroupID=G1&WebPageSessionID=WP1");
        // The WebPageSessionID given at sign-in is expected as the Key parameter.
        Assert.Equal("/PaymentGateway/PGStart.aspx?UserID=gw&GroupId=G1&Product=netnet&Key=WP1&managerId=MGR7", await b.ClickTo("lbPG"));
        Assert.Equal("/DPGateway/DPHoldingView.aspx?UserID=gw&GroupId=G1&Product=netnet&Key=WP1&ManagerId=MGR7", await b.ClickTo("lbDP"));
        var r = await b.Click("lbBackOffice");
        // Back office opens through a window.open script rather than a redirect, carrying the
        // ASP.NET session id read from the cookie.
        Assert.Contains("window.open('http://127.0.0.1:8080/BackOffice/Default.aspx?UserId=gw&SessionId=" + b.SessionId + "&GroupID=G1')", await r.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task LogoutSendsRequestEndsSessionsAndRedirects()
    {
        // Six sessions for two users, all with status 0 and an empty IP, so every change the
        // logouts make is visible in the final table.
        Sql("DELETE FROM UserInfo WHERE sUserID LIKE 'lo%'; DELETE FROM UserSession WHERE sUserID LIKE 'lo%';"
            + @"INSERT INTO UserInfo (sUserID, sGroupID, OCMsmqpath) VALUES ('lo1','G1','.\private$\OCLogout'),('lo2','G1','.\private$\OCLogout');"
            + "INSERT INTO UserSession VALUES ('lo1','G1','1','WEBADMIN',0,''),('lo1','G1','1','TRADING',0,''),('lo1','G2','1','TRADING',0,''),"
            + "('lo1','G1','1','STREAMING',0,''),('lo1','G1','1','IPO',0,''),('lo2','G1','2','TRADING',0,'');");

        var b = await Browser.SignIn("MODE=WebAdmin&UserID=lo1&GroupID=G1&Category=1&OCSessionId=OC-lo1");
        // lo1 logs off in WebAdmin mode, category 1, and lo2 in the default mode; each is sent to
        // a different login page.
        Assert.Equal("/EndUser/frmLogin.aspx", await b.ClickTo("LBLogoff"));
        b = await Browser.SignIn("MODE=&UserID=lo2&GroupID=G1&Category=2&OCSessionId=OC-lo2");
        Assert.Equal("/Login.aspx", await b.ClickTo("LBLogoff"));

        // Expected, in rowid order: lo1's WEBADMIN row gets status 1 and the client IP, and lo1's
        // G1 TRADING row gets 1 while its G2 row stays 0. lo1's STREAMING row is gone and its IPO
        // row stays 0. lo2's G1 TRADING row becomes 1.
        Assert.Equal("lo1|G1|WEBADMIN|1|127.0.0.1\nlo1|G1|TRADING|1|\nlo1|G2|TRADING|0|\nlo1|G1|IPO|0|\nlo2|G1|TRADING|1|",
            Sql("SELECT sUserID, sGroupID, sProduct, nStatus, sIPAddress FROM UserSession WHERE sUserID LIKE 'lo%' ORDER BY rowid"));

        using var conn = new ConnectionFactory { HostName = "127.0.0.1" }.CreateConnection();
        using var channel = conn.CreateModel();
        var sMessages = new StringBuilder();
        // Drains the queue with auto-acknowledge until BasicGet returns null, which also removes
        // messages from earlier runs. Contains is used because the body may wrap the request text.
        for (BasicGetResult r; (r = channel.BasicGet(@"private$\OCLogout", true)) != null;)
            sMessages.Append(Encoding.UTF8.GetString(r.Body.ToArray()));
        Assert.Contains("LOGOUT|OC-lo1", sMessages.ToString());
        Assert.Contains("LOGOUT|OC-lo2", sMessages.ToString());
    }
}
