using NationalInstruments.Config.NetworkConfig.Interop;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Windows;
using System.Xml.Linq;

namespace NationalInstruments.Config.NetworkConfig.Certificates.Models
{
    /// <summary>
    /// Provides support for sending certificate management query and remove requests to the web server on a
    /// specified target system and sending the response to the user interface.
    /// </summary>
    public class CertificateManagementModel : INotifyPropertyChanged
    {
        private ObservableCollection<Certificate> _certificates;
        private bool _isSearching;
        private string _warningMessage;

        /// <summary>
        /// Optional. When null, server warnings are dropped, but queries still complete and
        /// ResetComplete is still raised.
        /// </summary>
        private IWarningDisplay _warningDisplay;

        /// <summary>
        /// Initializes a new instance of the <see cref="CertificateManagementModel"/> class.
        /// </summary>
        public CertificateManagementModel()
        {
            // Created once and never replaced, so bindings to Certificates stay attached. Queries
            // clear and refill it in place.
            _certificates = new ObservableCollection<Certificate>();
        }

        /// <summary>
        /// Registers a <see cref="IWarningDisplay"/> instance to display a warning when one
        /// is received from the web server.
        /// </summary>
        /// <param name="warningDisplay">A <see cref="IWarningDisplay"/> instance.</param>
        internal void RegisterWarningDisplay(IWarningDisplay warningDisplay)
        {
            _warningDisplay = warningDisplay;
        }


        /// <summary>
        /// Gets or sets the network item for which to create the web request.
        /// </summary>
        internal NetworkItem Item { get; set; }

        /// <summary>
        /// Asks the user to confirm a removal; tests replace it.
        /// </summary>
        internal Func<bool> ConfirmRemove = ConfirmRemoveWithMessageBox;

        private static bool ConfirmRemoveWithMessageBox()
        {
            return MessageBox.Show(
                StringLibrary.CertMgmtRemovePrompt,
                StringLibrary.CertMgmtRemovePromptCaption,
                MessageBoxButton.YesNo,
                MessageBoxImage.Question)
                == MessageBoxResult.Yes;
        }


        /// <summary>
        /// Gets the collection of queried <see cref="Certificate"/> entries.
        /// </summary>
        public ObservableCollection<Certificate> Certificates
        {
            get { return _certificates; }
        }


        /// <summary>
        /// Gets or sets a value indicating whether or not there is currently an active query.
        /// </summary>
        public bool IsSearching
        {
            get
            {
                return _isSearching;
            }

            private set
            {
                _isSearching = value;
                OnPropertyChanged("IsSearching");
            }
        }

        /// <summary>
        /// Gets or sets a message to be displayed to the user as a warning.
        /// </summary>
        public string WarningMessage
        {
            get
            {
                return _warningMessage;
            }

            private set
            {
                _warningMessage = value;
                OnPropertyChanged("WarningMessage");
            }
        }

        /// <summary>
        /// Performs a certificate management query on the web server on the target system.
        /// </summary>
        public void Reset()
        {
            // Prevents overlapping queries. A call made while one is in flight is ignored, not
            // queued.
            if (IsSearching)
            {
                return;
            }

            try
            {
                // Create web request
                RequestState state = new RequestState();
                // Item must be set before calling. A failure here goes to the catch below, which
                // still completes the query and raises ResetComplete.
                state.Request = Item.CreateWebRequest(@"certmgt/info");
                // Set only once the request exists. Every path past this point ends in
                // CompleteQuery, which clears it again.
                IsSearching = true;
                if (state.Request.BeginGetResponse(GetQueryResponseCallback, state) == null)
                {
                    CompleteQuery(new RequestResponse("The web request was performed on the wrong URI"));
                }
            }
            catch (Exception ex)
            {
                CompleteQuery(new RequestResponse(ex));
            }
        }

        /// <summary>
        /// The callback for when the query web response is available.
        /// </summary>
        /// <param name="asynchronousResult">Used to gain access to the state object.</param>
        private void GetQueryResponseCallback(IAsyncResult asynchronousResult)
        {
            // This callback runs on a worker thread, so every outcome is posted through the
            // state's SyncContext rather than touching the collection or properties here.
            RequestState state = (RequestState)asynchronousResult.AsyncState;

            try
            {
                // Retrieve the response
                HttpWebResponse response = (HttpWebResponse)state.Request.EndGetResponse(asynchronousResult);
                state.SyncContext.Post(CompleteQuery, new RequestResponse(response));
            }
            catch (WebException ex)
            {
                // An HTTP error status raises WebException. When a response is attached, it is
                // handled like a normal reply so its status code and description reach the user.
                HttpWebResponse response = ex.Response as HttpWebResponse;
                if (response != null)
                {
                    state.SyncContext.Post(CompleteQuery, new RequestResponse(response));
                }
                else
                {
                    state.SyncContext.Post(CompleteQuery, new RequestResponse(ex));
                }
            }
            catch (Exception ex)
            {
                state.SyncContext.Post(CompleteQuery, new RequestResponse(ex));
            }
        }

        /// <summary>
        /// Processes a query web response and applies the query results to the UI.
        /// </summary>
        /// <param name="param">The query web response (of type <see cref="RequestResponse"/>).</param>
        private void CompleteQuery(object param)
        {
            // On an exception or a reply without XML, Certificates is left untouched, so the
            // previous list stays visible.
            RequestResponse response = (RequestResponse)param;

            // Report an exception to the user
            if (response.Exception != null)
            {
                string exceptionMessage = response.Exception.Message;
                // Falls back to the exception type name so the warning never shows an empty
                // reason, e.g. "Internal error (WebException)".
                if (string.IsNullOrEmpty(exceptionMessage))
                {
                    exceptionMessage = string.Format("Internal error ({0})", response.Exception.GetType().Name);
                }

                if (_warningDisplay != null)
                {
                    _warningDisplay.DisplayWarningMessage(string.Format(StringLibrary.CertMgmtQueryException, exceptionMessage));
                }
            }
            // Report a failure status code to the user
            else if (response.XmlResponse == null)
            {
                if (_warningDisplay != null)
                {
                    _warningDisplay.DisplayWarningMessage(string.Format(StringLibrary.CertMgmtQueryFailureFmt, response.StatusDescription, (int)response.StatusCode));
                }
            }
            // Show certificate information in the table
            else
            {
                // Clear the entries table
                Certificates.Clear();

                // Parse the XML response
                IEnumerable<XElement> certificates = response.XmlResponse.Descendants("certificate");
                foreach (XElement entry in certificates)
                {
                    // Certificates that are built-in cannot be removed, so they shouldn't be shown to the user.
                    XAttribute builtIn = entry.Attribute("builtIn");
                    // Only the exact value "yes" hides an entry. A missing attribute or any other
                    // value, including "Yes", keeps it in the list.
                    if ((builtIn == null) || (builtIn.Value != "yes"))
                    {
                        Certificates.Add(new Certificate(entry));
                    }
                }
            }

            // Cleared before ResetComplete fires, so handlers see the query as finished and can
            // start another.
            IsSearching = false;

            // Raised on every outcome, success or failure, with the full response for the handler
            // to inspect.
            OnResetComplete(response);
        }

        /// <summary>
        /// Removes a certificate from the web server on the target system after the user confirms it.
        /// </summary>
        /// <param name="id">The ID of the certificate to remove.</param>
        public void Remove(string id)
        {
            // Prompt the user whether they find this OK
            if (!ConfirmRemove())
            {
                // Declining sends nothing to the server.
                return;
            }

            try
            {
                // Create web request
                RequestState state = new RequestState();
                // Carried in the state so the completion step knows which entry to drop from the
                // list.
                state.Param = id;
                state.Request = Item.CreateWebRequest(@"certmgt/remove");
                state.Request.Method = @"POST";
                state.Request.ContentType = @"text/xml; charset=UTF-8";
                // The body is written once the stream is available, in GetRemoveRequestStream.
                state.Request.BeginGetRequestStream(GetRemoveRequestStream, state);
            }
            catch (Exception ex)
            {
                CompleteRemoveRequest(new RequestResponse(ex));
            }
        }

        /// <summary>
        /// The callback for when the remove web request stream is available.
        /// </summary>
        /// <param name="asynchronousResult">Used to gain access to the state object.</param>
        public void GetRemoveRequestStream(IAsyncResult asynchronousResult)
        {
            RequestState state = (RequestState)asynchronousResult.AsyncState;

            try
            {
                // Write the XML to the web request's stream containing the selected entry ID to remove
                using (Stream postStream = state.Request.EndGetRequestStream(asynchronousResult))
                {
                    string certID = state.Param as string;
                    // Escaping keeps quotes, ampersands and angle brackets in the ID from breaking
                    // the certID attribute. For example, a'b becomes a&apos;b.
                    string requestString = string.Format(@"<?xml version='1.0' encoding='UTF-8'?><remove certID='{0}'/>", SecurityElement.Escape(certID));
                    byte[] requestBytes = Encoding.UTF8.GetBytes(requestString);
                    // The body must be fully written and the stream closed by the using block
                    // before the response is requested below.
                    postStream.Write(requestBytes, 0, requestBytes.Length);
                }

                // Queue the get response request
                state.Request.BeginGetResponse(GetRemoveResponseCallback, state);
            }
            catch (Exception ex)
            {
                state.SyncContext.Post(CompleteRemoveRequest, new RequestResponse(ex));
            }
        }

        /// <summary>
        /// The callback for when the remove web response is available.
        /// </summary>
        /// <param name="asynchronousResult">Used to gain access to the state object.</param>
        public void GetRemoveResponseCallback(IAsyncResult asynchronousResult)
        {
            RequestState state = (RequestState)asynchronousResult.AsyncState;

            try
            {
                // Retrieve the response
                HttpWebResponse response = (HttpWebResponse)state.Request.EndGetResponse(asynchronousResult);
                // The ID travels on with the response. The exception path posts without it, since
                // nothing is removed then.
                state.SyncContext.Post(CompleteRemoveRequest, new RequestResponse(response, state.Param));
            }
            catch (Exception ex)
            {
                state.SyncContext.Post(CompleteRemoveRequest, new RequestResponse(ex));
            }
        }

        /// <summary>
        /// Processes a remove web response and warns the user if applicable.
        /// </summary>
        /// <param name="param">The query web response (of type <see cref="RequestResponse"/>).</param>
        public void CompleteRemoveRequest(object param)
        {
            RequestResponse response = (RequestResponse)param;

            // Report an exception to the user
            if (response.Exception != null)
            {
                if (_warningDisplay != null)
                {
                    _warningDisplay.DisplayWarningMessage(string.Format(StringLibrary.CertMgmtRemoveExceptionFmt, response.Exception.Message));
                }
            }
            // Report a failure status code
            else if (response.XmlResponse == null)
            {
                if (_warningDisplay != null)
                {
                    _warningDisplay.DisplayWarningMessage(string.Format(StringLibrary.CertMgmtRemoveFailureFmt, response.StatusDescription, (int)response.StatusCode));
                }
            }
            // Check the response status for failure/no status
            else
            {
                // The status is compared as text against the enum's decimal form, so leading zeros
                // or whitespace in the attribute count as a failure status.
                XAttribute statusAttribute = response.XmlResponse.Root.Attribute("status");
                if (statusAttribute == null)
                {
                    if (_warningDisplay != null)
                    {
                        _warningDisplay.DisplayWarningMessage(string.Format(StringLibrary.CertMgmtRemoveExceptionFmt, StringLibrary.CertMgmtDetailsNoStatus));
                    }
                }
                else if (statusAttribute.Value == CertificateStatusCode.Success.ToString("D"))
                {
                    // Remove the selected entry from the collection
                    string certID = response.Param as string;
                    for (int i = 0; i < Certificates.Count; i++)
                    {
                        Certificate certificate = Certificates[i];
                        // Only the first entry with a matching ID is removed. If none matches, the
                        // list is unchanged and nothing is reported.
                        if (certificate.ID == certID)
                        {
                            Certificates.RemoveAt(i);
                            break;
                        }
                    }
                }
                else
                {
                    if (_warningDisplay != null)
                    {
                        _warningDisplay.DisplayWarningMessage(string.Format(StringLibrary.CertMgmtRemoveExceptionFmt,
                            string.Format(StringLibrary.CertMgmtDetailsFailureStatusFmt, statusAttribute.Value)));
                    }
                }
            }
        }


        /// <summary>
        /// Occurs when a property of the <see cref="CertificateManagementModel"/> object got changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised when a query request completes, indicating the query results are available.
        /// </summary>
        public event EventHandler<RequestCompleteEventArgs> ResetComplete;


        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Parameter used to pass property name.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // Copied to a local so a handler removed between the null check and the call cannot
            // cause a null invocation.
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Called when the reset request completes.
        /// </summary>
        /// <param name="response">The web request response.</param>
        protected void OnResetComplete(RequestResponse response)
        {
            EventHandler<RequestCompleteEventArgs> resetComplete = ResetComplete;
            if (resetComplete != null)
            {
                resetComplete(this, new RequestCompleteEventArgs(response));
            }
        }
    }
}
