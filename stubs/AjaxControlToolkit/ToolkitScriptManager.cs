// Stand-in for AjaxControlToolkit (no build of it is served for this runtime): only the members SelteRia's code and markup use.
namespace AjaxControlToolkit
{
    /// <summary>The page's script manager; the toolkit's script combining is not needed here.</summary>
    public class ToolkitScriptManager : System.Web.UI.ScriptManager
    {
    }
}
