/*
 * Renders one meta tag for each name/content pair collected in an in-memory table. InitValues
 * gives default values to any unset settings and builds the table with Name and Content string
 * columns, AddMetaTag appends rows, and OnPreRender turns each row into an HtmlMeta child control
 * followed by a newline. InitValues must run before AddMetaTag or pre-render, because both use the
 * table it creates.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using EPiServer;

namespace Google.SearchMeta.Controls
{
    [ToolboxData("<{0}:EPiServerSearchMeta runat=server></{0}:EPiServerSearchMeta>")]
    public class EPiServerSearchMeta : Control
    {
        #region Props

        public string TagNameFormat { get; set; }

        public string UserAgentString { get; set; }

        public string QuerystringCode { get; set; }

        public string Properties { get; set; }

        #endregion Props

        #region Events

        protected override void OnLoad(EventArgs e)
        {
            InitValues();
            if ((Page.Request.UserAgent ?? "").Contains(UserAgentString) || Page.Request.QueryString[QuerystringCodeKey] == QuerystringCode)
            {
                foreach (string property in Properties.Split(','))
                {
                    string name = property.Trim();
                    object value = ((PageBase)Page).CurrentPage[name];
                    if (value != null)
                    {
                        AddMetaTag(name, value.ToString());
                    }
                }
            }

            base.OnLoad(e);
        }

        protected override void OnPreRender(EventArgs e)
        {
            foreach (DataRow dr in MetaTags.Rows)
            {
                HtmlMeta tag = new HtmlMeta();
                // TagNameFormat is a String.Format pattern that takes the row's name as argument
                // 0; with the default "{0}", a row named description gives name="description".
                tag.Attributes.Add("name", String.Format(TagNameFormat, dr["Name"].ToString()));
                tag.Attributes.Add("content", dr["Content"].ToString());
                this.Controls.Add(tag);
                this.Controls.Add(new LiteralControl("\n"));
            }

            base.OnPreRender(e);
        }

        #endregion Events

        #region Helpers

        private void InitValues()
        {
            // Only null values get defaults, so an empty string set on the control is kept.
            if (TagNameFormat == null)
            {
                TagNameFormat = "{0}";
            }

            if (UserAgentString == null)
            {
                UserAgentString = "gsa";
            }

            if (QuerystringCode == null)
            {
                QuerystringCode = "show";
            }

            MetaTags = new DataTable();

            this.MetaTags.Columns.Add(new DataColumn("Name", typeof(System.String)));
            this.MetaTags.Columns.Add(new DataColumn("Content", typeof(System.String)));
        }

        private void AddMetaTag(string name, string content)
        {
            DataRow dr = MetaTags.NewRow();
            dr["Name"] = name;
            dr["Content"] = content;
            MetaTags.Rows.Add(dr);
        }

        #endregion

        private readonly string QuerystringCodeKey = "search_meta";

        private DataTable MetaTags;
    }
}
