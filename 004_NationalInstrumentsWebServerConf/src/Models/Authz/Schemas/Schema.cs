/*
 * Deserializes privilege definition XML into the generated application or applicationAddon types,
 * validating each document against two XSD schemas embedded in the assembly. Both public entry
 * points share one generic routine, which builds a schema set from lazily loaded cached schemas,
 * wraps the stream in a validating reader and hands it to XmlSerializer.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace NationalInstruments.Web.ServerConfiguration.Models.Authz.Schemas
{
    static class Schema
    {
        private const string XmlSchemaName = "xml";
        private const string PrivilegeSchemaName = "privilege";

        public static application DeserializePrivilegeDefinition(Stream stream)
        {
            return DeserializeWithPrivilegeSchema<application>(stream);
        }

        public static applicationAddon DeserializePrivilegeAddonDefinition(Stream stream)
        {
            return DeserializeWithPrivilegeSchema<applicationAddon>(stream);
        }

        private static TElement DeserializeWithPrivilegeSchema<TElement>(Stream stream)
        {
            var schemas = new XmlSchemaSet();
            // Each call builds a new set, but the XmlSchema objects themselves are loaded once and
            // reused.
            schemas.Add(_xmlSchema.Value);
            schemas.Add(_privilegeSchema.Value);

            var settings = new XmlReaderSettings
            {
                Schemas = schemas,
                ValidationType = ValidationType.Schema,
                ValidationFlags = XmlSchemaValidationFlags.ReportValidationWarnings
            };

            using (var reader = XmlReader.Create(stream, settings))
            {
                var serializer = new XmlSerializer(typeof(TElement));
                return (TElement) serializer.Deserialize(reader);
            }
        }

        private static XmlSchema LoadSchema(string name)
        {
            // For the name "privilege" this looks up the resource
            // "NationalInstruments.Web.ServerConfiguration.Models.Authz.Schemas.privilege.xsd".
            using (var stream = Assembly.GetExecutingAssembly()
                .GetManifestResourceStream(typeof(Schema).Namespace + "." + name + ".xsd"))
            {
                return XmlSchema.Read(stream, null);
            }
        }

        /// <summary>
        /// Lazy defers reading the resource until the first deserialization.
        /// </summary>
        private static Lazy<XmlSchema> _xmlSchema = new Lazy<XmlSchema>(() => LoadSchema(XmlSchemaName));

        private static Lazy<XmlSchema> _privilegeSchema = new Lazy<XmlSchema>(() => LoadSchema(PrivilegeSchemaName));
    }
}
