<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls_UserRegistrationHeader" %>
<asp:Panel ID="pnlHeader" runat="server">
<div id="DivHeader" runat="server">
<input type="hidden" id="hidDisclaimer" runat="server" />
<input type="hidden" id="hdMODE" runat="server" />
<table id="tblUserDtl" runat="server">
    <tr>
        <td id="tdLblLog" runat="server">Logged on</td>
        <td id="tdLogon" runat="server"></td>
        <td><span id="lblDate" runat="server"></span></td>
    </tr>
</table>
<div id="divTicker" runat="server"></div>
<asp:Table ID="tblIndex" runat="server">
    <asp:TableRow>
        <asp:TableCell ID="tdNSE" Visible="false"><asp:LinkButton ID="lbtnNSE" runat="server" OnClick="NSE_Click" /></asp:TableCell>
        <asp:TableCell ID="tdNifty" Visible="false" />
        <asp:TableCell ID="tdBSE" Visible="false"><asp:LinkButton ID="lbtnBSE" runat="server" OnClick="BSE_Click" /></asp:TableCell>
        <asp:TableCell ID="tdSensex" Visible="false" />
        <asp:TableCell ID="tdMCX" Visible="false"><asp:LinkButton ID="lbtnMCX" runat="server" OnClick="MCX_Click" /></asp:TableCell>
        <asp:TableCell ID="tdComdex" Visible="false" />
        <asp:TableCell ID="tdNCDEX" Visible="false"><asp:LinkButton ID="lbtnNCDEX" runat="server" OnClick="NCDEX_Click" /></asp:TableCell>
        <asp:TableCell ID="tdAgri" Visible="false" />
        <asp:TableCell ID="tdMSX" Visible="false"><asp:LinkButton ID="lbtnMSX" runat="server" /></asp:TableCell>
        <asp:TableCell ID="tdMSX1" Visible="false" />
    </asp:TableRow>
</asp:Table>
<table id="tblMenu" runat="server">
    <tr>
        <td id="innercontent" runat="server">
            <asp:LinkButton ID="lbTrading" runat="server" OnClick="lbTrading_Click" Text="Trading" />
            <asp:LinkButton ID="lbMF" runat="server" OnClick="lbMF_Click" Text="Mutual Fund" />
            <asp:LinkButton ID="lbIPO" runat="server" OnClick="lbIPO_Click" Text="IPO" />
            <asp:LinkButton ID="lbIPOC" runat="server" OnClick="lbIPOC_Click" Text="IPO Bidding" />
            <asp:LinkButton ID="lbPMS" runat="server" OnClick="lbPMS_Click" Text="PMS" />
            <asp:LinkButton ID="lbAlerts" runat="server" OnClick="lbAlerts_Click" Text="Alerts" />
            <asp:LinkButton ID="lbPG" runat="server" OnClick="lbPG_Click" Text="Payment Gateway" />
            <asp:LinkButton ID="lbDP" runat="server" OnClick="lbDP_Click" Text="DP Holdings" />
            <asp:LinkButton ID="lbBackOffice" runat="server" OnClick="lbBackOffice_Click" Text="Back Office" />
            <asp:LinkButton ID="lbUserDetails" runat="server" OnClick="lbUserDetails_Click" Text="User Details" />
            <asp:LinkButton ID="LinkButton1" runat="server" OnClick="LinkButton1_Click" Text="Site Map" />
        </td>
    </tr>
</table>
<table id="tblLogoff" runat="server">
    <tr><td><asp:LinkButton ID="LBLogoff" runat="server" OnClick="LBLogoff_Click" Text="Logout" /></td></tr>
</table>
</div>
</asp:Panel>
