/*
 * Renders a site header control. On each load it reads the session values MODE and UserID to
 * decide which of the logon cells, ticker, index table and menu are shown. It fetches index quotes
 * through CommonMethods.GetIndexInfo and fills one value cell per enabled market through
 * SetIndexes and AddIndex. Hosting pages can switch parts on or off through the Display properties
 * and TickerText. Click handlers redirect to other sections, some only after checking per-user
 * product flags, and the logoff handler queues a logout request and removes session records first.
 * The dsIndexInfo field is shared state: Page_Load must fill it before SetIndexes and AddIndex
 * read it.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FT;
using FT.iNetNet;
using WebAdminComp;
using System.Configuration;
using GenericDBManipulation;
using FT.GenericBL;

/// <summary>
/// The protected fields are page controls that ASP.NET binds to the markup by matching their IDs,
/// so renaming one here requires the same change in the .ascx.
/// </summary>
public class UserControls_UserRegistrationHeader : System.Web.UI.UserControl
{
    protected HtmlInputHidden hidDisclaimer;
    protected HtmlTableCell tdLogon;
    protected HtmlTableCell tdLblLog;
    protected HtmlTable tblUserDtl;
    protected LinkButton lbtnNSE;
    protected TableCell tdNSE;
    protected TableCell tdNifty;
    protected LinkButton lbtnBSE;
    protected TableCell tdBSE;
    protected TableCell tdSensex;
    protected LinkButton lbtnMCX;
    protected TableCell tdMCX;
    protected TableCell tdComdex;
    protected LinkButton lbtnNCDEX;
    protected TableCell tdNCDEX;
    protected TableCell tdAgri;
    protected LinkButton lbtnMSX;
    protected TableCell tdMSX;
    protected TableCell tdMSX1;
    protected Table tblIndex;
    protected HtmlTable tblLogoff;
    protected HtmlGenericControl divTicker;
    protected HtmlGenericControl lblDate;
    protected HtmlInputHidden hdMODE;
    protected HtmlTableCell innercontent;
    protected HtmlTable tblMenu;
    protected HtmlGenericControl DivHeader;
    protected Panel pnlHeader;

    /// <summary>
    /// Backing value for TickerText; the control stores it but never renders it.
    /// </summary>
    private string strTickerText = "";
    public string TickerText
    {
        get
        {
            return strTickerText;
        }
        // Assigning stores the value, but the ticker div is filled from Session["Ticker"] instead,
        // and only when that entry exists; otherwise the div keeps its current markup.
        set
        {
            strTickerText = value;

            //to check tickerText is session ,if Yes then bind session value
            if (Session["Ticker"] != null)
            {
                divTicker.InnerHtml = Session["Ticker"].ToString();
            }
        }
    }
    /// <summary>
    /// Reading returns the table's Visible, which is also false when a parent control is hidden,
    /// even if this table was set to true.
    /// </summary>
    public bool DisplayUser
    {
        get
        {
            return this.tblUserDtl.Visible;
        }
        set
        {
            this.tblUserDtl.Visible = value;
        }
    }

    /// <summary>
    /// Same pattern as DisplayUser, applied to the logoff table.
    /// </summary>
    public bool DisplayLogout
    {
        get
        {
            return this.tblLogoff.Visible;
        }
        set
        {
            this.tblLogoff.Visible = value;
        }
    }

    /// <summary>
    /// Page_Load can set this table hidden again after a host page sets it, in WebAdmin mode
    /// without a user or for the DIET product.
    /// </summary>
    public bool DisplayMenu
    {
        get
        {
            return this.tblMenu.Visible;
        }
        set
        {
            this.tblMenu.Visible = value;
        }
    }
    /// <summary>
    /// Set only in Page_Load, and only on the branches that load indexes; SetIndexes and AddIndex
    /// assume it is non-null when they run.
    /// </summary>
    DataSet dsIndexInfo;
    #region Event Handlers

    /// <summary>
    /// A Streaming mode hides the logon cells and ticker and copies the trimmed mode into hdMODE.
    /// Any other non-empty mode shows them and loads indexes unless the mode is exactly "WEBADMIN".
    /// An empty mode shows them and loads indexes. A missing MODE or UserID entry makes ToString
    /// throw, and the catch logs it and skips every later step.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (Session["MODE"].ToString() != "")
            {
                if (Session["MODE"].ToString() == "Streaming")
                {
                    tdLogon.Visible = false;
                    tdLblLog.Visible = false;
                    divTicker.Visible = false;
                    hdMODE.Value = Session["MODE"].ToString().Trim();
                }
                else
                {
                    tdLogon.Visible = true;
                    tdLblLog.Visible = true;
                    divTicker.Visible = true;
                    if (Session["MODE"].ToString() != "WEBADMIN")
                    {
                        dsIndexInfo = CommonMethods.GetIndexInfo();
                        if (dsIndexInfo != null)
                        {
                            SetIndexes();
                        }
                    }
                }
            }
            else
            {
                tdLogon.Visible = true;
                tdLblLog.Visible = true;
                divTicker.Visible = true;
                dsIndexInfo = CommonMethods.GetIndexInfo();
                if (dsIndexInfo != null)
                {
                    SetIndexes();
                }
            }

            // Both branches need MODE to be exactly "WebAdmin"; the UserID test then decides
            // between hiding only the quotes and hiding most of the header.
            if (Session["MODE"].ToString() == "WebAdmin" && Session["UserID"].ToString() != "")
            {
                divTicker.Visible = false;
                tblIndex.Visible = false;
            }
            else if (Session["MODE"].ToString() == "WebAdmin" && Session["UserID"].ToString() == "")
            {
                tblUserDtl.Visible = false;
                divTicker.Visible = false;
                tblIndex.Visible = false;
                tblMenu.Visible = false;
                // Clearing MODE sends the next request down the empty-mode branch, which shows the
                // logon cells and loads indexes again.
                Session["MODE"] = "";
            }
            //to check tickerText is session ,if Yes then bind session value
            if (Session["Ticker"] != null)
            {
                divTicker.InnerHtml = Session["Ticker"].ToString();
            }

            // Adds 330 minutes (5 h 30 min) to UTC and formats the result as month abbreviation,
            // two-digit day and four-digit year, followed by a trailing space.
            lblDate.InnerText = DateTime.UtcNow.AddMinutes(330).ToString("MMM dd yyyy ");

            // The path is resolved relative to the current request's folder; the hidden field
            // stays empty when the file is absent, so the client can tell that there is no
            // disclaimer.
            if (File.Exists(Server.MapPath("../Files/Disclaimer.htm")))
            {
                hidDisclaimer.Value = "../Files/Disclaimer.htm";
            }
            else
            {
                hidDisclaimer.Value = "";
            }

            // hide the sub menu for the DIET product
            if (Session["Product"] != null && Session["Product"].ToString().ToUpper().Trim() == "DIET")
            {
                tblMenu.Visible = false;
            }

            // Convert.ToString turns a missing PwdSettings entry into "", so SetLabel runs only
            // when the setting is ON and the flag is exactly the string "false".
            if (ConfigManager.PASSWORD_SETTINGS_STATUS.Trim() == "ON" && Convert.ToString(Session["PwdSettings"]) == "false")
            {
                this.SetLabel();
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Header.ascx", "PAGE LOAD", ex.ToString().Trim());
        }
    }
    #endregion

    #region General Functions

    private void SetLabel()
    {
    }

    private void AddIndex(string sExchange, int iIndexToken, ref LinkButton lBtn,ref TableCell tdValue)
    {
        try
        {
            string sValue = "";
            string sChange = "";
            string sPercnt = "";
            string sOpen = "";
            string sHigh = "";
            string sLow = "";
            string sClose = "";

            foreach (DataRow dr in dsIndexInfo.Tables[0].Rows)
            {
                if (iIndexToken.ToString() == dr["nToken"].ToString().Trim())
                {
                    sValue = Utility.ConvertToRe(dr["nCurrentIndexValue"].ToString());
                    sOpen = Utility.ConvertToRe(dr["nOpen"].ToString());
                    sHigh = Utility.ConvertToRe(dr["nHigh"].ToString());
                    sLow = Utility.ConvertToRe(dr["nLow"].ToString());
                    sClose = Utility.ConvertToRe(dr["nClose"].ToString());
                    // When the converted close reads 0.00, the current value is used as the close,
                    // so the change and the percentage both come out as 0.00 instead of dividing
                    // by zero.
                    if (sClose == "0.00")
                    {
                        sClose = sValue;
                    }

                    double dChange = Convert.ToDouble(sValue) - Convert.ToDouble(sClose);

                    sChange = dChange.ToString("#0.00");
                    // Worked example: value 100.00 and close 98.00 give a change of 2.00 and a
                    // percentage of 2 × 100 / 98 ≈ 2.0408, which formats as "2.04".
                    dChange = (dChange * 100) / Convert.ToDouble(sClose);
                    sPercnt = dChange.ToString("#0.00");
                    // Only the first matching row is used; later rows with the same token are
                    // ignored.
                    break;
                }
            }
            // These run even when no row matched, so the exchange name still appears next to an
            // empty value cell.
            tdValue.BorderStyle = BorderStyle.None;
            tdValue.Style.Add("border-bottom", "Solid 1px");
            lBtn.Text = sExchange;

            if (sValue == "")
            {
                return;
            }

            if (sValue != null)
            {
                // The sign of the rounded percentage picks the styling: blue with an up arrow, red
                // with a down arrow, or plain when it rounds to 0.00. The percentage itself
                // appears only in the label's title tooltip.
                if (Convert.ToDouble(sPercnt) > 0)
                    tdValue.Text = sValue + " (<label style='color:blue' title='" + sPercnt + "%'>" + sChange + " <img src='../images/ArrowUp.gif' width='7px' height='7px'/></label>)";
                else if (Convert.ToDouble(sPercnt) < 0)
                    tdValue.Text = sValue + " (<label style='color:red' title='" + sPercnt + "%'>" + sChange + " <img src='../images/ArrowDown.gif' width='7px' height='7px'/></label>)";
                else
                    tdValue.Text = sValue + " ( " + sChange + " )";

                // The four lines are joined with newlines; the labels carry their own spacing,
                // because RAlignToolTip only concatenates.
                lBtn.ToolTip = RAlignToolTip("Open: ", sOpen) + "\n" + RAlignToolTip("High : ", sHigh) + "\n" + RAlignToolTip("Low  : ", sLow) + "\n" + RAlignToolTip("Close: ", sClose);
                tdValue.Style.Add("text-align", "right");
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Header.ascx", "AddIndex", ex.ToString().Trim());
        }
    }

    /// <summary>
    /// Returns the label followed by the value unchanged, e.g. "High : " and "105.00" give "High :
    /// 105.00".
    /// </summary>
    private string RAlignToolTip(string sVal1, string sVal2)
    {
        return sVal1 + sVal2;
    }

    /// <summary>
    /// Each block needs its session flag or flags to be exactly "ON" after trimming. A missing flag
    /// throws, and the exception reaches Page_Load's catch, which skips the remaining markets.
    /// Cells are only ever made visible here, so a disabled market keeps whatever visibility the
    /// markup gives it. The numeric argument is matched against the nToken column.
    /// </summary>
    private void SetIndexes()
    {
        if (Session["CONST_STR_ENABLE_MARKET_NSEEQ"].ToString().Trim() == "ON" || Session["CONST_STR_ENABLE_MARKET_NSEFAO"].ToString().Trim() == "ON")
        {
            tdNSE.Visible = true;
            tdNifty.Visible = true;
            
            this.tdNSE.Style.Add("border-bottom", "Solid 1px");
            this.tdNSE.Style.Add("text-align", "left");
            AddIndex("NIFTY", 26000, ref lbtnNSE, ref tdNifty);
        }

        if (Session["CONST_STR_ENABLE_MARKET_BSEEQ"].ToString().Trim() == "ON")
        {
            tdBSE.Visible = true;
            tdSensex.Visible = true;
            
            this.tdBSE.Style.Add("border-bottom", "Solid 1px");
            this.tdBSE.Style.Add("text-align", "left");
            AddIndex("SENSEX", -31, ref lbtnBSE, ref tdSensex);
        }

        if (Session["CONST_STR_ENABLE_MARKET_MCXFUT"].ToString().Trim() == "ON" || Session["CONST_STR_ENABLE_MARKET_MCXSPT"].ToString().Trim() == "ON")
        {
            tdMCX.Visible = true;
            tdComdex.Visible = true;

            this.tdMCX.Style.Add("border-bottom", "Solid 1px");
            this.tdMCX.Style.Add("text-align", "left");
            AddIndex("MCX COMDEX", 323, ref lbtnMCX, ref tdComdex);
        }

        if (Session["CONST_STR_ENABLE_MARKET_NCDEXFUT"].ToString().Trim() == "ON" || Session["CONST_STR_ENABLE_MARKET_NCDEXSPT"].ToString().Trim() == "ON")
        {
            tdNCDEX.Visible = true;
            tdAgri.Visible = true;

            this.tdNCDEX.Style.Add("border-bottom", "Solid 1px");
            this.tdNCDEX.Style.Add("text-align", "left");
            AddIndex("NCDEX AGRI", 103, ref lbtnNCDEX, ref tdAgri);
        }

        if (Session["CONST_STR_ENABLE_MARKET_MSXFUT"].ToString().Trim() == "ON" || Session["CONST_STR_ENABLE_MARKET_MSXSPT"].ToString().Trim() == "ON")
        {
            tdMSX.Visible = true;
            tdMSX1.Visible = true;
            
            this.tdMSX.Style.Add("border-bottom", "Solid 1px");
            this.tdMSX.Style.Add("text-align", "left");
            AddIndex("MCXSX", 40, ref lbtnMSX, ref tdMSX1);
        }
    }

    #endregion

    #region Manage Events

    /// <summary>
    /// Passing false to Redirect does not end the response, so the rest of the page lifecycle still
    /// runs; the other index handlers follow the same pattern.
    /// </summary>
    protected void NSE_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/iNetNet/IndexDetails.aspx?Index=NSE", false);
    }

    protected void BSE_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/iNetNet/IndexDetails.aspx?Index=BSE", false);
    }

    protected void MCX_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/iNetNet/IndexDetails.aspx?Index=MCX", false);
    }

    protected void NCDEX_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/iNetNet/IndexDetails.aspx?Index=NCDEX", false);
    }

    protected void lbTrading_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/iNetNet/MarketWatch.aspx", false);
    }

    /// <summary>
    /// Reads cMutualFund from the first row returned for the user and group, defaulting to "N" when
    /// nothing comes back. "Y" redirects, "N" registers an alert script, and any other value does
    /// nothing.
    /// </summary>
    protected void lbMF_Click(object sender, EventArgs e)
    {
        //Changes to check wheather Mutual Fund is allowed for that login
        string sConnectionStrWebAdmin = CommonMethods.SetUserInfo(Session["UserID"].ToString()).WEBADMINConString;
        UserMaintance objUser = new UserMaintance(sConnectionStrWebAdmin);
        string sMutualFundPermission = "N";
        DataTable dtResp = objUser.GetProductsAllowed(Session["UserID"].ToString(), Session["GroupID"].ToString());
        if (dtResp != null && dtResp.Rows.Count > 0)
            sMutualFundPermission = dtResp.Rows[0]["cMutualFund"].ToString();

        if (sMutualFundPermission == "Y")
            Response.Redirect("~/MutualFund/frmSchemeLookUp.aspx?UserID=" + Session["UserId"].ToString() + "&SessionID=" + Session["UserID"].ToString(), false);
        else if (sMutualFundPermission == "N")
            this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert1", "<script>alert('Permission for Mutual Fund to purchase New Schemes is not allowed ,Please contact your Broker.')</script>");
    }

    protected void lbIPO_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/eIPO/AuthenticateNetnet.aspx?UserId=" + Session["UserId"].ToString(), false);
    }

    protected void lbPMS_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/PMS/frmPortfolioSummary.aspx", false);
    }

    /// <summary>
    /// Same check as the mutual fund handler, using the cIPO column; any value other than "Y" or
    /// "N" leaves the page unchanged.
    /// </summary>
    protected void lbIPOC_Click(object sender, EventArgs e)
    {

        //Changes to check whether POA has been submitted to broker.
        string sConnectionStrWebAdmin = CommonMethods.SetUserInfo(Session["UserID"].ToString()).WEBADMINConString;
        UserMaintance objUser = new UserMaintance(sConnectionStrWebAdmin);
        string sIPOPermission = "N";
        DataTable dtResp = objUser.GetProductsAllowed(Session["UserID"].ToString(), Session["GroupID"].ToString());
        if (dtResp != null && dtResp.Rows.Count > 0)
            sIPOPermission = dtResp.Rows[0]["cIPO"].ToString();

        if (sIPOPermission == "Y")
            Response.Redirect("~/IPOWEB/frmIPOLookUp.aspx", false);
        else if (sIPOPermission == "N")
            this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "alert1", "<script>alert('POA is not submitted to broker so bidding in IPO is not Allowed,Please contact your Broker.')</script>");
    }

    protected void lbAlerts_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/Alerts/PriceAlerts.aspx", false);
    }

    /// <summary>
    /// The start page name comes from the PGStartPage app setting. The query string carries user,
    /// group, web page session key and the PGOMIP of the user info. A missing setting or session
    /// entry throws, because nothing here catches it.
    /// </summary>
    protected void lbPG_Click(object sender, EventArgs e)
    {
        string sPGRedirectPage = ConfigurationManager.AppSettings["PGStartPage"].ToString();
        string sURL = "~/PaymentGateway/" + sPGRedirectPage + "?UserID=" + Session["UserID"].ToString() + "&GroupId=" + Session["GroupId"].ToString() + "&Product=netnet&Key=" + Session["WebPageSessionID"].ToString() + "&managerId=" + CommonMethods.SetUserInfo(Session["UserID"].ToString()).PGOMIP.ToString();
        Response.Redirect(sURL, false);

    }

    protected void lbDP_Click(object sender, EventArgs e)
    {
        string sURL = "~/DPGateway/DPHoldingView.aspx?UserID=" + Session["UserID"].ToString() + "&GroupId=" + Session["GroupId"].ToString() + "&Product=netnet&Key=" + Session["WebPageSessionID"].ToString();
        // Appends the same manager value that the payment gateway handler sends, under the
        // parameter name ManagerId.
        sURL = sURL + "&ManagerId=" + CommonMethods.SetUserInfo(Session["UserID"].ToString()).PGOMIP.ToString();
        Response.Redirect(sURL, false);
    }


    /// <summary>
    /// Returns the given id unchanged when IPO desktop login is on, or when the ODIN setting is
    /// neither "Y" nor "N". Otherwise it runs a stored procedure against the profile database ("Y")
    /// or the web admin database ("N"), doubling single quotes in the inlined values. sEmail is
    /// always empty here. The result is the trimmed scalar when iReturn is 0, or "" on a nonzero
    /// return or any exception.
    /// </summary>
    private string SetUserName(string strUserId)
    {
        try
        {
            //Added to check login through IPO Desktop
            string sUserName = "";
            int iReturn = 0;
            string sErrMsg = "";
            string sEmail = String.Empty;
            string strSP = String.Empty;
            if (ConfigurationManager.AppSettings["LOGIN_THROUGH_IPODESKTOP"].Trim() == "Y")
            {
                return strUserId;
            }

            DataFetcher objDF;
            if (ConfigurationManager.AppSettings["LOGIN_THROUGH_ODIN"].Trim() == "Y")
            {
                objDF = new DataFetcher(CommonMethods.SetUserInfo(Session["UserID"].ToString()).OCProfileDBConString.ToString());
                strSP = "Exec stp_GetUserName '" + Session["UserCode"].ToString().Trim().Replace("'", "''") + "'";
            }
            else if (ConfigurationManager.AppSettings["LOGIN_THROUGH_ODIN"].Trim() == "N")
            {
                objDF = new DataFetcher(CommonMethods.SetUserInfo(Session["UserID"].ToString()).WEBADMINConString.ToString());
                strSP = "Exec stp_WAGetUserName '" + Session["UserCode"].ToString().Trim().Replace("'", "''") + "','" + sEmail.Replace("'", "''") + "'";
            }
            else
                return strUserId;

            object objUserName = objDF.ExecuteScalar(strSP, ref iReturn, ref sErrMsg);
            // The connection is closed before the result is read, so objUserName must already hold
            // a plain value.
            objDF.CloseConnection();
            // A zero return with a null scalar also yields "".
            if (iReturn == 0)
            {
                if (objUserName != null)
                {
                    sUserName = objUserName.ToString().Trim();
                }
            }
            else
            {
                // Errors from this path are logged under the name SetOdinInfo.
                LogWriter.WriteLog("Header.ascx", "SetOdinInfo", sErrMsg.Trim());
                sUserName = "";
            }

            return sUserName;
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Header.ascx", "SetUserName", ex.ToString().Trim());
            return "";
        }
    }

    /// <summary>
    /// The single-argument Redirect ends the response at once, unlike the other handlers, which
    /// pass false.
    /// </summary>
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/Sitemap.aspx");
    }

    /// <summary>
    /// Convert.ToString yields "" for missing session entries, so these reads do not throw. The
    /// logout request built from OCSessionId is queued first, to the OCMsmqpath of the user's info.
    /// The session records are removed afterwards, according to category and login settings.
    /// </summary>
    protected void LBLogoff_Click(object sender, EventArgs e)
    {
        string sMode = "";
        string strUserId = Convert.ToString(Session["UserID"]);
        string strSessionId = Convert.ToString(Session["OCSessionId"]);
        string strGroupId = Convert.ToString(Session["GroupID"]);


        CommonMethods.WriteInQueue(CommonMethods.GetLogoutRequest(strSessionId), CommonMethods.SetUserInfo(strUserId, strGroupId).OCMsmqpath.Trim());
        if(Session["MODE"]!=null)
            sMode = Session["MODE"].ToString();
        string sCategory = "";
        if (Session["Category"] != null)
            sCategory = Session["Category"].ToString();
        if (sCategory == "1")
        {
            // A category 1 user can reach DeleteSessionWebAdmin twice when the ODIN setting is
            // also "N".
            CommonMethods.DeleteSessionWebAdmin(strUserId, 1, sCategory, FT.TradingBL.CommonMethods.GetClientIpAddress(this.Page));
        }

        if (ConfigurationManager.AppSettings["LOGIN_THROUGH_ODIN"].Trim() == "N")
        {
            CommonMethods.DeleteSessionWebAdmin(strUserId, 1, sCategory, FT.TradingBL.CommonMethods.GetClientIpAddress(this.Page));

            if (ConfigurationManager.AppSettings["LOGIN_THROUGH_IPODESKTOP"].Trim() == "Y")
            {
                CommonMethods.DeleteSessionIPO(strUserId, 1);
            }
            CommonMethods.DeleteStreamingSession(strUserId, strGroupId);
        }
        // Categories 2, 3 and 5 use DeleteSession; LogWriter.IsValidUser can trigger the same call
        // again below.
        if (sCategory == "2" || sCategory == "3" || sCategory == "5")
        {
            CommonMethods.DeleteSession(strUserId, 1, strGroupId);
        }

        if (LogWriter.IsValidUser())
        {
            CommonMethods.DeleteSession(strUserId, 1, strGroupId);
        }

        // The comparison is case-sensitive after trimming; any other mode, including an empty one,
        // goes to the root login page.
        if (sMode.Trim() == "WebAdmin")
        {
            Response.Redirect("~/EndUser/frmLogin.aspx", false);
        }
        else
        {
            Response.Redirect("~/Login.aspx", false);
        }
    }

    protected void lbBackOffice_Click(object sender, EventArgs e)
    {
        // Builds a script that opens the back-office URL in a new window, passing user, ASP.NET
        // session id and group. Registered under key "A", it is added at most once per page type.
        string strShowWindow = "<script type='text/javascript' language='javascript'>window.open('" + ConfigurationManager.AppSettings["CONST_STR_BACKOFFICE_URL"].ToString() + "?UserId=" + Session["UserID"].ToString() + "&SessionId=" + Session.SessionID.Trim() + "&GroupID=" + Session["GroupID"].ToString().Trim() + "')</script>";
        this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "A", strShowWindow);
    }

    protected void lbUserDetails_Click(object sender, EventArgs e)
    {
        // The page name comes from the UD_StartPage app setting and is appended to the EndUser
        // folder.
        string sStartPage = ConfigurationManager.AppSettings["UD_StartPage"].Trim();
        Response.Redirect("~/EndUser/" + sStartPage, false);
    }

    #endregion
}
