// Plain stand-in for EPiServer CMS, which no registry serves here: only what the control calls.
namespace EPiServer
{
    public class PageBase : System.Web.UI.Page
    {
        public Core.PageData CurrentPage { get; set; }
    }
}

namespace EPiServer.Core
{
    public class PageData : System.Collections.Hashtable
    {
    }
}
