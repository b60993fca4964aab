// Stand-in for the press-release service that ServerAddress, SubmitAddress and UpdateAddress
// name. It listens on 127.0.0.1 at the port it is given and works from the data folder it is
// given: service.xml holds the users (name, password, id) and the portals with their messages,
// forms and fields; submitted.txt is where it records the submissions; www/ holds the form and
// portal pages and the update folder, served as files.
//   POST /extlogin/ausgabe.php (user, pass): the user's messages not yet submitted, or an error
//   GET  /extlogin/return.php?mid=&uid=&pid=: records a submission (200), unknown ones 404
//   GET  anything else: the file under www/
// Usage: service.exe <port> <data folder>
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;

public class Service
{
    private readonly HttpListener listener = new HttpListener();
    private readonly string dataFolder;

    public Service(int port, string dataFolder)
    {
        this.dataFolder = dataFolder;
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public static void Main(string[] args)
    {
        new Service(Convert.ToInt32(args[0]), args[1]);
        Console.WriteLine("Service stand-in on http://127.0.0.1:" + args[0] + "/, data in " + args[1]);
        Thread.Sleep(Timeout.Infinite);
    }

    public void Stop()
    {
        listener.Close();
    }

    private void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            int status = 200;
            byte[] body;
            string type = "text/xml; charset=utf-8";
            string path = context.Request.Url.AbsolutePath;
            if (context.Request.HttpMethod == "POST" && path == "/extlogin/ausgabe.php")
            {
                string form = new StreamReader(context.Request.InputStream).ReadToEnd();
                var fields = HttpUtility.ParseQueryString(form);
                body = Encoding.UTF8.GetBytes(SignIn(fields["user"], fields["pass"], context.Request.Url.GetLeftPart(UriPartial.Authority)));
            }
            else if (path == "/extlogin/return.php")
            {
                var query = context.Request.QueryString;
                status = Submit(query["mid"], query["uid"], query["pid"]) ? 200 : 404;
                body = Encoding.UTF8.GetBytes(status == 200 ? "OK" : "Not found");
                type = "text/plain";
            }
            else
            {
                string file = Path.Combine(Path.Combine(dataFolder, "www"), path.TrimStart('/'));
                status = File.Exists(file) ? 200 : 404;
                body = status == 200 ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes("Not found");
                type = file.EndsWith(".html") ? "text/html; charset=utf-8" : "application/octet-stream";
            }
            context.Response.StatusCode = status;
            context.Response.ContentType = type;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    private XmlDocument Data()
    {
        XmlDocument data = new XmlDocument();
        data.Load(Path.Combine(dataFolder, "service.xml"));
        return data;
    }

    private bool IsSubmitted(string uid, string mid, string pid)
    {
        string file = Path.Combine(dataFolder, "submitted.txt");
        return File.Exists(file) && Array.IndexOf(File.ReadAllLines(file), uid + " " + mid + " " + pid) >= 0;
    }

    private string SignIn(string user, string pass, string site)
    {
        XmlDocument data = Data();
        XmlElement account = null;
        foreach (XmlElement candidate in data.SelectNodes("service/user"))
        {
            if (candidate.GetAttribute("name") == user && candidate.GetAttribute("password") == pass)
                account = candidate;
        }
        if (account == null)
            return Error("1", "Wrong user name or password.");

        string uid = account.GetAttribute("id");
        XmlDocument reply = new XmlDocument();
        XmlElement items = reply.CreateElement("items");
        reply.AppendChild(items);
        items.AppendChild(reply.CreateElement("userid")).InnerText = uid;
        foreach (XmlElement message in data.SelectNodes("service/portal/message"))
        {
            XmlElement portal = (XmlElement)message.ParentNode;
            if (message.GetAttribute("user") != uid || IsSubmitted(uid, message.GetAttribute("id"), portal.GetAttribute("portalid")))
                continue;
            XmlElement entry = reply.CreateElement("portal");
            entry.SetAttribute("name", portal.GetAttribute("name"));
            entry.SetAttribute("url", site + portal.GetAttribute("url"));
            entry.SetAttribute("portalid", portal.GetAttribute("portalid"));
            entry.AppendChild(reply.CreateElement("messageid")).InnerText = message.GetAttribute("id");
            foreach (XmlElement form in message.SelectNodes("form"))
            {
                XmlElement copy = (XmlElement)reply.ImportNode(form, true);
                copy.SetAttribute("url", site + form.GetAttribute("url"));
                entry.AppendChild(copy);
            }
            items.AppendChild(entry);
        }
        if (items.SelectNodes("portal").Count == 0)
            return Error("2", "There are no new press releases for you.");
        return reply.OuterXml;
    }

    private static string Error(string number, string message)
    {
        return "<items><errornumber>" + number + "</errornumber><errormessage>" + message + "</errormessage></items>";
    }

    private bool Submit(string mid, string uid, string pid)
    {
        foreach (XmlElement message in Data().SelectNodes("service/portal/message"))
        {
            if (message.GetAttribute("id") == mid && message.GetAttribute("user") == uid && ((XmlElement)message.ParentNode).GetAttribute("portalid") == pid)
            {
                if (!IsSubmitted(uid, mid, pid))
                    File.AppendAllText(Path.Combine(dataFolder, "submitted.txt"), uid + " " + mid + " " + pid + Environment.NewLine);
                return true;
            }
        }
        return false;
    }
}
