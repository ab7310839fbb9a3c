/*
 * Deserializes an XML string into a given root type while validating it against an XSD embedded as
 * a resource in the executing assembly. DeserializeXml builds the validating reader, lets
 * XmlSerializer read the root object from it, and disposes the reader when done.
 */
using System.Xml.Serialization;
using System.Xml;
using System.Reflection;
using System.IO;

namespace Microsoft.Practices.SmartClient.Library {
    internal static class XmlValidationHelper {
        public static TRootElement DeserializeXml<TRootElement>(string xml, string xsdResourceName, string schemaUri) {
            XmlSerializer ser = new XmlSerializer(typeof(TRootElement));
            using (XmlReader reader = GetValidatingReader(xml, xsdResourceName, schemaUri)) {
                return (TRootElement)ser.Deserialize(reader);
            }
        }

        /// <summary>
        /// The resource name gets the assembly namespace as a prefix: "ModuleList.xsd" becomes
        /// "Vallevan.Practices.CompositeUI.ModuleList.xsd". The caller owns the returned reader.
        /// </summary>
        public static XmlReader GetValidatingReader(string xml, string xsdResourceName, string schemaUri) {
            Stream xsdStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(string.Format("Vallevan.Practices.CompositeUI.{0}", xsdResourceName));
            XmlReaderSettings settings = new XmlReaderSettings();
            using (XmlTextReader rdr = new XmlTextReader(xsdStream)) {
                // The schema is read into the settings' schema set here, so the resource stream
                // can be released before any XML is read.
                settings.Schemas.Add(schemaUri, rdr);
            }
            xsdStream.Dispose();
            // Schema validation is on and no validation handler is attached, so XML that breaks
            // the schema makes reading throw instead of deserializing quietly.
            settings.ValidationType = ValidationType.Schema;
            // The XML is read from memory; the string itself is the only input, with no file or
            // URI involved.
            StringReader stringReader = new StringReader(xml);
            return XmlReader.Create(stringReader, settings);
        }
    }
}
