/*
 * Declares the web application class; its application start, end and error handlers and its
 * session start and end handlers all have empty bodies, so none of these events does any work
 * here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;

namespace SelteRia
{
    public class Global : System.Web.HttpApplication
    {

        private void Application_Start(object sender, EventArgs e)
        {

        }

        private void Application_End(object sender, EventArgs e)
        {

        }

        private void Application_Error(object sender, EventArgs e)
        {

        }

        private void Session_Start(object sender, EventArgs e)
        {

        }

        private void Session_End(object sender, EventArgs e)
        {

        }
    }
}
