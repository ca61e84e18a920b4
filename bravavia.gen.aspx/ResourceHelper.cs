/*
 * Exposes the ASP.NET Request and Response of the ResponseHandler's HttpContext as plain objects
 * for the base resource helper. Each access reads the context again, so it follows whatever
 * context the handler holds at that moment.
 */
using System.Security.Cryptography;

namespace bravavia.gen.aspx
{
    public class ResourceHelper : bravavia.gen.wmrt.ResourceHelper
    {

        private ResponseHandler _ResponseHandler;

        protected ResponseHandler ResponseHandler
        {
            get
            {
                return _ResponseHandler;
            }
        }

        public ResourceHelper(ResponseHandler handler)
        {
            _ResponseHandler = handler;
        }
        public override object Request
        {
            get
            {
                return _ResponseHandler.Context.Request;
            }
        }

        public override object Response
        {
            get
            {
                return _ResponseHandler.Context.Response;
            }
        }    
    }
}
