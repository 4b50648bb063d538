/*
 * Tests serve a page holding the control through Request.Serve with a chosen query and user agent,
 * then compare the whole output: a dot written by the PreRender handler, followed by any meta
 * tags.
 */
using System;
using System.IO;
using EPiServer;
using EPiServer.Core;
using Google.SearchMeta.Controls;
using Xunit;

public class Tests
{
    private static string Serve(EPiServerSearchMeta control, string query, string userAgent)
    {
        PageBase page = new PageBase { CurrentPage = new PageData { { "PageName", "Home" }, { "Empty", "" } } };
        page.Controls.Add(control);
        StringWriter output = new StringWriter();
        control.PreRender += delegate { output.Write("."); };
        Request.Serve(page, query, userAgent, output);
        return output.ToString();
    }

    [Fact]
    public void CrawlerOrCodeGetsOneTagPerListedProperty()
    {
        // A property missing from the page data yields no tag, while one holding an empty string
        // still yields a tag with empty content.
        Func<EPiServerSearchMeta> control = () => new EPiServerSearchMeta { Properties = "PageName, Lacking, Empty" };
        string tags = ".<meta name=\"PageName\" content=\"Home\"/>\n<meta name=\"Empty\" content=\"\"/>\n";
        Assert.Equal(tags, Serve(control(), "", "gsa-crawler"));
        Assert.Equal(tags, Serve(control(), "search_meta=show", "Mozilla"));
        Assert.Equal(".", Serve(control(), "search_meta=hide", "Mozilla"));
    }

    [Fact]
    public void SettingsReplaceDefaults()
    {
        // Each setting replaces its default: names use page.{0}, "bot" matches the agent
        // "bot/1.0", and search_meta=yes works even with a null agent, while show and gsa-crawler
        // no longer do.
        Func<EPiServerSearchMeta> control = () => new EPiServerSearchMeta { Properties = "PageName", TagNameFormat = "page.{0}", UserAgentString = "bot", QuerystringCode = "yes" };
        string tag = ".<meta name=\"page.PageName\" content=\"Home\"/>\n";
        Assert.Equal(tag, Serve(control(), "", "bot/1.0"));
        Assert.Equal(tag, Serve(control(), "search_meta=yes", null));
        Assert.Equal(".", Serve(control(), "search_meta=show", "gsa-crawler"));
    }
}
