// The start: does the host's part, serving one request to a page that holds the control.
using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using EPiServer;
using EPiServer.Core;
using Google.SearchMeta.Controls;

/// <summary>
/// Worker request that runs a page outside IIS and answers the User-Agent header with a
/// caller-chosen value.
/// </summary>
public class Request : SimpleWorkerRequest
{
    private readonly string userAgent;

    /// <summary>
    /// Serves default.aspx at virtual root "/" from the current directory, with the given query
    /// string, writing the response to output.
    /// </summary>
    public Request(string query, string userAgent, TextWriter output) : base("/", ".", "default.aspx", query, output)
    {
        this.userAgent = userAgent;
    }

    public override string GetKnownRequestHeader(int index)
    {
        return index == HeaderUserAgent ? userAgent : base.GetKnownRequestHeader(index);
    }

    public static void Serve(PageBase page, string query, string userAgent, TextWriter output)
    {
        HttpContext context = new HttpContext(new Request(query, userAgent, output));
        page.ProcessRequest(context);
        // Flush pushes the buffered response into output, so the rendered tags reach the writer.
        context.Response.Flush();
    }

    public static void Main(string[] args)
    {
        PageBase page = new PageBase { CurrentPage = new PageData { { "PageName", "Home" }, { "MetaDescription", "Welcome" } } };
        page.Controls.Add(new EPiServerSearchMeta { Properties = "PageName, MetaDescription, MetaKeywords" });
        // args[0] is the query string and args[1] the user agent; fewer than two arguments throws.
        Serve(page, args[0], args[1], Console.Out);
    }
}
