using System;
using System.IO;
using System.Reflection;

namespace bravavia.gen.csu
{
    public abstract class FileLocator
    {
		protected FileLocator()
		{
		}

		/// <summary>
		/// The path is built with a backslash separator, so the lookup assumes Windows paths.
		/// </summary>
		public static FileInfo FindFileIn(string directory, string filename)
		{
			string fullPath = directory + @"\" + filename;	
			if (File.Exists(fullPath))
			{
				if (trace.Trace.IsTracing(trace.Trace.COARSE))
					trace.Trace.Record(trace.Trace.COARSE, "located \"" + filename + "\" in the directory: \"" + directory + "\"");

				return new FileInfo(fullPath);
			}
			else
			{
 				if (trace.Trace.IsTracing(trace.Trace.COARSE))
					trace.Trace.Record(trace.Trace.COARSE, "did not locate \"" + filename + "\" in the directory: \"" + directory + "\"");
			}

			return null;
		}

		public static FileInfo FindFileIn(string[] directories, string filename)
		{
			FileInfo fi = null;

			foreach (string directory in directories)
			{
				fi = FindFileIn(directory, filename);
				if (fi != null)
					return fi;
			}

			return null;
		}

        /// <summary>
        /// The search is depth-first and returns the first match. A directory that cannot be listed
        /// makes GetDirectories throw, and that exception propagates out of this method.
        /// </summary>
        public static FileInfo FindFileInOrBelow(string directory, string filename)
        {
			FileInfo fi = null;
            fi = FindFileIn(directory, filename);

			if (fi != null)
				return fi;

 			string[] directories;
			
			directories = Directory.GetDirectories(directory);
			foreach (string dir in directories)
			{
				fi = FindFileInOrBelow(dir, filename);

				if (fi != null)
					return fi;
			}

			return null;
        }


        /// <summary>
        /// Default to null for the assembly which implies only that the search will not start with the
        /// assembly base directory. The App Domain base directory will be searched, followed by its relative
        /// path directories, and finally the whole App Domain base directory, recursively without any relative
        /// path context.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static FileInfo FindFileProbe(string filename)
        {
            return FindFileProbe(filename, (Assembly)null);
        }

        /// <summary>
        /// The search order is the base directory, then the assembly directory, then the relative
        /// search paths, and finally a recursive scan. The first file found is returned.
        /// </summary>
        public static FileInfo FindFileProbe(string filename, Assembly assembly)
        {
			FileInfo fi = null;

            //
            // Search using the application domain as a starting point. App Domain base directory,
            // relative path directories, and finally the whole App Domain base directory.

            AppDomain ad = System.AppDomain.CurrentDomain;

			fi = FindFileIn(ad.BaseDirectory, filename);

			if (fi != null)
				return fi;

            //
            // The App Domain directory location might not be the same as the assembly location
            // so now search relative to the assembly.

			if (assembly != null)
			{
				// CodeBase is a URI, so "#" in a path ends up in the fragment. Adding the fragment
				// back restores a file name that contains "#".
				Uri codeBaseUri = new Uri(assembly.CodeBase);
				string assemblyDir = new FileInfo(codeBaseUri.LocalPath + Uri.UnescapeDataString(codeBaseUri.Fragment)).DirectoryName;

				fi = FindFileIn(assemblyDir, filename);
				if (fi != null)
					return fi;
			}
			
			//
			// Search the relative search path directories, if any.

			if (ad.RelativeSearchPath != null)
			{
				// The relative search path is a list of directories separated by semicolons, each
				// relative to the base directory.
				string[] relativeDirectories = ad.RelativeSearchPath.Split(';');

				foreach (string directory in relativeDirectories)
				{
					fi = FindFileIn(ad.BaseDirectory + @"\" + directory, filename);
					if (fi != null)
						return fi;
				}
			}

		
			//
			// Search the app domain base directory and under.
			
			fi = FindFileInOrBelow(ad.BaseDirectory, filename);
			if (fi != null)
				return fi;

            return null;
        }
    }
}
