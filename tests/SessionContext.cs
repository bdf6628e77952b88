using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElleRel.Helper.Tests
{
    /// <summary>
    /// Plays the web application's part: a request context with a session, as HttpContext.Current
    /// </summary>
    internal static class SessionContext
    {
        static SessionContext()
        {
            // Mono's System.Web reads appSettings through the web configuration once a context
            // exists; these make it read the test program's own config outside a hosted application.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
        }

        public static HttpContext Start()
        {
            HttpContext context = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("test", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
            return context;
        }
    }
}
