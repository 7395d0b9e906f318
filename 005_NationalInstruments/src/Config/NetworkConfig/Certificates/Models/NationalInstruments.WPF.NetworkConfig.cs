#pragma warning disable 1570
#pragma warning disable 1591

namespace NationalInstruments.Config.NetworkConfig.Certificates.Models
{
	/// <summary>
	/// Reprensents a certificate
	/// </summary>
	public class Certificate
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public Certificate(System.Xml.Linq.XElement element)
		{
			// A missing attribute leaves ID null; no check is made that the element is a
			// certificate node.
			ID = GetStringAttribute(element, "certID");
			// Descendants searches the whole subtree, so only the first "subject" element in
			// document order is used and any later ones are ignored. With none, Subject stays
			// null.
			foreach (var subjectElement in element.Descendants("subject"))
			{
				Subject = new SubjectInfo(subjectElement);
				break;
			}
			// Same first-match rule as for the subject; with no "issuer" element, Issuer stays
			// null.
			foreach (var issuerElement in element.Descendants("issuer"))
			{
				Issuer = new SubjectInfo(issuerElement);
				break;
			}
			// A missing, empty or unparsable date yields DateTime.MinValue rather than an
			// exception, so callers cannot tell an absent date from a real one.
			NotBefore = GetDateTimeAttribute(element, "notBefore");
			NotAfter = GetDateTimeAttribute(element, "notAfter");
			// A missing or non-numeric version reads as 0.
			Version = GetIntAttribute(element, "version");
			SerialNumber = GetStringAttribute(element, "serialNumber");
			SignatureAlgorithm = GetStringAttribute(element, "signatureType");

			// The comparison is exact and case-sensitive, so "Client" or a missing attribute falls
			// into the certificate authority branch.
			if (GetStringAttribute(element, "type") == "client")
			{
				// Only client certificates are marked as having a private key; every other type
				// keeps the default false.
				Type = CertificateType.ClientCertificate;
				Purpose = StringLibrary.CertMgmtClientCertificate;
				HasPrivateKey = true;
			}
			else 
			{
				// Subject.Equals throws NullReferenceException when no subject element was found.
				// A null Issuer makes Equals return false, so the certificate is treated as
				// intermediate.
				if (Subject.Equals(Issuer))
				{
					// Equal subject and issuer, compared case-insensitively across all six name
					// fields, is the only test for a root authority.
					Type = CertificateType.RootCertificateAuthority;
					Purpose = StringLibrary.CertMgmtTrustedRootCert;
				}
				else
				{
					Type = CertificateType.IntermediateCertificateAuthority;
					Purpose = StringLibrary.CertMgmtIntermediateCA;
				}
			}
		}

		/// <summary>
		/// The ID of the certificate. Unique for a drive device.
		/// </summary>
		public string ID { get; private set; }

		/// <summary>
		/// The subject who owns this certificate
		/// </summary>
		public SubjectInfo Subject { get; private set; }

		/// <summary>
		/// The subject who issued this certificate. If this certificate is self-signed, this will be same as Subject.
		/// </summary>
		public SubjectInfo Issuer { get; private set; }

		/// <summary>
		/// The certificate purpose. e.g. Client certificate, Certificate Authority, etc.
		/// </summary>
		public string Purpose { get; private set; }

		/// <summary>
		/// The type of the certificate. e.g. Client certificate, Certificate Authority, etc. In both LabVIEW and the LabWindows/CVI API, this was a string value (even though the UI defined it as an enum).
		/// </summary>
		public CertificateType Type { get; private set; }

		/// <summary>
		/// The date time before which this certificate is not valid.
		/// </summary>
		public System.DateTime NotBefore { get; private set; }

		/// <summary>
		/// The date time after which this certificate is expired and no longer valid.
		/// </summary>
		public System.DateTime NotAfter { get; private set; }

		/// <summary>
		/// Whether or not the device has a private key for this certificate.
		/// </summary>
		public bool HasPrivateKey { get; private set; }

		/// <summary>
		/// The certificate version. Defined as the version field of the TBSCertificate structure specified in RFC 3280.
		/// </summary>
		public int Version { get; private set; }

		/// <summary>
		/// The unique serial number specified by the issuer for this certificate.
		/// </summary>
		public string SerialNumber { get; private set; }

		/// <summary>
		/// The name of the algorithm used by the issuer to sign this certificate.
		/// </summary>
		public string SignatureAlgorithm { get; private set; }

		/// <summary>
		/// Convenience property for UI. If this certificate is self-signed (Subject and Issuer are the same), this will be null. Otherwise, it returns a string with the format: "Issued by Issuer.CN"
		/// </summary>
		public string IssuedByText
		{
			get
			{
				// Throws if Subject is null. Self-signed means the six name fields match ignoring
				// case, not that the signatures were checked.
				if(Subject.Equals(Issuer))
				{
					return null;
				}
			
				// Issuer must be non-null here; a null Issuer with a non-null Subject reaches this
				// line and throws.
				return string.Format(StringLibrary.CertMgmtIssuedByFmt, Issuer.CN);
			}
		}

		/// <summary>
		/// Convenience property for UI. Returns a string with the format: "Expires on NotAfter"
		/// </summary>
		public string ExpirationText
		{
			get
			{
				// NotAfter is formatted with the current culture; a missing date prints as the
				// DateTime minimum value.
				return string.Format(StringLibrary.CertMgmtExpiresFmt, NotAfter);
			}
		}

		/// <summary>
		/// Returns null, not an empty string, when the attribute is absent, so callers must handle
		/// null.
		/// </summary>
		private static string GetStringAttribute(System.Xml.Linq.XElement element, string attrName)
		{
			string attrValue = null;
			var attr = element.Attribute(attrName);
			if (attr != null)
			{
				attrValue = attr.Value;
			}

			return attrValue;
		}

		private static int GetIntAttribute(System.Xml.Linq.XElement element, string attrName)
		{
			int attrValue = 0;
			// TryParse sets the out value to 0 on failure, so a null, empty or out-of-range string
			// gives 0.
			int.TryParse(GetStringAttribute(element, attrName), out attrValue);

			return attrValue;
		}

		private static System.DateTime GetDateTimeAttribute(System.Xml.Linq.XElement element, string attrName)
		{
			var attr = element.Attribute(attrName);
			if(attr != null && !string.IsNullOrEmpty(attr.Value))
			{
				try
				{
					// XmlConvert expects the XML Schema date format, for example
					// "2020-01-31T12:00:00Z". Local mode converts the result to the machine's time
					// zone, so the same XML can show different clock times on different machines.
					return System.Xml.XmlConvert.ToDateTime(attr.Value, System.Xml.XmlDateTimeSerializationMode.Local);
				}
				catch(System.FormatException)
				{
					// Not an ISO date; fall through to the default value.
				}
			}

			return default(System.DateTime);
		}
	}
}

namespace NationalInstruments.Config.NetworkConfig.Certificates.Models
{
	/// <summary>
	/// Event args containing the web request response
	/// </summary>
	public class RequestCompleteEventArgs : System.EventArgs
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public RequestCompleteEventArgs(RequestResponse response)
		{
			Response = response;
		}

		/// <summary>
		/// The request response
		/// </summary>
		public RequestResponse Response
		{
			get;
			private set;
		}
	}
}

namespace NationalInstruments.Config.NetworkConfig.Certificates.Models
{
	/// <summary>
	/// Container class for a web response
	/// </summary>
	public class RequestResponse
	{
		/// <summary>
		/// Constructor for web error
		/// </summary>
		/// <param name="error">The error string returned from the web request</param>
		public RequestResponse(string error)
		{
			// The error text is wrapped in a plain Exception with no HTTP response, so StatusCode
			// and StatusDescription throw on this instance.
			_exception = new System.Exception(error);
		}

		/// <summary>
		/// Constructor for web error
		/// </summary>
		/// <param name="e">The Exception thrown from the web request.</param>
		public RequestResponse(System.Exception e)
		{
			// Stores the exception as given; a null e would make Exception null, which reads as
			// success.
			_exception = e;
		}

		/// <summary>
		/// Constructor for web response
		/// </summary>
		/// <param name="httpResponse">The HTTP response to the request</param>
		public RequestResponse(System.Net.HttpWebResponse httpResponse) : this(httpResponse, null)
		{
			// Nothing else to do.
		}

		/// <summary>
		/// Constructor for web response
		/// </summary>
		/// <param name="httpResponse">The HTTP response to the request</param>
		/// <param name="param">A custom pass through parameter to pass some info about the request</param>
		public RequestResponse(System.Net.HttpWebResponse httpResponse, object param)
		{
			_httpResponse = httpResponse;
			// Only a 200 OK body is parsed. Any other status leaves XmlResponse null while
			// Exception also stays null, so callers must check StatusCode as well.
			if (_httpResponse.StatusCode == System.Net.HttpStatusCode.OK)
			{
				// The response stream is disposed after loading; the response object itself is
				// kept and is not disposed here.
				using (System.IO.Stream stream = _httpResponse.GetResponseStream())
				{
					// XDocument.Load throws XmlException on a malformed body, and that exception
					// escapes the constructor.
					_xmlResponse = System.Xml.Linq.XDocument.Load(stream);
				}
			}
			// Param is set only after a successful load, but as the last step it is only skipped
			// when the constructor throws.
			_param = param;
		}

		/// <summary>
		/// The Exception associated with the web error, if any. A null value means the request succeeded.
		/// </summary>
		public System.Exception Exception
		{
			get { return _exception; }
		}

		/// <summary>
		/// A XML document containing the information returned from a successful web request.
		/// </summary>
		public System.Xml.Linq.XDocument XmlResponse
		{
			get { return _xmlResponse; }
		}

		/// <summary>
		/// The HTTP Status Code returned from the web request. Valid only for successful HTTP requests. Other errors not returning HTTP responses, this will throw a System.NullReferenceException
		/// </summary>
		public System.Net.HttpStatusCode StatusCode
		{
			get { return _httpResponse.StatusCode; }
		}

		/// <summary>
		/// The HTTP Status Code description returned from the web request. Valid only for successful HTTP requests. Other errors not returning HTTP responses, this will throw a System.NullReferenceException
		/// </summary>
		public string StatusDescription
		{
			get { return _httpResponse.StatusDescription; }
		}

		/// <summary>
		/// The custom pass through parameter passed with the web request.
		/// </summary>
		public object Param
		{
			get { return _param; }
		}

		private System.Exception _exception = null;
		private System.Net.HttpWebResponse _httpResponse = null;
		private System.Xml.Linq.XDocument _xmlResponse = null;
		private object _param;
	}
}

namespace NationalInstruments.Config.NetworkConfig.Certificates.Models
{
	/// <summary>
	/// Represents the security certificate subject or issuer.
	/// </summary>
	public class SubjectInfo
	{
		/// <summary>
		/// Create a subject info instance from an XML element
		/// </summary>
		/// <param name="element">XML element containing the subject info</param>
		public SubjectInfo(System.Xml.Linq.XElement element)
		{
			// Each field takes the first matching descendant only; a field with no element stays
			// null. Null equals null in Equals, so two subjects both missing a field still compare
			// equal.
			foreach (var cnElement in element.Descendants("cn"))
			{
				CN = cnElement.Value;
				break;
			}

			foreach (var cElement in element.Descendants("c"))
			{
				C = cElement.Value;
				break;
			}

			foreach (var stElement in element.Descendants("st"))
			{
				ST = stElement.Value;
				break;
			}

			foreach (var lElement in element.Descendants("l"))
			{
				L = lElement.Value;
				break;
			}

			foreach (var oElement in element.Descendants("o"))
			{
				O = oElement.Value;
				break;
			}

			foreach (var ouElement in element.Descendants("ou"))
			{
				OU = ouElement.Value;
				break;
			}
		}

		/// <summary>
		/// "Common Name" of the subject
		/// </summary>
		public string CN { get; set; }

		/// <summary>
		/// "Country or Region" name of the subject
		/// </summary>
		public string C { get; set; }

		/// <summary>
		/// "State or Province" Name of the subject
		/// </summary>
		public string ST { get; set; }

		/// <summary>
		/// "Locality" Name of the subject
		/// </summary>
		public string L { get; set; }

		/// <summary>
		/// "Organization Name" of the subject
		/// </summary>
		public string O { get; set; }

		/// <summary>
		/// "Organizational Unit" of the subject
		/// </summary>
		public string OU { get; set; }

		/// <summary>
		/// Tests for equality, ignoring case
		/// </summary>
		public bool Equals(SubjectInfo other)
		{
			if (other == null)
			{
				return false;
			}

			// All six fields must match, ignoring case and using invariant culture, for two
			// subjects to be equal.
			return string.Equals(CN, other.CN, System.StringComparison.InvariantCultureIgnoreCase)
					&& string.Equals(C, other.C, System.StringComparison.InvariantCultureIgnoreCase)
					&& string.Equals(ST, other.ST, System.StringComparison.InvariantCultureIgnoreCase)
					&& string.Equals(L, other.L, System.StringComparison.InvariantCultureIgnoreCase)
					&& string.Equals(O, other.O, System.StringComparison.InvariantCultureIgnoreCase)
					&& string.Equals(OU, other.OU, System.StringComparison.InvariantCultureIgnoreCase);
		}

		/// <summary>
		/// Overrides the base class. Calls the type-safe Equals method
		/// </summary>
		public override bool Equals(object obj)
		{
			return obj is SubjectInfo && Equals((SubjectInfo)obj);
		}

		/// <summary>
		/// Overrides the base class. Returns the hashcode from the CN (Common Name)
		/// </summary>
		public override int GetHashCode()
		{
			// Only CN is hashed, using the same case-insensitive comparer as Equals. Subjects that
			// are equal therefore always share a hash.
			return CN == null ? 0 : System.StringComparer.InvariantCultureIgnoreCase.GetHashCode(CN);
		}
	}
}

namespace NationalInstruments.Config.NetworkConfig.Certificates.Models
{
	/// <summary>
	/// State object containing an asynchronous web request
	/// </summary>
	public class RequestState
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public RequestState()
		{
			// Captured on the constructing thread, so the object must be created on the UI thread
			// to later post back to it. On a thread with no context this is null.
			SyncContext = System.Threading.SynchronizationContext.Current;
		}

		/// <summary>
		/// The original web request
		/// </summary>
		public System.Net.WebRequest Request
		{
			get;
			set;
		}

		/// <summary>
		/// The synchronization context of the UI thread
		/// </summary>
		public System.Threading.SynchronizationContext SyncContext
		{
			get;
			private set;
		}

		/// <summary>
		/// A custom pass through parameter to reference results from the async callback
		/// </summary>
		public object Param
		{
			get;
			set;
		}
	}
}
#pragma warning restore 1591
#pragma warning restore 1570
