/*
 * Empty base class for web pages, deriving from System.Web.UI.Page and adding no members.
 */
namespace FT
{
    public class BasePageUI : System.Web.UI.Page
    {
    }
}
