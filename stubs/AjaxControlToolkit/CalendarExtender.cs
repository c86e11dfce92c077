// Stand-in for AjaxControlToolkit's CalendarExtender: a date picker beside the target text box
// (which the pages make read-only) that writes the chosen date into it in Format.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class CalendarExtender : Control
    {
        public string TargetControlID { get; set; }

        public string Format { get; set; } = "yyyy/MM/dd";

        protected override void Render(HtmlTextWriter writer)
        {
            Control target = NamingContainer.FindControl(TargetControlID);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "date");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.AddAttribute("onchange", "var d=this.value.split('-');document.getElementById('" + target.ClientID + "').value='" + Format + "'.replace('yyyy',d[0]).replace('MM',d[1]).replace('dd',d[2]);");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }
    }
}
