/*
 * An XML serialization class for a text element in the privilege namespace. The element's text
 * becomes Value, and its xml:lang attribute becomes lang.
 */
namespace NationalInstruments.Web.ServerConfiguration.Models.Authz.Schemas {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:ni:web:privilege")]
    public class descriptionType {
        
        /// <summary>
        /// Holds the language tag; it stays null when the element has no xml:lang attribute.
        /// </summary>
        private string langField;
        
        /// <summary>
        /// Holds the element's text content.
        /// </summary>
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("lang", Namespace="http://www.w3.org/XML/1998/namespace")]
        public string lang {
            get {
                return this.langField;
            }
            set {
                this.langField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
