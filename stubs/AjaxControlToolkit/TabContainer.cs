// Stand-in for AjaxControlToolkit's TabContainer and TabPanel: the headers of the visible tabs are links that
// choose a tab on the client as the toolkit's do (without script they post back); only the active tab's content
// is shown. ActiveTabIndex is kept in view state and, as the toolkit's client state, in a hidden field that the
// header click sets and the postback loads.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    [ParseChildren(true, "Tabs"), PersistChildren(false)]
    public class TabContainer : WebControl, IPostBackEventHandler, IPostBackDataHandler
    {
        readonly TabPanelCollection tabs;

        public TabContainer()
        {
            tabs = new TabPanelCollection(this);
        }

        [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
        public TabPanelCollection Tabs
        {
            get { return tabs; }
        }

        public int ActiveTabIndex
        {
            get { return (int)(ViewState["ActiveTabIndex"] ?? 0); }
            set { ViewState["ActiveTabIndex"] = value; }
        }

        /// <summary>
        /// Only the index is set here, whereas the toolkit's TabContainer also raises its
        /// ActiveTabChanged event on such a postback; this stub has no such event.
        /// </summary>
        public void RaisePostBackEvent(string eventArgument)
        {
            ActiveTabIndex = int.Parse(eventArgument);
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            ActiveTabIndex = int.Parse(postCollection[postDataKey]);
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "tab_header");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            for (int i = 0; i < tabs.Count; i++)
            {
                if (!tabs[i].Visible) continue;
                writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, i.ToString()));
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "document.getElementById('" + ClientID + "_ClientState').value=" + i
                    + ";var h=this.parentNode,t=h.parentNode.children;for(var k=0;k<h.children.length;k++)"
                    + "{var on=h.children[k]==this;h.children[k].className=on?'tab_active':'';t[k+1].style.display=on?'':'none';}return false;");
                if (i == ActiveTabIndex)
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "tab_active");
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.WriteEncodedText(tabs[i].HeaderText);
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
            for (int i = 0; i < tabs.Count; i++)
            {
                if (i != ActiveTabIndex)
                    tabs[i].Style[HtmlTextWriterStyle.Display] = "none";
                tabs[i].RenderControl(writer);
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_ClientState");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, ActiveTabIndex.ToString());
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }
    }

    /// <summary>The tabs, each also a child control of the container.</summary>
    public class TabPanelCollection : Collection<TabPanel>
    {
        readonly Control owner;

        public TabPanelCollection(Control owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, TabPanel item)
        {
            base.InsertItem(index, item);
            owner.Controls.AddAt(index, item);
        }
    }

    [ParseChildren(true), PersistChildren(false)]
    public class TabPanel : WebControl
    {
        public string HeaderText { get; set; }

        ITemplate contentTemplate;

        /// <summary>Instantiated once, when the page sets it, so that its controls are the page's fields.</summary>
        [PersistenceMode(PersistenceMode.InnerProperty), TemplateInstance(TemplateInstance.Single), Browsable(false)]
        public ITemplate ContentTemplate
        {
            get { return contentTemplate; }
            set
            {
                contentTemplate = value;
                value.InstantiateIn(this);
            }
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }
    }
}
