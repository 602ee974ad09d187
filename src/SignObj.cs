using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.Web.WebView2.Wpf;

namespace DaldaZo
{
    // The host object that the console and sign pad web pages call as chrome.webview.hostObjects.signObj.
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class SignObj
    {
        public bool Console_Command(string jsondata)
        {
            return SignObjManager.Console_Command(jsondata);
        }

        public string Console_GetCommandResult()
        {
            return SignObjManager.Console_GetCommandResult();
        }

        public bool SignPad_Command(string jsondata)
        {
            return SignObjManager.SignPad_Command(jsondata);
        }

        public string SignPad_GetCommandResult()
        {
            return SignObjManager.SignPad_GetCommandResult();
        }

        // Gives the web view the host object, then opens the page in it.
        internal static async Task Navigate(WebView2 webView, string strURL)
        {
            await webView.EnsureCoreWebView2Async();
            webView.CoreWebView2.AddHostObjectToScript("signObj", new SignObj());
            webView.CoreWebView2.Navigate(strURL);
        }
    }
}
