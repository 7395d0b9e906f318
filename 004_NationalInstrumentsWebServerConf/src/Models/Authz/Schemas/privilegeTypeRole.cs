/*
 * An XML serialization class for the anonymous role element inside a privilege, in the privilege
 * namespace. Its only content is the id attribute.
 */
namespace NationalInstruments.Web.ServerConfiguration.Models.Authz.Schemas {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:com:ni:web:privilege")]
    public class privilegeTypeRole {
        
        /// <summary>
        /// Holds the id attribute; it stays null when the attribute is absent.
        /// </summary>
        private string idField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
}
