/*
 * Reads key/value strings from a file found by FileLocator.FindFileProbe, trying "<name>.txt"
 * first (plain key=value lines) and then "<name>.resources" (a file-based ResourceManager). Each
 * load also applies the file's CMIDEBUG entry to tracing and its CACHETIMEOUT entry to the reload
 * policy: Always reloads before every lookup, Periodic reloads when a one-shot timer fires, and
 * Never keeps the loaded data. Lookups, construction and timer reloads all run under one static
 * lock shared by every instance. Two private IResourceFile classes hide the two formats behind
 * Load, UnLoad and GetString.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using bravavia.gen.csu.trace;

namespace bravavia.gen.csu.resource
{
	/// <summary>
	/// Summary description for GenResourceManager.
	/// </summary>
	public class GenResourceManager
	{
		/// <summary>
		/// Static, so a reload in one manager blocks lookups in every other manager too.
		/// </summary>
		private static object _ResourceFileLock = new object();
		private enum _TimeOut { Never, Periodic, Always };

		/// <summary>
		/// Starts as Always and UnLoad sets it back to Always; only LoadCACHETIMEOUT, which runs
		/// after a file is found, lowers it. While no file can be found, every lookup therefore
		/// retries Load.
		/// </summary>
		private _TimeOut _reloadCache;
		private IResourceFile _ResourceFile = null;
		private string _FileName = null;
		/// <summary>
		/// Read only by the trace messages in LoadCMIDEBUG.
		/// </summary>
		private string _FileSuffix = null;
		private Assembly _Assembly = null;
		/// <summary>
		/// Holds the latest one-shot timer; each periodic reload arms a new one and replaces this
		/// reference.
		/// </summary>
		private Timer _CacheTimer = null;

		/// <summary>
		/// A null fileName leaves _FileName null, so the probe looks for ".txt" and ".resources"; a
		/// null assembly skips the assembly-directory step of the probe.
		/// </summary>
		public GenResourceManager(string fileName, Assembly assembly)
		{
		    lock(_ResourceFileLock)
			{
		        if (fileName != null)
		        {
		            _FileName = fileName;
					_FileSuffix = ".txt";
		        }

				if (assembly != null)
				{
					_Assembly = assembly;
				}

				// Set before Load so that, if no file is found, later lookups try again.
				_reloadCache = _TimeOut.Always;
				Load();
			}
		}

		private void UnLoad()
		{
			if (_ResourceFile != null)
			{
				_reloadCache = _TimeOut.Always;
				_ResourceFile.UnLoad();
 				_ResourceFile = null;
			}
		}

		private void Load()
		{
			if (trace.Trace.IsTracing(trace.Trace.COARSE))
				trace.Trace.Record(trace.Trace.COARSE, "Loading resource file");

			// UnLoad leaves _ResourceFile null, so the check below always passes and each Load
			// probes the disk again; a reload can switch between the .txt and .resources formats.
			UnLoad();

			if (_ResourceFile == null)
			{
				// The .txt file wins when both files exist.
				FileInfo fi = FileLocator.FindFileProbe(_FileName + ".txt", _Assembly);

				if (fi != null)
				{
					_FileSuffix = ".txt";
					_ResourceFile = new TxtResourceFile(fi);
				}
				else
				{
					fi = FileLocator.FindFileProbe(_FileName + ".resources", _Assembly);

					if (fi != null)
					{
						_FileSuffix = ".resources";
						_ResourceFile = new ResourceFile(fi);
					}
					else
					{
						if (trace.Trace.IsTracing(trace.Trace.COARSE))
							trace.Trace.Record(trace.Trace.COARSE, "could not locate a commcfg.txt or a commcfg.resources.");

						// Returning here skips CMIDEBUG and CACHETIMEOUT, so the reload mode stays
						// Always.
						return;
					}
				}

				// Both Load implementations catch their own exceptions, so a bad file leaves no
				// data and lookups return null.
				_ResourceFile.Load();

				LoadCMIDEBUG();
				LoadCACHETIMEOUT();
			}
        }

		/// <summary>
		/// Applies CMIDEBUG to tracing. "ON" sets every mask bit and keeps the current writer. "ON
		/// SYSTEM" switches to the system writer; it is tested before the general "ON" prefix case.
		/// "ON D:\T.LOG" writes to the file path that follows "ON", which is upper-cased by then.
		/// "OFF" clears the mask. "3" sets mask 3, and text that does not parse leaves tracing
		/// unchanged.
		/// </summary>
		private void LoadCMIDEBUG()
		{
			if (_ResourceFile != null)
			{
				string v = null;

				v = _ResourceFile.GetString("CMIDEBUG");

				if (v != null)
				{
					// An empty array makes TrimEnd strip trailing white space; leading spaces
					// stay, so " ON" reaches Int32.Parse and is reported as invalid.
					v = v.TrimEnd(new char[0]);

					v = v.ToUpper();

					// set it all on.
					if (v == "ON")
					{
						trace.Trace.Mask = -1;

						if (trace.Trace.IsTracing(trace.Trace.COARSE))
						trace.Trace.Record(trace.Trace.COARSE, "found CMIDEBUG = \"" + v + "\" in resource file: \"" + _FileName + _FileSuffix + "\"");

					}
					else
						if (v == "ON SYSTEM")
					{
						trace.Trace.Initialize(-1, new DefaultSystemTraceWriter());
						if (trace.Trace.IsTracing(trace.Trace.COARSE))
							trace.Trace.Record(trace.Trace.COARSE, "found CMIDEBUG = \"" + v + "\" in resource file: \"" + _FileName + _FileSuffix + "\"");
					}
					else
						if (v.StartsWith("ON"))
					{
						trace.Trace.Initialize(-1, new DefaultFileTraceWriter(v.Substring(("ON").Length).Trim()));
						if (trace.Trace.IsTracing(trace.Trace.COARSE))
							trace.Trace.Record(trace.Trace.COARSE, "found CMIDEBUG = \"" + v + "\" in resource file: \"" + _FileName + _FileSuffix + "\"");

					}
					else
						if (v == "OFF")
					{
						if (trace.Trace.IsTracing(trace.Trace.COARSE))
							trace.Trace.Record(trace.Trace.COARSE, "found CMIDEBUG = \"" + v + "\" in resource file: \"" + _FileName + _FileSuffix + "\"");

						// The message is recorded before the mask is cleared so that it is still
						// written.
						trace.Trace.Mask = 0;
					}
					else
					{
						try 
						{
							int i = Int32.Parse(v);
							trace.Trace.Mask = i;

							if (trace.Trace.IsTracing(trace.Trace.COARSE))
								trace.Trace.Record(trace.Trace.COARSE, "found CMIDEBUG = \"" + v + "\" in resource file: \"" + _FileName + _FileSuffix + "\"");

						}
						catch (FormatException)
						{
							if (trace.Trace.IsTracing(trace.Trace.COARSE))
								trace.Trace.Record(trace.Trace.COARSE, "found an invalid CMIDEBUG = \"" + v + "\" in resource file: \"" + _FileName + _FileSuffix + "\"");
						}
					}
				}
				else
				{
					if (trace.Trace.IsTracing(trace.Trace.COARSE))
						trace.Trace.Record(trace.Trace.COARSE, "Did not find a valid CMIDEBUG in resource file: \"" + _FileName + _FileSuffix + "\"");
				}
			}
		}        

		/// <summary>
		/// Sets the reload mode from CACHETIMEOUT: "NEVER", "ALWAYS", or a number of milliseconds,
		/// where 0 means Always. A missing or non-numeric value means Never. For example, "60000"
		/// arms a timer that fires once after 60 seconds.
		/// </summary>
		private void LoadCACHETIMEOUT()
		{
			if (_ResourceFile != null)
			{
				string v = null;

				v = _ResourceFile.GetString("CACHETIMEOUT");

				if (v != null)
				{
					v = v.TrimEnd(new char[0]);

					v = v.ToUpper();

					if (v == "NEVER")
					{
						if (trace.Trace.IsTracing(trace.Trace.COARSE))
							trace.Trace.Record(trace.Trace.COARSE, "setting CACHETIMEOUT to NEVER timeout");

						_reloadCache = _TimeOut.Never;
					}
					else
						if (v == "ALWAYS")
					{
						if (trace.Trace.IsTracing(trace.Trace.COARSE))
							trace.Trace.Record(trace.Trace.COARSE, "setting CACHETIMEOUT to ALWAYS timeout");

						_reloadCache = _TimeOut.Always;
					}
					else
					{
						try 
						{
							int timeout = Int32.Parse(v);

							if (timeout == 0)
							{
								if (trace.Trace.IsTracing(trace.Trace.COARSE))
									trace.Trace.Record(trace.Trace.COARSE, "setting CACHETIMEOUT to ALWAYS Timeout");

								_reloadCache = _TimeOut.Always;
							}
							else
							{
								if (trace.Trace.IsTracing(trace.Trace.COARSE))
									trace.Trace.Record(trace.Trace.COARSE, "setting CACHETIMEOUT to timeout in " + v + " MILLISECONDs");

								TimerCallback cacheRefresh = new TimerCallback(Alarm);

								// The period of Infinite makes the timer fire once; this instance
								// is passed as state for the static Alarm, whose reload runs this
								// method again and arms the next timer.
								_CacheTimer = new Timer(cacheRefresh, this, timeout, System.Threading.Timeout.Infinite);
								_reloadCache = _TimeOut.Periodic;
							}
						}
						catch (FormatException)
						{
							if (trace.Trace.IsTracing(trace.Trace.COARSE))
								trace.Trace.Record(trace.Trace.COARSE, "found an invalid CACHETIMEOUT value (" + v + "), assuming NEVER");

							_reloadCache = _TimeOut.Never;
						}
					}
				}
				else
				{
					if (trace.Trace.IsTracing(trace.Trace.COARSE))
						trace.Trace.Record(trace.Trace.COARSE, "No CACHETIMEOUT value found, assuming NEVER");

					_reloadCache = _TimeOut.Never;
				}
			}
		}
        

        /// <summary>
        /// Reloads first when the mode is Always; returns null when no file is loaded or the key is
        /// absent.
        /// </summary>
        public string GetString(string key)
        {            
			string result = null;
			trace.Trace.Record(trace.Trace.COARSE, "Entered");

			lock(_ResourceFileLock)
			{
                if (_reloadCache == _TimeOut.Always)
                {
                    Load(); 
                }

 				if (_ResourceFile != null)
				{
 					result = _ResourceFile.GetString(key);
				}
			}

			if (trace.Trace.IsTracing(trace.Trace.COARSE))
				trace.Trace.Record(trace.Trace.COARSE, "Found a match for key: \"" + key + "\" data: \"" + result + "\"");

			return result;
        }

        /// <summary>
        /// Tries the exact key, then shortens it behind a trailing '*'. For "ABC" the keys tried
        /// are "ABC", "ABC*", "AB*", "A*" and "*", stopping at the first hit. The trace afterwards
        /// shows the last key tried, not the one passed in.
        /// </summary>
        public string GetStringWildcard(string key)
        {            
			string result = null;
			trace.Trace.Record(trace.Trace.COARSE, "Entered");

			lock(_ResourceFileLock)
			{
				if (_reloadCache == _TimeOut.Always)
				{
					Load(); 
				}

 				if (_ResourceFile != null)
				{
 					result = _ResourceFile.GetString(key);

					if (result == null)
					{

						key += '*';

						while (key != null && key.Length > 0)
						{
							result = _ResourceFile.GetString(key);

							if (result == null)
							{	
								if (key.Length == 1)
									break;
								key = key.Substring(0, key.Length-2) + '*';
							}
							else
							{
								break;
							}
						}
					}
				}
			}

			if (trace.Trace.IsTracing(trace.Trace.COARSE))
				trace.Trace.Record(trace.Trace.COARSE, "Found a match for key: \"" + key + "\" data: \"" + result + "\"");

			return result;
        }


		/// <summary>
		/// Runs on a timer thread and takes the shared lock, so a reload never overlaps a lookup.
		/// </summary>
		private static void Alarm(object data)
		{
			if (trace.Trace.IsTracing(trace.Trace.COARSE))
				trace.Trace.Record(trace.Trace.COARSE, "Alarm thread start cache reload");

			GenResourceManager grm;

			grm = (GenResourceManager)data;
			lock(_ResourceFileLock)
			{
                grm.Load(); 
			}

			if (trace.Trace.IsTracing(trace.Trace.COARSE))
				trace.Trace.Record(trace.Trace.COARSE, "Alarm thread cache reload complete.");
		}

        /// <summary>
        /// GetString returns null for a missing key and when the underlying read fails.
        /// </summary>
        private interface IResourceFile
        {
            void Load();
            void UnLoad();
            string GetString(string key);
        }

        private class ResourceFile : IResourceFile
        {
            private System.IO.FileInfo _File = null;
            
            private System.Resources.ResourceManager _ResourceManager = null;
            
            public ResourceFile(System.IO.FileInfo file)
            {
                _File = file;
            }

            public string GetString(string key)
            {
                try 
                {
                    // If Load failed, _ResourceManager is null; the exception that follows is
                    // caught below and turned into null.
                    return _ResourceManager.GetString(key);
                } 
                catch (Exception exception) 
                {
                    if (trace.Trace.IsTracing(trace.Trace.COARSE))
						trace.Trace.Record(trace.Trace.COARSE, "Ignoring exception thrown by GetString(\"" + key + "\"): " + exception.GetType().FullName + ": " + exception.Message);

                    return null;
                }
            }

            public void Load()
            {
                if (_ResourceManager == null)
                {
                    try
                    {
                        // Takes the base name without extension and the directory, so
                        // "cfg.resources" in "D:\app" is opened as base name "cfg" in "D:\app".
                        _ResourceManager = System.Resources.ResourceManager.CreateFileBasedResourceManager(Path.GetFileNameWithoutExtension(_File.Name), _File.DirectoryName, null);
                        if (trace.Trace.IsTracing(trace.Trace.COARSE))
							trace.Trace.Record(trace.Trace.COARSE, "loaded resource file: \"" + _File.Name + "\"");
                    }
                    catch (Exception exception)
                    {
                        if (trace.Trace.IsTracing(trace.Trace.COARSE))
							trace.Trace.Record(trace.Trace.COARSE, "Ignoring exception thrown by CreateFileBasedResourceManager(): " + exception.GetType().FullName + ": " + exception.Message);
                    }
                }
            }

            public void UnLoad()
            {
                if (_ResourceManager != null)
                {
					if (trace.Trace.IsTracing(trace.Trace.COARSE))
						trace.Trace.Record(trace.Trace.COARSE, "Unloading the resource file: \"" + _File.Name + "\"");

					_ResourceManager.ReleaseAllResources();
                    _ResourceManager = null;
                }
            }
        }

        private class TxtResourceFile : IResourceFile
        {
            /// <summary>
            /// NameValueCollection compares keys without regard to case by default, and repeated
            /// keys have their values joined with commas on lookup.
            /// </summary>
            private System.Collections.Specialized.NameValueCollection _Data = new System.Collections.Specialized.NameValueCollection();
            private System.IO.FileInfo _File = null;

            public TxtResourceFile(System.IO.FileInfo file)
            {
                _File = file;
            }

            public string GetString(string key)
            {
                try 
                {
                    return _Data[key];
                } 
                catch (Exception exception) 
                {
                    if (trace.Trace.IsTracing(trace.Trace.COARSE))
						trace.Trace.Record(trace.Trace.COARSE, "Ignoring exception thrown by GetString(\"" + key + "\"): " + exception.GetType().FullName + ": " + exception.Message);

                    return null;
                }
            }

            public void Load()
            {
                // Reads only when empty, so a file with no valid lines is read again on every
                // Load; UnLoad clears the data, so a reload rereads the file.
                if (_Data.Count == 0)
                {
                    System.IO.StreamReader sr;
                    string buffer = null;
                    string[] lineParts;
                    char[] sep = new char[]{'='};

                    try
                    {
                        using (sr = new System.IO.StreamReader(_File.OpenRead()))
                        {
                            while ((buffer = sr.ReadLine()) != null)
                            {
                                // Lines are trimmed first, so blank lines and lines starting with
                                // '#' after leading spaces are both skipped.
                                if ((buffer = buffer.Trim()).Length == 0 || buffer[0] == '#')
                                    continue;
                    
                                // Splitting at the first '=' only turns "A=B=C" into key "A" and
                                // value "B=C"; lines without '=' are ignored.
                                if ((lineParts = buffer.Split(sep, 2)) != null && lineParts.Length == 2)
                                    _Data.Add(lineParts[0].Trim(), lineParts[1].Trim());
                            }
                        }
                        
                        if (trace.Trace.IsTracing(trace.Trace.COARSE))
							trace.Trace.Record(trace.Trace.COARSE, "loaded resource file: \"" + _File.Name + "\"");
                    }
                    catch (Exception exception)
                    {
						// An exception part way through keeps the lines read before it.
						if (trace.Trace.IsTracing(trace.Trace.COARSE))
							trace.Trace.Record(trace.Trace.COARSE, "Ignoring exception: " + exception.GetType().FullName + ": " + exception.Message);
                    }
                }
            }

            public void UnLoad()
            {
				if (trace.Trace.IsTracing(trace.Trace.COARSE))
					trace.Trace.Record(trace.Trace.COARSE, "Unloading the resource file: \"" + _File.Name + "\"");

				_Data.Clear();
            }

        }
    }

}
