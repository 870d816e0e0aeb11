namespace FT.GenericBL
{
    /// <summary>
    /// The user's servers and databases, as read from table UserInfo; empty where no row matches.
    /// </summary>
    public class UserInfo
    {
        public string WEBADMINConString = "";
        public string OCProfileDBConString = "";
        public string OCMsmqpath = "";
        public string PGOMIP = "";
    }
}
