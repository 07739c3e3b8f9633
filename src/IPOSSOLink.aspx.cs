/*
 * Exchanges a UserId from the query string for a single sign-on URL from an external service and
 * redirects the browser there. On first load, Page_Load calls postIPOSSOLink, which builds a JSON
 * login body from the id, POSTs it to the configured URL and parses the JSON reply. A success
 * status with data redirects to data.url. Any other status writes script that alerts and closes
 * the window. Exceptions are logged and answered with a similar alert-and-close script.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FT.MemberManagement.BL;
using FT.GenericBL;
using System.Threading;
using System.Collections.Specialized;
using System.Net;
using System.IO;
using Newtonsoft.Json;

public partial class IPOSSOLink : FT.BasePageUI
{
    /// <summary>
    /// Starts as an empty collection, so the AllKeys check below still works when the request has
    /// no query string.
    /// </summary>
    NameValueCollection nvQS = new NameValueCollection();
    public string strUserId = System.String.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip the call, so the login is posted only on the initial request.
        if (!IsPostBack)
        {
            postIPOSSOLink();
        }
    }

    private void postIPOSSOLink()
    {
        try
        {
            string strEmail = "";
            string strPwd = "";
            string strLoginurl = "";
            string response = "";
            if (Request.QueryString.Count > 0)
            {
                nvQS = Request.QueryString;
            }
            // With no query string, nothing is sent and the page renders without output.
            if (nvQS.AllKeys.Count() > 0)
            {
                if (nvQS["UserId"] != null)
                {
                    strUserId = nvQS["UserId"].Trim();
                }

                strEmail = strUserId + "@sso-client.example";
                strPwd = strUserId + "1234";
                strLoginurl = ConfigManager.IPO_SSO_LINK_URL;


                HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(strLoginurl);
                httpReq.Method = "POST";
                httpReq.ContentType = "application/json;";

                var login = new { Username = strEmail, Password = strPwd, ClientCode = strUserId };

                string strRequestJson = JsonConvert.SerializeObject(login);
                
                ErrorLog.WriteLog("IPOSSOLink.aspx.cs", System.Reflection.MethodBase.GetCurrentMethod().Name, "Url:" + strLoginurl + " Request ClientCode: " + strUserId + "\n");

                // Disposing the writer closes the request stream, which has to happen before
                // GetResponse is called.
                using (var streamWriter = new StreamWriter(httpReq.GetRequestStream()))
                {
                    streamWriter.Write(strRequestJson);
                    
                }

                // A non-success HTTP status makes GetResponse throw a WebException, which the
                // general catch handles.
                HttpWebResponse httpRes = (HttpWebResponse)httpReq.GetResponse();

                using (var streamReader = new StreamReader(httpRes.GetResponseStream()))
                {
                    response = streamReader.ReadToEnd();
                    
                }

                ErrorLog.WriteLog("IPOSSOLink.aspx.cs", "postIPOSSOLink", "Response:" + response + "\n");

                dynamic obj = JsonConvert.DeserializeObject(response);

                string status = obj.status;
                // The comparison ignores case, so "success" and "SUCCESS" both match. A missing
                // status gives null, and ToUpper then throws into the general catch.
                if (status.ToUpper() == "Success".ToUpper())
                {
                    // A success reply without data writes nothing.
                    if (obj.data != null)
                    {
                        string strUrl = obj.data.url;
                        // Redirect ends the response by throwing ThreadAbortException, so
                        // Response.End below is normally not reached.
                        HttpContext.Current.Response.Redirect(strUrl);
                        Response.End();
                    }
                }
                else
                {
                    Response.Write("<script language=javascript>alert('Invalid Client Code'); </script>");
                    Response.Write("<script language=javascript>window.close();</script>");
                    Response.End();
                }
                
            }
        }
        catch (ThreadAbortException ex)
        {
            // This abort comes from Redirect or End and is only logged. The runtime re-raises it
            // when the catch block ends, so the general handler never sees it.
            FT.LogWriter.WriteLog("IPOSSOLink.aspx", "postIPOSSOLink", ex.ToString(), "PG");
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("IPOSSOLink.aspx", "postIPOSSOLink: ", ex.Message);
            Response.Write("<script language=javascript>alert('IPO login is not available now, please try again later'); </script>");
            Response.Write("<script language=javascript>window.close();</script>");
        }
    }
}
