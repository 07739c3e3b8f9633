/*
 * Exposes the IPO_SSO_LINK_URL application setting, read from configuration again on each access
 * rather than cached.
 */
using System.Configuration;

namespace FT.MemberManagement.BL
{
    public static class ConfigManager
    {
        public static string IPO_SSO_LINK_URL
        {
            get { return ConfigurationManager.AppSettings["IPO_SSO_LINK_URL"]; }
        }
    }
}
