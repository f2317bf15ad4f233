/*
 * Extends WebClient so each request it builds gets a timeout in milliseconds, 60000 unless another
 * value is given.
 */
using System;
using System.Net;

namespace MIVENOR.Web
{
    public class WebClientEx : WebClient
    {
        #region Private fields
        private int _timeout;
        #endregion

        #region Public properties
        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }
        #endregion

        #region CTOR
        public WebClientEx(int timeout = 60000)
        {
            _timeout = timeout;
        }

        public WebClientEx(Uri address, int timeout = 60000)
        {
            _timeout = timeout;
            // Relative addresses passed to later download calls resolve against this base.
            BaseAddress = address.AbsoluteUri;
        }
        #endregion

        #region Base class overrides
        /// <summary>
        /// Sets the current timeout on every request as it is created, so changing Timeout only
        /// affects requests built afterwards.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest wr = base.GetWebRequest(address);
            wr.Timeout = _timeout;
            return wr;
        }
        #endregion
    }
}
