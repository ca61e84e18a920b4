/*
 * Deserializes an object of the given type from an XML file, which FileLocator finds by probing
 * relative to that type's assembly. If the file is not found, or any step throws, it returns null
 * and records the reason under the Csu trace mask.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using bravavia.gen.csu.trace;

namespace bravavia.gen.csu
{
    public abstract class GenXmlSerializer
    {




        public static object GetObject (Type type, String xmlFilename)
        {
            FileInfo sfile;
            XmlSerializer xser;

            try
            {
                sfile = FileLocator.FindFileProbe(xmlFilename, type.Assembly);
                if (sfile == null)
                {
                    if (Trace.IsTracing(Trace.MaskCsu))
                    {
                        Trace.Record(Trace.MaskCsu, "failed to locate \"" +  xmlFilename + "\"");
                        Trace.Record(Trace.MaskCsu, "Returning null.");
                    }

                    return null;
                }

                // The serializer is built for the exact type passed in. If the document's root
                // does not match that type's XML mapping, Deserialize throws, and the catch turns
                // that into null.
                xser = new XmlSerializer(type);

                return xser.Deserialize(sfile.OpenText());
            }
            catch (Exception e)
            {
                if (Trace.IsTracing(Trace.MaskCsu))
                {
                    Trace.Record(Trace.MaskCsu, "caught Exception attempting to load file: \"" + xmlFilename + "\" Exception: " + e);
                    Trace.Record(Trace.MaskCsu, "Returning null.");
                }

                return null;
            }
        }
    }
}
