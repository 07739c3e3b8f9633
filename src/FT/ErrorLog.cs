/*
 * Sends error messages to LogWriter under the Error module, so they go to daily Error log files.
 */
namespace FT.GenericBL
{
    public static class ErrorLog
    {
        public static void WriteLog(string strPage, string strMethod, string strMessage)
        {
            FT.LogWriter.WriteLog(strPage, strMethod, strMessage, "Error");
        }
    }
}
