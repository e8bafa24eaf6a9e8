/*
 * Reads and writes constructive apertures as XML through ApertureDescriptor, with one shared
 * instance for loading. LoadAperture checks that the file exists, deserializes it with UTF-8 and
 * converts the descriptor into an aperture. SaveAperture goes the other way: it converts the
 * aperture to a descriptor, serializes it into an in-memory document and saves that to disk.
 * SerializeXml turns any serializable object into an XML string without namespace declarations.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Priteza.Datamodel.ExternalManagment;
using Priteza.Framework.Diagnostics;

namespace Priteza.LevelEditor.ApertureConstructor.XMLDescriptor
{
    public class ApertureSerializer : IApertureSerializer, Priteza.Datamodel.ExternalManagment.IExternalManager
    {
        private static ApertureSerializer m_instance;
        public static ApertureSerializer Instance
        {
            get
            {
                // The instance is created on first access and reused afterwards.
                return m_instance = m_instance ?? new ApertureSerializer();
            }
        }

        private ApertureSerializer() { }

        public ConstructiveAperture LoadAperture( string fileName )
        {
            ApertureDescriptor descriptor;
            try
            {
                // A missing file returns null without an error report. Read or parse failures are
                // reported through ErrorManager and also return null.
                if ( !File.Exists( fileName ) )
                {
                    return null;
                }
                descriptor = Open<ApertureDescriptor>( fileName );
            }
            catch( Exception e )
            {
                ErrorManager.Report( "ApertureSerializer::LoadAperture", "Error loading constructive aperture", e, fileName, true );
                return null;
            }
            // The conversion is outside the try block, so exceptions thrown while converting reach
            // the caller.
            DescriptorToApertureConverter converter = new DescriptorToApertureConverter( descriptor );
            // The loaded aperture records the file it came from.
            converter.Aperture.OriginalFileName = fileName;
            return converter.Aperture;
        }

        public static void SaveAperture( string fileName, ConstructiveAperture aperture )
        {
            ApertureToDescriptorConverter converter = new ApertureToDescriptorConverter( aperture );
            Save( converter.Descriptor, fileName );
        }

        private static T Deserialize<T>( StreamReader dataIn )
        {
            // An empty default namespace means the root element is matched without a namespace.
            XmlSerializer xmlSerializer = new XmlSerializer( typeof( T ), string.Empty );
            return ( T )xmlSerializer.Deserialize( dataIn );
        }

        private static XDocument Serialize( object obj )
        {
            XmlDocument document = new XmlDocument();
            XPathNavigator xPathNavigator = document.CreateNavigator();
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.Encoding = new UTF8Encoding( false );

            // The empty entry keeps elements unqualified, and mapping "v" to the schema-instance
            // namespace makes any xsi attributes use the prefix v.
            XmlSerializerNamespaces xmlSerializerNamespaces = new XmlSerializerNamespaces( new XmlQualifiedName[]
            {
				new XmlQualifiedName( string.Empty, string.Empty ),
				new XmlQualifiedName( "v", "http://www.w3.org/2001/XMLSchema-instance")
			} );
            // The writer appends its output directly into the empty XmlDocument.
            XmlWriter xmlWriter = XmlWriter.Create( xPathNavigator.AppendChild(), xmlWriterSettings );
            XmlSerializer xmlSerializer = new XmlSerializer( obj.GetType() );
            xmlSerializer.Serialize( xmlWriter, obj, xmlSerializerNamespaces );
            // Closing the writer flushes its output into the document before the document is read
            // back.
            xmlWriter.Close();
            // The document is turned into an XDocument so Save can use
            // SaveOptions.OmitDuplicateNamespaces.
            return XDocument.Load( new XmlNodeReader( document ) );
        }

        private static T Open<T>( string fileName )
        {
            T result;
            if ( string.IsNullOrEmpty( fileName ) )
            {
                throw new ArgumentNullException( "fileName" );
            }
            if ( !File.Exists( fileName ) )
            {
                throw new FileNotFoundException( "The provided file does not exist.", fileName );
            }
            // The finally block closes the reader even when deserialization throws.
            StreamReader streamReader = null;
            try
            {
                streamReader = new StreamReader( fileName, Encoding.UTF8 );
                result = Deserialize<T>( streamReader );
            }
            finally
            {
                if ( streamReader != null )
                {
                    streamReader.Close();
                }
            }
            return result;
        }


        private static void Save( object obj, string fileName )
        {
            if ( string.IsNullOrEmpty( fileName ) )
            {
                throw new ArgumentNullException( "fileName" );
            }
            XDocument xDocument = Serialize( obj );
            xDocument.Save( fileName, SaveOptions.OmitDuplicateNamespaces );
        }

        public string SerializeXml<TObject>( TObject objectToSerialize )
        {
            XmlSerializer xmlSerializer = new XmlSerializer( typeof( TObject ) );
            // A single empty namespace entry stops the default xsi and xsd declarations from being
            // written on the root.
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces( new XmlQualifiedName[] { new XmlQualifiedName( string.Empty, string.Empty ) } );
            // A StringWriter reports UTF-16, so the XML declaration in the returned string names
            // utf-16.
            StringWriter textWriter = new StringWriter();
            xmlSerializer.Serialize( textWriter, objectToSerialize, ns );

            return textWriter.ToString();
        }

    }
}
