using System;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Collections;
using bravavia.gen.csu.trace;

namespace bravavia.gen.csu
{
    /// <summary>
    /// Builds objects whose constructors take the root XML element as their first argument,
    /// followed by any extra arguments.
    /// </summary>
    public class XmlBuilder : IBuilder
    {
        private XmlBuilder()
        {
        }

        public static IBuilder GetXmlBuilder()
        {
            return _XmlBuilder;
        }

        private static String ResourceType = ".resources";

        private static XmlBuilder _XmlBuilder = new XmlBuilder();

        public static Object Build(Type type, Stream stream, ArrayList args)
        {
            if (stream == null)
            {
                if (Trace.IsTracing(Trace.MaskCsu))
                {
                    Trace.Record(Trace.MaskCsu, "Stream cannot be null");
                }
                return null;
            }

            //load up the xml descriptor
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched during loading.
            doc.XmlResolver = null;

            doc.Load(stream);

            //instantiate the class, passing the
            //root document object's DocumentElement as the first argument.
            
            ArrayList list;
            if (args != null)
               list = new ArrayList(args);
            else
                list = new ArrayList();

            // The element goes in front of a copy, so the caller's list stays as it was given.
            list.Insert(0, doc.DocumentElement);

            // The target type needs a public constructor matching the element followed by the
            // extra arguments. A resource built from a missing type name passes a null type here
            // and throws.
            return Activator.CreateInstance(type, list.ToArray());
        }



        public static Object Build(Type type, String xmlFilename, ArrayList args)
        {
            FileInfo docFile;

            try
            {
                docFile = FileLocator.FindFileProbe(xmlFilename, type.Assembly);

                if (docFile == null)
                {
                    if (Trace.IsTracing(Trace.MaskCsu))
                    {
                        Trace.Record(Trace.MaskCsu, "failed to locate \"" +  xmlFilename + "\"");
                        Trace.Record(Trace.MaskCsu, "Returning null.");
                    }

                    return null;
                }

                // Exceptions thrown during the build, including constructor failures, are caught
                // below and become null. The file is closed either way.
                using (Stream stream = docFile.OpenRead())
                    return Build(type, stream, args);
            }
            catch(Exception ex)
            {
                if (Trace.IsTracing(Trace.MaskCsu))
                {
                    Trace.Record(Trace.MaskCsu, "caught Exception attempting to load file: \"" + xmlFilename + "\" Exception: " + ex);
                    Trace.Record(Trace.MaskCsu, "Returning null.");
                }

                return null;
            }
        }

        #region IBuilder Members

        /// <summary>
        /// args[0] is an assembly name, and args[1] and args[2] are a namespace and a type name
        /// that are joined with a dot. An optional args[3] is an ArrayList of extra constructor
        /// arguments. An exception from a missing element or a failed load is not caught here.
        /// </summary>
        public Object Build(String xmlResouceName, Object[] args, String xmlFileAssembly)
        {
            if (Trace.IsTracing(Trace.MaskCsu))
            {
                Trace.Record(Trace.MaskCsu, "XmlBuilder.Build Enter");
            }
            //xmlFileAssembly contains language code, if any, andlabel
           //so append ResourceType to get resource assembly.
            if (!xmlFileAssembly.EndsWith(ResourceType))
                xmlFileAssembly += ResourceType;
            
            Assembly asm = GetAssembly(xmlFileAssembly);
            
            //The xmlResouceName contains the namespace to the xml name,
            //which is our file name. So search through the manifest resource
            //names for that.
            Stream resourceStream = null;
            if (asm != null)
            {
                String[] resnames = asm.GetManifestResourceNames();

                for (int i = 0; i < resnames.Length; i++)
                {
                    String resname = resnames[i];

                    // The resource name has to match exactly, case included.
                    if (resname.Equals(xmlResouceName))
                    {
                        resourceStream = asm.GetManifestResourceStream(resname);
                        break;
                    }
                }
            }

            if (resourceStream == null)
            {
                if (Trace.IsTracing(Trace.MaskCsu))
                    Trace.Record(Trace.MaskCsu, "Unable to locate resource " + xmlResouceName + " from " + xmlFileAssembly);

                return null;
            }

            Type type =
                Assembly.Load((String)args[0]).GetType(
                    ((String)args[1]) +
                    "." +
                    ((String) args[2]));

            if (args.Length > 3)
                return Build(type, resourceStream, (ArrayList) args[3]);
            return Build(type, resourceStream, null);
        }

        /// <summary>
        /// Probes culture folders from the most specific to the most general: fr-FR\name.dll, then
        /// fr\name.dll. It falls back to loading by name, which throws when nothing is found. With
        /// the invariant culture the name is empty, so the probe looks for a path that begins with
        /// the separator.
        /// </summary>
        private Assembly GetAssembly(String xmlFileAssembly)
        {
            try
            {
                FileInfo docFile = null;
                //loop through the current culture name, from the most specific
                //to the neutral one, looking for a culture specific resource
                //assembly in a directory named after the culture.
                String culture = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
                while (culture != null)
                {
                    /* Does culture dir exist ? E.g. fr-FR */
                    String xmlAssem = culture + Path.DirectorySeparatorChar + xmlFileAssembly + ".dll";
                    docFile = FileLocator.FindFileProbe(xmlAssem);

                    if (docFile != null)
                    {
                        /* Found it! Return that Assembly */
                         return Assembly.LoadFrom(docFile.FullName);
                    }

                    /* If not exist, try by stripping suffix off culture (-XX) */
                    if (culture.IndexOf('-') != -1)
                        culture = culture.Substring(0, (culture.LastIndexOf('-')));
                    else // or, we're done. Leave outer loop.
                        culture = null; 
                } /* end of loop - Try again with reduced culture */
            }
            catch (Exception)
            {
                //just ignore exceptions, because we'll still check other locations at the end.
            }
            return Assembly.Load(xmlFileAssembly);
        }

        #endregion
    }
}
