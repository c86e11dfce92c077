// Stand-in for AjaxControlToolkit's FilteredTextBoxExtender: removes from the target text box,
// as the user types, the characters FilterType and ValidChars do not allow.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    [Flags]
    public enum FilterTypes
    {
        Custom = 1,
        Numbers = 2,
        UppercaseLetters = 4,
        LowercaseLetters = 8
    }

    /// <summary>
    /// Only FilterType and ValidChars are honoured here; the toolkit's extender also has FilterMode
    /// and InvalidChars.
    /// </summary>
    public class FilteredTextBoxExtender : Control
    {
        public string TargetControlID { get; set; }

        public FilterTypes FilterType { get; set; } = FilterTypes.Custom;

        public string ValidChars { get; set; } = "";

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            string allowed = ValidChars.Replace("\\", "\\\\").Replace("]", "\\]").Replace("-", "\\-").Replace("'", "\\'");
            if ((FilterType & FilterTypes.Numbers) != 0) allowed += "0-9";
            if ((FilterType & FilterTypes.UppercaseLetters) != 0) allowed += "A-Z";
            if ((FilterType & FilterTypes.LowercaseLetters) != 0) allowed += "a-z";
            WebControl target = (WebControl)NamingContainer.FindControl(TargetControlID);
            target.Attributes["oninput"] = "this.value=this.value.replace(/[^" + allowed + "]/g,'');";
        }
    }
}
