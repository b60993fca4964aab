// Stand-in for Internet Explorer's COM automation (SHDocVw), which this platform lacks.
// It has no window: navigating fetches the page over HTTP, parses it with HtmlAgilityPack,
// writes the url it shows to standard output and raises DocumentComplete.
using System;
using System.Net;

namespace SHDocVw
{
    public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object pDisp, ref object URL);
    public delegate void DWebBrowserEvents2_OnQuitEventHandler();

    public class InternetExplorer
    {
        public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;
#pragma warning disable 67
        // There is no window for a person to close, so nothing raises it.
        public event DWebBrowserEvents2_OnQuitEventHandler OnQuit;
#pragma warning restore 67

        public bool Visible { get; set; }

        public object Document { get; private set; }

        public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
        {
            string html;
            using (WebClient webClient = new WebClient())
            {
                webClient.Encoding = System.Text.Encoding.UTF8;
                html = webClient.DownloadString(URL);
            }
            HtmlAgilityPack.HtmlDocument page = new HtmlAgilityPack.HtmlDocument();
            page.LoadHtml(html);
            Document = new mshtml.HTMLDocument(page);
            Console.WriteLine("InternetExplorer: " + URL);
            object url = URL;
            if (DocumentComplete != null)
            {
                DocumentComplete(this, ref url);
            }
        }
    }
}
