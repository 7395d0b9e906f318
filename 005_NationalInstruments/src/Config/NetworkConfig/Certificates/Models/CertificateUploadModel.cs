using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows;
using System.Xml.Linq;
using NationalInstruments.Config.NetworkConfig.Interop;

namespace NationalInstruments.Config.NetworkConfig.Certificates.Models
{
    /// <summary>
    /// Provides support for uploading certificates to a web server for installation.
    /// </summary>
    public class CertificateUploadModel : INotifyPropertyChanged
    {
        /// <summary>
        /// These fields are meant to change only through the properties, which raise the
        /// notifications the bindings depend on.
        /// </summary>
        private FileInfo _certificateFile;
        private bool _isUploadingPrivateKey;
        private FileInfo _privateKeyFile;
        private string _privateKeyPassword;
        private bool _isUploading;

        private IWarningDisplay _warningDisplay;

        /// <summary>
        /// Initializes a new instance of the <see cref="CertificateUploadModel"/> class.
        /// </summary>
        public CertificateUploadModel()
        { }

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
        /// Shows an upload error to the user; tests replace it.
        /// </summary>
        internal Action<string> ShowUploadError = ShowUploadErrorWithMessageBox;

        private static void ShowUploadErrorWithMessageBox(string message)
        {
            MessageBox.Show(message, StringLibrary.CertMgmtUploadCommand, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// Gets or sets a <see cref="FileInfo"/> for the certificate to install.
        /// </summary>
        public FileInfo CertificateFile
        {
            get { return _certificateFile; }
            set
            {
                _certificateFile = value;
                OnPropertyChanged("CertificateFile");
                // CanUpload depends on this file, so its bindings are refreshed too.
                OnPropertyChanged("CanUpload");
            }
        }

        /// <summary>
        /// Gets or sets a <see cref="FileInfo"/> for the private key to install.
        /// </summary>
        public FileInfo PrivateKeyFile
        {
            get { return _privateKeyFile; }
            set
            {
                _privateKeyFile = value;
                OnPropertyChanged("PrivateKeyFile");

                // The key file affects CanUpload only while a key is being uploaded, so no refresh
                // is raised otherwise.
                if (IsUploadingPrivateKey)
                {
                    OnPropertyChanged("CanUpload");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not the private key is being installed.
        /// </summary>
        public bool IsUploadingPrivateKey
        {
            get
            {
                return _isUploadingPrivateKey;
            }

            set
            {
                _isUploadingPrivateKey = value;
                OnPropertyChanged("IsUploadingPrivateKey");
                OnPropertyChanged("CanUpload");
            }
        }

        /// <summary>
        /// Gets or sets the password for the private key for installation.
        /// </summary>
        public string PrivateKeyPassword
        {
            get { return _privateKeyPassword; }
            set
            {
                _privateKeyPassword = value;
                OnPropertyChanged("PrivateKeyPassword");
            }
        }

        /// <summary>
        /// Gets a value indicating if the certificate can be uploaded.
        /// </summary>
        public bool CanUpload
        {
            get
            {
                if (_isUploadingPrivateKey)
                {
                    // Invalid to install a private key when one was not specified.
                    if (PrivateKeyFile == null || (PrivateKeyFile.Exists == false))
                    {
                        return false;
                    }
                }

                // False while an upload is running, which also makes BeginUpload ignore repeated
                // calls.
                return (CertificateFile != null) && CertificateFile.Exists && (IsUploading == false);
            }
        }

        /// <summary>
        /// Gets a value indicating if the dialog can be canceled.
        /// </summary>
        public bool CanCancel
        {
            get { return (IsUploading == false); }
        }

        /// <summary>
        /// Gets a value indicating if the certificate is in the process of uploading.
        /// </summary>
        public bool IsUploading
        {
            get
            {
                return _isUploading;
            }

            private set
            {
                _isUploading = value;
                OnPropertyChanged("IsUploading");
                // CanUpload and CanCancel both derive from this flag, so their bindings are
                // refreshed with it.
                OnPropertyChanged("CanUpload");
                OnPropertyChanged("CanCancel");
            }
        }

        /// <summary>
        /// Generates a web request with necessary headers sets to begin the process of uploading the certificate files.
        /// </summary>
        public void BeginUpload()
        {
            // Covers a missing file and an upload already in progress.
            if (CanUpload == false)
            {
                return;
            }

            try
            {
                // Create web request
                RequestState state = new RequestState();
                state.Request = Item.CreateWebRequest(@"certmgt/upload");

                // The boundary string needs to be a unique string that doesn't appear in the upload file.
                // We rely here on Guid being sufficiently random that we'll never collide with the upload data.
                string boundary = Guid.NewGuid().ToString();
                // The Guid text has only hex digits and hyphens. It needs no quoting and holds no
                // '=' that would upset the boundary lookup in GetUploadStreamCallback.
                state.Request.ContentType = string.Format(@"multipart/form-data; boundary={0}", boundary);
                state.Request.Method = @"POST";

                // Set before the stream is requested. CompleteUpload clears it on every path,
                // including the failure branches here.
                IsUploading = true;
                if (state.Request.BeginGetRequestStream(GetUploadStreamCallback, state) == null)
                {
                    CompleteUpload(new RequestResponse("The web request was performed on the wrong URI"));
                }
            }
            catch (Exception ex)
            {
                CompleteUpload(new RequestResponse(ex));
            }
        }

        /// <summary>
        /// The callback method when the upload web request stream is available.
        /// </summary>
        /// <param name="asynchronousResult">Used to access the state object.</param>
        private void GetUploadStreamCallback(IAsyncResult asynchronousResult)
        {
            RequestState state = (RequestState)asynchronousResult.AsyncState;

            try
            {
                // Gets the boundary used explicitly in the Content-Type header.
                string boundary = state.Request.ContentType.Substring(state.Request.ContentType.IndexOf('=') + 1);

                // The boundary delimiter marks the beginning of a block of data.
                string delimiter = string.Format(@"--{0}{1}", boundary, "\r\n");

                // The boundary closer marks the final block of data.
                string closer = string.Format(@"{0}--{1}--{0}", "\r\n", boundary);

                using (Stream postStream = state.Request.EndGetRequestStream(asynchronousResult))
                {
                    // The XML part names the files by their bare names. XAttribute escapes any
                    // quotes or ampersands in them.
                    XElement request = new XElement("upload", new XAttribute("certfile", CertificateFile.Name));

                    if (IsUploadingPrivateKey)
                    {
                        // A null password is sent as an empty attribute, so the private element
                        // always carries one.
                        string password = PrivateKeyPassword == null ? string.Empty : PrivateKeyPassword;
                        request.Add(new XElement("private", new XAttribute("keyfile", PrivateKeyFile.Name), new XAttribute("password", password)));
                    }

                    StringBuilder sb = new StringBuilder();
                    // Body layout is the XML request part, the certificate part, the optional
                    // private key part, then the closer. Each part header ends with a blank line
                    // before its data.
                    sb.Append(delimiter);
                    sb.Append("Content-Disposition: form-data; name=\"request\"\r\n");
                    sb.Append("Content-Type: text/xml\r\n\r\n");
                    sb.Append(request.ToString(SaveOptions.DisableFormatting));
                    // Ends the XML part so the next delimiter starts on its own line.
                    sb.Append("\r\n");

                    // Copy the certificate file into the buffer.
                    sb.Append(delimiter);
                    // The file name is both the form field name and the filename, matching the
                    // name given in the XML request.
                    sb.Append(string.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{0}\"\r\n", CertificateFile.Name));
                    sb.Append("Content-Type: application/octet-stream\r\n");
                    sb.Append("Content-Transfer-Encoding: binary\r\n\r\n");
                    byte[] headerBytes = Encoding.UTF8.GetBytes(sb.ToString());
                    postStream.Write(headerBytes, 0, headerBytes.Length);

                    // Each file is read whole into one array sized from its length and written in
                    // a single call.
                    using (FileStream fs = CertificateFile.OpenRead())
                    {
                        byte[] inputByteBuffer = new byte[fs.Length];
                        fs.Read(inputByteBuffer, 0, inputByteBuffer.Length);
                        postStream.Write(inputByteBuffer, 0, inputByteBuffer.Length);
                    }

                    // Once more for the private key.
                    if (IsUploadingPrivateKey)
                    {
                        // Written only when a key is requested, matching the private element added
                        // to the XML part.
                        sb = new StringBuilder();
                        sb.Append("\r\n");
                        sb.Append(delimiter);
                        sb.Append(string.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{0}\"\r\n", PrivateKeyFile.Name));
                        sb.Append("Content-Type: application/octet-stream\r\n");
                        sb.Append("Content-Transfer-Encoding: binary\r\n\r\n");
                        headerBytes = Encoding.UTF8.GetBytes(sb.ToString());
                        postStream.Write(headerBytes, 0, headerBytes.Length);

                        using (FileStream fs = PrivateKeyFile.OpenRead())
                        {
                            byte[] inputByteBuffer = new byte[fs.Length];
                            fs.Read(inputByteBuffer, 0, inputByteBuffer.Length);
                            postStream.Write(inputByteBuffer, 0, inputByteBuffer.Length);
                        }
                    }

                    // The closer is ASCII, because the boundary is a Guid, so its character count
                    // equals its byte count. Its leading CRLF ends the last file's data.
                    postStream.Write(Encoding.UTF8.GetBytes(closer), 0, closer.Length);
                }

                // Queue the get response request
                state.Request.BeginGetResponse(GetUploadResponseCallback, state);
            }
            catch (Exception ex)
            {
                state.SyncContext.Post(CompleteUpload, new RequestResponse(ex));
            }
        }

        /// <summary>
        /// The callback for when the upload web response is available.
        /// </summary>
        /// <param name="asynchronousResult">Used to gain access to the state object.</param>
        private void GetUploadResponseCallback(IAsyncResult asynchronousResult)
        {
            RequestState state = (RequestState)asynchronousResult.AsyncState;

            try
            {
                // Retrieve the response
                HttpWebResponse response = (HttpWebResponse)state.Request.EndGetResponse(asynchronousResult);
                state.SyncContext.Post(CompleteUpload, new RequestResponse(response));
            }
            catch (WebException ex)
            {
                // An HTTP error status raises WebException. When a response is attached, it is
                // handled like a normal reply so its status reaches the user.
                HttpWebResponse response = ex.Response as HttpWebResponse;
                if (response != null)
                {
                    state.SyncContext.Post(CompleteUpload, new RequestResponse(response));
                }
                else
                {
                    state.SyncContext.Post(CompleteUpload, new RequestResponse(ex));
                }
            }
            catch (Exception ex)
            {
                state.SyncContext.Post(CompleteUpload, new RequestResponse(ex));
            }
        }

        /// <summary>
        /// Processes an upload web response and applies any warnings or errors to the GUI.
        /// </summary>
        /// <param name="param">The upload web response (of type <see cref="RequestResponse"/>).</param>
        private void CompleteUpload(object param)
        {
            RequestResponse response = (RequestResponse)param;

            // Report an exception to the user.
            if (response.Exception != null)
            {
                // A missing file gets a modal error box, shown even when no warning display is
                // registered.
                if (response.Exception is FileNotFoundException)
                {
                    // If the certificate uploaded doesn't exist, show a different error dialog
                    ShowUploadError(StringLibrary.CertMgmtUploadErrorCertFile);
                }
                else if (_warningDisplay != null)
                {
                    _warningDisplay.DisplayWarningMessage(string.Format(StringLibrary.CertMgmtUploadExceptionFmt, response.Exception.Message));
                }
            }
            // Report a failure status code to the user.
            else if (response.XmlResponse == null)
            {
                if (_warningDisplay != null)
                {
                    _warningDisplay.DisplayWarningMessage(string.Format(StringLibrary.CertMgmtUploadFailureFmt, response.StatusDescription, (int)response.StatusCode));
                }
            }
            // Check the response status for a failure.
            else
            {
                int status;
                XAttribute statusAttribute = response.XmlResponse.Root.Attribute("status");
                // A missing or non-numeric status is reported the same way as no status.
                if ((statusAttribute == null) || !int.TryParse(statusAttribute.Value, out status))
                {
                    if (_warningDisplay != null)
                    {
                        _warningDisplay.DisplayWarningMessage(string.Format(StringLibrary.CertMgmtUploadExceptionFmt, StringLibrary.CertMgmtDetailsNoStatus));
                    }
                }
                else
                {
                    string windowStatus = null;
                    // Any integer casts to the enum. Values outside the named codes reach the
                    // default branch and show the raw number.
                    CertificateStatusCode statusCode = (CertificateStatusCode)status;
                    switch (statusCode)
                    {
                        case CertificateStatusCode.Success:
                            // Success leaves windowStatus null, so no message box follows.
                            OnUploadSucceeded();
                            break;
                        case CertificateStatusCode.InvalidCertificateID:
                        case CertificateStatusCode.InvalidFilesPosted:
                        case CertificateStatusCode.WrongCertificateType:
                        case CertificateStatusCode.InvalidCertificateFile:
                            windowStatus = StringLibrary.CertMgmtUploadErrorInvalidCert;
                            break;
                        case CertificateStatusCode.InvalidPrivateKeyFile:
                            windowStatus = StringLibrary.CertMgmtUploadErrorInvalidKey;
                            break;
                        case CertificateStatusCode.PrivateKeyMismatch:
                            windowStatus = StringLibrary.CertMgmtUploadErrorKeyMismatch;
                            break;
                        case CertificateStatusCode.IncorrectPassword:
                            windowStatus = StringLibrary.CertMgmtUploadErrorPasswordMismatch;
                            break;
                        case CertificateStatusCode.CertificateStorageOutOfSpace:
                            // Only this case is wrapped in the exception format. The others show
                            // their message as is.
                            windowStatus = string.Format(StringLibrary.CertMgmtUploadExceptionFmt, StringLibrary.CertMgmtUploadErrorOutOfSpace);
                            break;
                        default:
                            windowStatus = string.Format(StringLibrary.CertMgmtDetailsFailureStatusFmt, status);
                            break;
                    }

                    if (string.IsNullOrEmpty(windowStatus) == false)
                    {
                        ShowUploadError(windowStatus);
                    }
                }
            }

            // Cleared on every outcome, but after UploadSucceeded handlers run, so those handlers
            // still see IsUploading as true.
            IsUploading = false;
        }

        /// <summary>
        /// Clears out internal properties in preparation for re-use.  The <see cref="NetworkItem"/> is not reset
        /// because it is fixed for a single instance of this class.
        /// </summary>
        public void Reset()
        {
            CertificateFile = null;
            // Cleared before PrivateKeyFile, so that setter skips its own CanUpload refresh. This
            // setter raises one instead.
            IsUploadingPrivateKey = false;
            PrivateKeyFile = null;
            PrivateKeyPassword = null;
        }


        /// <summary>
        /// Raised when the certificate uploads successfully.
        /// </summary>
        public event EventHandler UploadSucceeded;


        /// <summary>
        /// Occurs when a property of the <see cref="CertificateUploadModel"/> object got changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Raises the UploadSucceeded event.
        /// </summary>
        protected void OnUploadSucceeded()
        {
            EventHandler uploadSucceeded = UploadSucceeded;
            if (uploadSucceeded != null)
            {
                uploadSucceeded(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Parameter used to pass property name.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
