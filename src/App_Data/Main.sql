CREATE TABLE IndexInfo (nToken INTEGER, nCurrentIndexValue INTEGER, nOpen INTEGER, nHigh INTEGER, nLow INTEGER, nClose INTEGER);
CREATE TABLE UserInfo (sUserID TEXT, sGroupID TEXT, WEBADMINConString TEXT, OCProfileDBConString TEXT, OCMsmqpath TEXT, PGOMIP TEXT);
CREATE TABLE ProductsAllowed (sUserID TEXT, sGroupID TEXT, cMutualFund TEXT, cIPO TEXT);
CREATE TABLE UserSession (sUserID TEXT, sGroupID TEXT, sCategory TEXT, sProduct TEXT, nStatus INTEGER, sIPAddress TEXT);
