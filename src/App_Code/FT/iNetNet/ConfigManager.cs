/*
 * Exposes the PASSWORD_SETTINGS_STATUS app setting read-only; returns null when the key is absent.
 */
using System.Configuration;

namespace FT.iNetNet
{
    public class ConfigManager
    {
        public static string PASSWORD_SETTINGS_STATUS
        {
            get { return ConfigurationManager.AppSettings["PASSWORD_SETTINGS_STATUS"]; }
        }
    }
}
