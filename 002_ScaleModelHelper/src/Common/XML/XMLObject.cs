/*
 * Reads and writes objects as XML with XmlSerializer, from streams or file paths. Most overloads
 * taking a Type first obtain a serializer from XMLSerializers and then delegate to the matching
 * overload taking an XmlSerializer, so the argument checks run twice on that path. XMLSerializers
 * searches the loaded assemblies for a pre-generated class named after the type plus "Serializer",
 * and falls back to a reflection-based XmlSerializer. Null arguments, empty seekable input streams
 * and empty path strings are rejected with ArgumentNullException before any I/O.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using Android.Content;

namespace ScaleModelHelper.Common.XML
{
    public static class XMLObject
    {
        public static Object ReadXMLObject(Stream stream, XmlSerializer xmlSerializer)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream", "cannot be null");
            }

            // Length is read only when CanSeek is true, because non-seekable streams throw
            // NotSupportedException on Length; an empty non-seekable stream therefore reaches
            // Deserialize and fails there.
            if (stream.CanSeek == true && stream.Length == 0)
            {
                throw new ArgumentNullException("stream", "cannot be empty");
            }

            if (xmlSerializer == null)
            {
                throw new ArgumentNullException("xmlSerializer", "cannot be null");
            }

            return xmlSerializer.Deserialize(stream);
        }

        public static Object ReadXMLObject(Stream stream, Type objectType)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("file", "cannot be null");
            }

            if (stream.CanSeek == true && stream.Length == 0)
            {
                throw new ArgumentNullException("file", "cannot be empty");
            }

            if (objectType == null)
            {
                throw new ArgumentNullException("objectType", "cannot be null");
            }
            
            // GetSerializer returns null when no loaded assembly defines the type; the next call
            // then throws ArgumentNullException for xmlSerializer.
            XmlSerializer xmlSerializer = XMLSerializers.GetSerializer(objectType); 
            return ReadXMLObject(stream, xmlSerializer);
        }

        public static Object ReadXMLObject(string file, XmlSerializer xmlSerializer)
        {
            if (string.IsNullOrEmpty(file) == true)
            {
                throw new ArgumentNullException("file", "cannot be null");
            }

            if (xmlSerializer == null)
            {
                throw new ArgumentNullException("xmlSerializer", "cannot be null");
            }

            Object xmlObject;

            // A missing path raises FileNotFoundException carrying the path, rather than an error
            // from the FileStream constructor.
            if (File.Exists(file) == true)
            {
                // The stream is disposed even if Deserialize throws.
                using (Stream stream = new FileStream(file, FileMode.Open))
                {
                    xmlObject = xmlSerializer.Deserialize(stream);
                }
            }
            else
            {
                throw new FileNotFoundException(string.Format("File {0} not found", file), file);
            }

            return xmlObject;
        }

        public static Object ReadXMLObject(string file, Type objectType)
        {
            if (string.IsNullOrEmpty(file) == true)
            {
                // Both null and the empty string are rejected.
                throw (new ArgumentNullException("file", "cannot be null or an empty string"));
            }

            if (objectType == null)
            {
                throw (new ArgumentNullException("objectType", "cannot be null"));
            }

            XmlSerializer xmlSerializer = XMLSerializers.GetSerializer(objectType);
            return ReadXMLObject(file, xmlSerializer);
        }

        public static void WriteXMLObject(Stream stream, XmlSerializer xmlSerializer, Object xmlObject)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream", "cannot be null");
            }

            if (xmlSerializer == null)
            {
                throw new ArgumentNullException("xmlSerializer", "cannot be null");
            }

            if (xmlObject == null)
            {
                throw new ArgumentNullException("xmlObject", "cannot be null");
            }

            // Writes at the stream's current position and leaves the stream open for the caller.
            xmlSerializer.Serialize(stream, xmlObject);
        }

        public static void WriteXMLObject(Stream stream, Type objectType, Object xmlObject)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream", "cannot be null");
            }

            if (objectType == null)
            {
                throw new ArgumentNullException("objectType", "cannot be null");
            }

            if (xmlObject == null)
            {
                throw new ArgumentNullException("xmlObject", "cannot be null");
            }

            XmlSerializer xmlSerializer = XMLSerializers.GetSerializer(objectType);
            WriteXMLObject(stream, xmlSerializer, xmlObject);
        }

        public static void WriteXMLObject(string file, XmlSerializer xmlSerializer, Object xmlObject)
        {
            if (file == null || file.Length == 0)
            {
                throw new ArgumentNullException("file", "cannot be null or an empty string");

            }

            if (xmlSerializer == null)
            {
                throw new ArgumentNullException("xmlSerializer", "cannot be null");
            }

            if (xmlObject == null)
            {
                throw new ArgumentNullException("xmlObject", "cannot be null");
            }

			// FileMode.Create truncates an existing file or creates a new one, and FileShare.None
			// keeps other handles from opening it until the using block ends.
			using (var outStream = new FileStream(file, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                xmlSerializer.Serialize(outStream, xmlObject);

                outStream.Flush();
            }
        }

        public static void WriteXMLObject(string file, Type objectType, Object xmlObject)
        {
            if (file == null || file.Length == 0)
            {
                throw new ArgumentNullException("file", "cannot be null or an empty string");

            }

            if (objectType == null)
            {
                throw new ArgumentNullException("objectType", "cannot be null");
            }

            if (xmlObject == null)
            {
                throw new ArgumentNullException("xmlObject", "cannot be null");
            }

            XmlSerializer xmlSerializer = XMLSerializers.GetSerializer(objectType);
            WriteXMLObject(file, xmlSerializer, xmlObject);
        }

        /// <summary>
        /// Serializes as text into the caller's StringWriter, whose ToString then holds the XML;
        /// unlike the other Type overloads it calls Serialize directly.
        /// </summary>
        public static void WriteXMLObject(StringWriter stream, Type objectType, Object xmlObject)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream", "cannot be null");
            }

            if (objectType == null)
            {
                throw new ArgumentNullException("objectType", "cannot be null");
            }

            if (xmlObject == null)
            {
                throw new ArgumentNullException("xmlObject", "cannot be null");
            }

            XmlSerializer xmlSerializer = XMLSerializers.GetSerializer(objectType);
            xmlSerializer.Serialize(stream, xmlObject);
        }
    }

    public static class XMLSerializers
    {
        /// <summary>
        /// Uses the runtime type, so an instance of a derived class gets the derived class's
        /// serializer.
        /// </summary>
        public static XmlSerializer GetSerializer(Object Object)
        {
            if (Object == null)
            {
                throw new ArgumentNullException("Object", "cannot be null");
            }

            return CreateSerializer(Object.GetType());
        }

        public static XmlSerializer GetSerializer(Type type)
        {
            return CreateSerializer(type);
        }

        private static XmlSerializer CreateSerializer(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type", "cannot be null");
            }

            // Only assemblies already loaded into the current AppDomain are searched.
            return SerializeTypeInAssembly(AppDomain.CurrentDomain.GetAssemblies(), type);
        }

        private static XmlSerializer SerializeTypeInAssembly(System.Reflection.Assembly[] assemblies, Type type)
        {
            XmlSerializer xmlSerializer = null;
            Type serializerType;

            foreach (System.Reflection.Assembly assembly in assemblies)
            {
                // For a type A.B this looks for a class named A.BSerializer in the assembly being
                // checked.
                serializerType = assembly.GetType(type.FullName + "Serializer");

                if (serializerType != null)
                {
                    // The found class must derive from XmlSerializer and have a public
                    // parameterless constructor, or this line throws.
                    xmlSerializer = (XmlSerializer) Activator.CreateInstance(serializerType);
                }
                else
                {
                    // Fallback: resolve the type itself by full name, which succeeds only in the
                    // assembly that defines it.
                    serializerType = assembly.GetType(type.FullName);

                    if (serializerType != null)
                    {
                        xmlSerializer = new XmlSerializer(serializerType);
                    }
                }

                // The first assembly yielding either form wins, so a generated serializer in a
                // later assembly is not used if an earlier assembly defines the type itself.
                if (xmlSerializer != null)
                {
                    break;
                }
            }

            // Null when no loaded assembly matches either name.
            return xmlSerializer;
        }
    }
}
