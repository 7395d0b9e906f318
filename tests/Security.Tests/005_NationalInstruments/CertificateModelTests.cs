/*
 * Tests the certificate listing, upload and removal models against an in-process certificate
 * service. The service holds three certificates: a self-issued root, a client certificate that
 * root issued, and a built-in root. The models finish their requests through a posting context, so
 * every test pumps it with RunUntil until the expected state appears; warnings are caught by a spy
 * that keeps the last message. xUnit builds a new instance of this class for each test, so each
 * test starts with a fresh service and context, which Dispose tears down.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using NationalInstruments.Config.NetworkConfig;
using NationalInstruments.Config.NetworkConfig.Certificates.Models;
using NationalInstruments.Config.NetworkConfig.Interop;
using NationalInstruments.Internal.MAX.Interop;
using TargetWebService;
using Xunit;

namespace Security.Tests.NetworkConfig
{
    public class CertificateModelTests : IDisposable
    {
        readonly CertificateService _service = new CertificateService();
        readonly PostingContext _context = new PostingContext();
        readonly WarningSpy _warnings = new WarningSpy();
        readonly NetworkItem _item;

        public CertificateModelTests()
        {
            _service.Add(new ServiceCertificate { ID = "r1", SubjectCN = "Lab Root", IssuerCN = "Lab Root" });
            _service.Add(new ServiceCertificate { ID = "c1", Type = "client", SubjectCN = "Lab Client", IssuerCN = "Lab Root" });
            _service.Add(new ServiceCertificate { ID = "b1", SubjectCN = "Vendor Root", IssuerCN = "Vendor Root", BuiltIn = true });
            // The item points at the service's host and port and carries the network-settings view
            // id, just as the view would receive it.
            _item = new NetworkItem(new SystemItemStore { TargetHost = _service.HostAndPort }, new Guid(NetworkSettingsViewFactory.ViewId));
        }

        public void Dispose()
        {
            _context.Dispose();
            _service.Dispose();
        }

        // As the page's XAML resources create it and InitializeItem/RegisterViewSite set it up.
        CertificateManagementModel Listed()
        {
            // The model is given the item and the warning spy before Reset, because Reset queries
            // the target and reports any failure through that display. The completion event fires
            // on the posting context, so the loop pumps it until the event has arrived.
            var model = new CertificateManagementModel { Item = _item };
            model.RegisterWarningDisplay(_warnings);
            RequestCompleteEventArgs done = null;
            model.ResetComplete += (s, e) => done = e;
            model.Reset();
            _context.RunUntil(() => done != null);
            return model;
        }

        static string Data(string name, [CallerFilePath] string here = null)
        {
            // CallerFilePath is filled in at compile time with this source file's path, so the
            // data folder is found beside it whatever the working directory is.
            return Path.Combine(Path.GetDirectoryName(here), "data", name);
        }

        [Fact]
        public void Reset_ListsTheTargetsCertificatesButTheBuiltInOnes()
        {
            var model = Listed();

            // The built-in root is left out of the list. The self-issued certificate with no type
            // is shown as a root authority, the client one as a client certificate, and its
            // issued-by text comes from the issuer's common name.
            Assert.Equal(new[] { "r1", "c1" }, model.Certificates.Select(c => c.ID));
            Assert.Equal(CertificateType.RootCertificateAuthority, model.Certificates[0].Type);
            Assert.Equal(CertificateType.ClientCertificate, model.Certificates[1].Type);
            Assert.Equal("Issued by Lab Root", model.Certificates[1].IssuedByText);
            Assert.False(model.IsSearching);
            Assert.Null(_warnings.Message);
        }

        [Fact]
        public void Reset_ReportsHttpFailuresAndUnreachableTargets()
        {
            var model = Listed();
            // An HTTP 500 reply puts the status code into the warning and leaves the two
            // certificates listed before the failed refresh.
            _service.FailWith(HttpStatusCode.InternalServerError);
            model.Reset();
            _context.RunUntil(() => !model.IsSearching);
            Assert.Contains("500", _warnings.Message);
            Assert.Equal(2, model.Certificates.Count);

            _service.Dispose();
            _warnings.Message = null;
            model.Reset();
            _context.RunUntil(() => !model.IsSearching);
            // With the service disposed, the target cannot be reached. The warning is compared
            // against the query-failure text with its placeholder removed, so the inserted
            // exception message does not matter.
            Assert.StartsWith(StringLibrary.CertMgmtQueryException.Replace("{0}", ""), _warnings.Message);
        }

        CertificateUploadModel Uploader(out Func<bool> succeeded, out Func<string> error)
        {
            var model = new CertificateUploadModel { Item = _item };
            model.RegisterWarningDisplay(_warnings);
            bool ok = false;
            string shown = null;
            model.UploadSucceeded += (s, e) => ok = true;
            model.ShowUploadError = m => shown = m;
            // The accessors read the captured locals when they are called, because the success
            // event and the error callback fire only after BeginUpload returns.
            succeeded = () => ok;
            error = () => shown;
            return model;
        }

        [Fact]
        public void Upload_SendsCertificateKeyAndPassword()
        {
            var model = Uploader(out var succeeded, out var error);
            model.CertificateFile = new FileInfo(Data("client.pem"));
            model.IsUploadingPrivateKey = true;
            model.PrivateKeyFile = new FileInfo(Data("client.key"));
            model.PrivateKeyPassword = "secret";

            model.BeginUpload();
            _context.RunUntil(() => !model.IsUploading);

            Assert.True(succeeded());
            Assert.Null(error());
            var added = _service.Certificates.Last();
            // The uploaded certificate is the last one on the service and is recorded as a client
            // certificate.
            Assert.Equal("client", added.Type);
            Assert.Equal("Upload Client", added.SubjectCN);
        }

        [Fact]
        public void Upload_OfAnInvalidCertificateShowsTheError()
        {
            var model = Uploader(out var succeeded, out var error);
            model.CertificateFile = new FileInfo(Data("notacert.txt"));

            model.BeginUpload();
            _context.RunUntil(() => !model.IsUploading);

            Assert.False(succeeded());
            Assert.Equal(StringLibrary.CertMgmtUploadErrorInvalidCert, error());
            // A rejected file shows the invalid-certificate error, and the service still holds its
            // original three certificates.
            Assert.Equal(3, _service.Certificates.Length);
        }

        [Fact]
        public void Remove_DropsTheCertificateOnlyWhenConfirmedAndKnown()
        {
            var model = Listed();
            // The declined confirmation sends no request, so only c1 is removed. The built-in root
            // was never listed, yet it stays on the service.
            model.ConfirmRemove = () => false;
            model.Remove("r1");
            model.ConfirmRemove = () => true;
            model.Remove("c1");
            _context.RunUntil(() => model.Certificates.Count == 1);
            Assert.Equal(new[] { "r1", "b1" }, _service.Certificates.Select(c => c.ID));

            model.Remove("nope");
            _context.RunUntil(() => _warnings.Message != null);
            // Removing an unknown id reports the service's failure status inside the
            // remove-failure message.
            Assert.Equal(string.Format(StringLibrary.CertMgmtRemoveExceptionFmt, string.Format(StringLibrary.CertMgmtDetailsFailureStatusFmt, "-225792")), _warnings.Message);
        }
    }
}
