/*
 * Application class whose startup handler is empty, so no application-wide setup runs.
 */
using System;
using System.Web;

namespace NWFreight
{
    public class Global : HttpApplication
    {
        protected void Application_Start(Object sender, EventArgs e)
        {
        }
    }
}
