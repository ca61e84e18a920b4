namespace bravavia.gen.localizationrt
{
   using System;
   using System.Globalization;
   using System.Reflection;
   using System.Collections;
   using System.Text;
   using System.Resources;

   using bravavia.gen.csu.exception;
   using bravavia.gen.csu.trace;

   /// <summary>
   /// This class provides methods to use a ResourceBundle in an international manner
   /// </summary>
   public class MessageBundle
   {
      /// <summary>
      /// collection of resourceManager for performance. It creates a resource manager for resource bundle name
      /// specified where resourceBundle name does not have locale appended.
      /// </summary>
      private static Hashtable resourceManagers = new Hashtable();

      /// <summary>
      /// key in resource bundle that specifies any parent resource bundle for given resource bundle name
      /// </summary>
      private static string parentKey = "1";

      /// <summary>
      /// delimiter between the names of parent resource bundles
      /// </summary>
      private static string parentDelimiter = ",";

      /// <summary>
      /// if no resource bundle is specified or key is not found in resource bundle or
      /// parent bundle then find key in this bundle.
      /// </summary>
      private static string defaultBundle = "csu";

      /// <summary>
      /// IssueErrorMessage
      /// </summary>
      /// <param name="family"></param>
      /// <param name="key"></param>
      /// <param name="o"></param>
      /// <param name="dialect"></param>
      public static void IssueErrorMessage(string family, int key, object o, string dialect)
      {
         // The int key is converted to its decimal string, the form used as the resource name.
         IssueErrorMessage(family, key.ToString(), new object[] { o }, dialect);
      }

      /// <summary>
      /// Issue an Error message.
      /// </summary>
      /// <param name="family"></param>
      /// <param name="key"></param>
      /// <param name="o">the Message arguments</param>
      /// <param name="dialect"></param>
      public static void IssueErrorMessage(string family, string key, object o, string dialect)
      {
         IssueErrorMessage(family, key, new object[] { o }, dialect);
      }

      /// <summary>
      /// Issue an Error message.
      /// </summary>
      /// <param name="family"></param>
      /// <param name="key"></param>
      /// <param name="arguments"></param>
      /// <param name="dialect"></param>
      public static void IssueErrorMessage(string family, int key, Object[] arguments,
          string dialect)
      {
         IssueErrorMessage(family, key.ToString(), arguments, dialect);
      }

      /// <summary>
      /// Issue an Error message.
      /// </summary>
      public static void IssueErrorMessage(string family, string key, object[] arguments, string dialect)
      {
         // The formatted text, or the not-found text, is always thrown; this method never returns
         // normally.
         string details = GetMessage(family, key, arguments, dialect);

         if (Trace.IsTracing(Trace.PREP))
         {
            // if tracing at level 256.
            Trace.Record(Trace.PREP, details);
         }

         throw new GenException(details);
      }

      /// <summary>
      /// create a resource bundle manager and find the resource bundle.
      /// </summary>
      /// <param name="name"></param>
      /// <returns></returns>
      private static ResourceManager GetMessageBundle(Assembly resourceAssembly, string name, StringBuilder searched)
      {
         ResourceManager rm = null;

         // The substring check on the accumulated "name; " list guards against cycles in the
         // parent chain: a bundle named earlier is rejected, and the caller's catch skips it.
         // Being a substring test, a name contained in an earlier name (e.g. "cs" after "csu") is
         // also treated as already searched.
         if (searched.ToString().IndexOf(name) >= 0)
            throw new Exception("Already Searched: " + name);

         searched.Append(name + "; ");

         // 1. first search if the resource manager is already created.
         lock (resourceManagers)
         {
            rm = (ResourceManager)resourceManagers[name];
         }

         if (rm == null)
         {
            // 2. resource bundle is not yet created. Create and put it in resourceManagers
            //    collection
            rm = new ResourceManager(name + "messages", resourceAssembly);
            lock (resourceManagers)
            {
               // Two threads can both miss the lookup above and both reach here; Hashtable.Add
               // throws on a duplicate key, and that exception reaches the caller's catch, which
               // treats it like a failed lookup.
               resourceManagers.Add(name, rm);
            }
         }

         return rm;
      }

      /// <summary>
      /// get the message with a single argument.
      /// </summary>
      public static string GetMessage(string family, string key, object o, string dialect)
      {
         return GetMessage(family, key, new object[] { o }, dialect);
      }

      /// <summary>
      /// get the message with a single argument in the default locale.
      /// </summary>
      public static string GetMessage(string family, int key, object o)
      {
         return GetMessage(family, key.ToString(), new object[] { o }, null);
      }

      /// <summary>
      /// get the message with a single argument.
      /// </summary>
      public static string GetMessage(string family, int key, object o, string dialect)
      {
         return GetMessage(family, key.ToString(), new object[] { o }, dialect);
      }

      /// <summary>
      /// get the message. Replace the message with arguments if any.
      /// </summary>
      public static string GetMessage(string family, int key, object[] arguments, string dialect)
      {
         return GetMessage(family, key.ToString(), arguments, dialect);
      }

      /// <summary>
      /// get the message. Replace the message with arguments if any.
      /// </summary>
      /// <param name="family"></param>
      /// <param name="key"></param>
      /// <param name="arguments"></param>
      /// <param name="dialect"></param>
      /// <returns></returns>
      public static string GetMessage(string family, string key, object[] arguments, string dialect)
      {
         Assembly resourceAssembly = Assembly.GetExecutingAssembly();

         CultureInfo locale = null;
         // A null dialect selects English; an unknown culture name makes the CultureInfo
         // constructor throw, and that exception is not caught here.
         if (dialect != null)
            locale = new System.Globalization.CultureInfo(dialect);
         else
            locale = new CultureInfo("en");

         // track the names of recently searched bundles. for debug message only
         StringBuilder searched = new StringBuilder();

         // message might not be found
         string message = null;

         ResourceManager resourceBundle = null;
         try
         {
            // Failures to load the family bundle or a missing resource file are swallowed; a null
            // message then falls through to the parent and default searches.
            resourceBundle = GetMessageBundle(resourceAssembly, family, searched);
            message = resourceBundle.GetString(key, locale);
         }
         catch (Exception)
         {
            //ignore, if message is not found
         }

         // Parent search only runs when the family bundle itself was obtained.
         if (message == null && resourceBundle != null)
         {
            // if message is not found so far in given resource bundles, search the message in parent resource bundle.
            // 1. Look into the bundle searched for parent bundle specification. The parent specification is found by
            // looking at an entry with parentKey in resourceBundle
            // 2. Search the message in parent resource bundle.
            ArrayList bundlesToBeSearched = new ArrayList();
            bundlesToBeSearched.Add(resourceBundle);
            ResourceManager[] bundles = null;

            do
            {
               // Breadth-first walk: each pass snapshots the bundles found in the previous pass,
               // then collects their parents for the next pass. The loop ends when a message is
               // found or no new parent bundles were reached.
               bundles = (ResourceManager[])bundlesToBeSearched.ToArray(typeof(ResourceManager));
               bundlesToBeSearched.Clear();
               for (int i = 0; i < bundles.Length && message == null; i++)
               {
                  string parentBundle = null;
                  try
                  {
                     // The parent list is read with the same locale as the message, so a localized
                     // bundle can name different parents.
                     parentBundle = bundles[i].GetString(parentKey, locale);
                  }
                  catch (Exception)
                  {
                     //ignore, if key is not found.
                  }

                  if (parentBundle != null)
                  {
                     // The parent entry may list several bundles separated by commas; each name is
                     // trimmed before use, so "a, b" yields "a" and "b".
                     string[] parentBundles = parentBundle.Split(parentDelimiter.ToCharArray());
                     for (int j = 0; j < parentBundles.Length && message == null; j++)
                     {
                        try
                        {
                           resourceBundle = GetMessageBundle(resourceAssembly, parentBundles[j].Trim(), searched);
                           // A parent is queued even when it does not hold the key, so its own
                           // parents are searched in the next pass.
                           bundlesToBeSearched.Add(resourceBundle);
                           try
                           {
                              message = resourceBundle.GetString(key, locale);
                           }
                           catch (Exception)
                           {
                              // ignore
                           }
                        }
                        catch (Exception)
                        {
                           // ignore any exceptions, e.g. a parent bundle that was already searched.
                        }
                     }
                  }
               }
            } while (message == null && bundlesToBeSearched.Count > 0);
         }

         // if message is not found, search for the message in the default resource bundle.
         if (message == null)
         {
            try
            {
               // The default bundle is searched last. If it was already reached as the family or a
               // parent, GetMessageBundle throws and the fallback is skipped, leaving message
               // null.
               resourceBundle = GetMessageBundle(resourceAssembly, defaultBundle, searched); //$NON-NLS-1$
               message = resourceBundle.GetString(key, locale);
            }
            catch (Exception)
            {
               //ignore, if message is not found
            }
         }

         if (message != null)
         {
            // message is found. Format the message argument. Formatting errors should not lead the tool.
            // Message should be formatted in best effort manner.
            if (arguments != null && arguments.Length > 0)
            {
               try
               {
                  // Arguments are formatted with the requested locale; a placeholder index beyond
                  // the argument count or a malformed brace raises FormatException, handled below.
                  message = String.Format(locale, message, arguments);
               }
               catch (Exception)
               {
                  // On any exception, perform the best results
                  StringBuilder temp = new StringBuilder("Invalid format for message " + key + " : " + message); //$NON-NLS-1$ //$NON-NLS-2$
                  for (int i = 0; i < arguments.Length; i++)
                  {
                     temp.Append(" " + arguments[i]); //$NON-NLS-1$
                     if (i < arguments.Length - 1)
                        temp.Append(","); //$NON-NLS-1$
                  }
                  temp.Append("."); //$NON-NLS-1$
                  message = temp.ToString();
               }
            }
         }
         else
         {
            // A missing message never throws; the returned text names the key and every bundle
            // tried, e.g. "ERROR: message 12 not found in: app; csu; .".
            StringBuilder temp = new StringBuilder("ERROR: message "); //$NON-NLS-1$
            temp.Append(key);
            temp.Append(" not found in: "); //$NON-NLS-1$
            temp.Append(searched.ToString());
            temp.Append("."); //$NON-NLS-1$
            message = temp.ToString();
         }

         return message;
      }
   }
}
