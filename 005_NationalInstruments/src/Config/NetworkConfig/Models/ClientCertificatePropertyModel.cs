using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net;

using NationalInstruments.Config.Constants;
using NationalInstruments.Config.NetworkConfig.Interop;
using NationalInstruments.Config.NetworkConfig.Certificates.Models;
using NationalInstruments.Internal.MAX.ObjectModel;
using NationalInstruments.Internal.SystemApi;

namespace NationalInstruments.Config.NetworkConfig.Models
{
    /// <summary>
    /// Model associated with the Client Certificate PropertyModel
    /// </summary>
    public class ClientCertificatePropertyModel : SingleValuePropertyModel, IGetChoicesAsync
    {
        private CertificateManagementModel _certificateModel;
        private ObservableCollection<Certificate> _clientCertificates;

        /// <summary>
        /// Client Certificate PropertyModel
        /// </summary>
        /// <param name="bag">Property Bag containing properties</param>
        /// <param name="networkItem">Network Item associated with this model</param>
        public ClientCertificatePropertyModel(PropertyBag bag, NetworkItem networkItem) : base(bag, NetworkAttribute.WlanClientCertificate)
        {
            _certificateModel = new CertificateManagementModel();
            _certificateModel.Item = networkItem;
            _certificateModel.ResetComplete += this.CertificateModel_ResetComplete;
            _certificateModel.PropertyChanged += this.CertificateModel_PropertyChanged;
            _clientCertificates = new ObservableCollection<Certificate>();
        }

        /// <summary> 
        /// Obtains the ID of the client certificate and finds the certificate representing it
        /// </summary>
        public override object Value 
        {
            get
            {
                // The stored property holds only the certificate ID string; the getter maps it
                // back to a Certificate object from the current choices.
                string id = (string)base.Value;
                foreach (Certificate certificate in _clientCertificates)
                {
                    if (certificate.ID == id)
                        return certificate;
                }
                // Returns null when the stored ID is not among the loaded choices, for example
                // before the first refresh completes.
                return null;
            }
            set
            {
                // Clearing the selection stores an empty string as the ID rather than null.
                if (value == null)
                    base.Value = string.Empty;
                else
                    base.Value = ((Certificate)value).ID;
            }
        }

        /// <summary>
        /// Used to toggle the busy cursor when making HTTP requests to the client certificates DM data page.
        /// </summary>
        public bool IsSearching
        {
            get
            {
                return _certificateModel.IsSearching;
            }
        }

        /// <summary>
        /// All of the client certificates on the device. Gets populated through CertificateModel_ResetComplete
        /// </summary>
        public ObservableCollection<Certificate> Choices
        {
            get
            {
                return _clientCertificates;
            }
        }

        /// <summary>
        /// Refreshes the Choices of this Property
        /// </summary>
        public void BeginChoiceUpdate()
        {
            _certificateModel.Reset();
        }

        /// <summary>
        /// Takes the certificates from the CertificateManagementModel and filters for the ones that are client certificates
        /// </summary>
        /// <param name="sender">Object sending event</param>
        /// <param name="e">Arguments of the event</param>
        private void CertificateModel_ResetComplete(object sender, RequestCompleteEventArgs e)
        {
            // Any non-OK response empties the choices, so a failed refresh leaves no certificates
            // to pick.
            if (e.Response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                // The certificate in use stays in the collection throughout, so a selection bound
                // to it is not dropped while the list is rebuilt.
                string id = (string)base.Value;    // Id of client certificate currently in use

                // Remove all the client certificates except the one in use from the choices
                for (int i = 0; i < _clientCertificates.Count; i++)
                {
                    if (_clientCertificates[i].ID != id)
                    {
                        _clientCertificates.RemoveAt(i);
                        // Step back after RemoveAt so the element that shifted into slot i is also
                        // checked.
                        i--;
                    }
                }

                // Filter the client certificates out of the model and put them in
                int index = 0;
                // Certificates are inserted at index, which counts every client certificate
                // including the one kept in use, so the result follows the model's order. With
                // client certificates A, B(in use), C, the list goes from [B] to [A, B] to [A, B,
                // C].
                foreach (Certificate certificate in _certificateModel.Certificates)
                {
                    if (certificate.Type == CertificateType.ClientCertificate)
                    {
                        // The in-use certificate is skipped when already present, to avoid a
                        // duplicate, but index still advances past it.
                        if (certificate.ID != id || _clientCertificates.All(c => c.ID != id))
                            _clientCertificates.Insert(index, certificate);

                        index++;
                    }
                }
            }
            else
                _clientCertificates.Clear();
        }

        /// <summary>
        /// This just passes along the IsSearching PropertyChanged event from the CertificateManagementModel
        /// </summary>
        /// <param name="sender">Object issuing event</param>
        /// <param name="e">Event Arguments</param>
        private void CertificateModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsSearching is forwarded; other property changes on the certificate model are
            // ignored.
            if (e.PropertyName == "IsSearching")
                this.OnPropertyChanged("IsSearching");
        }
    }
}
