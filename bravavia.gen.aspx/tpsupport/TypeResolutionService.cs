/*
 * Resolves type names for designers, using at most one referenced assembly. Only the first
 * ReferenceAssembly call loads anything. Later calls are ignored, so both GetAssembly methods
 * return that first assembly whatever name is passed. Every GetType overload ignores throwOnError
 * and ignoreCase and returns null when the name cannot be resolved.
 */
using System;
using System.ComponentModel.Design;
using System.Reflection;

namespace bravavia.gen.aspx.tpsupport
{
	internal class TypeResolutionService : ITypeResolutionService
	{
        private Assembly assembly = null;

     	public TypeResolutionService()
		{}

		public Type ResolveTypeFromName(string name) 
		{
			// Without an assembly qualifier, Type.GetType searches only the calling assembly and
			// mscorlib, so other names fall through to the referenced assembly.
			Type t = Type.GetType(name);
			if (t == null) {
				// "name" represents the type name, but is not fully qualified with an assembly name
				if (assembly != null) {
					t = assembly.GetType(name);
				}
			}
			return t;
		}

		public void ReferenceAssembly(AssemblyName name) 
		{ 
			if (assembly == null) {
				try {
					// Tries the display name first and falls back to the code base path. An
					// exception from LoadFrom reaches the caller.
					assembly = Assembly.Load(name.FullName);
				} catch (Exception) {
					assembly = Assembly.LoadFrom(name.CodeBase);
				}
			}
		}

        public Assembly GetAssembly (AssemblyName name, bool throwOnError)
        {
            if (assembly == null)
                 ReferenceAssembly(name);
            return assembly;
        }
        
        Assembly ITypeResolutionService.GetAssembly(AssemblyName name) 
        { 
            if (assembly == null)
                ReferenceAssembly(name);
            return assembly;
        }
        
        Type ITypeResolutionService.GetType (string name, bool throwOnError, bool ignoreCase)
        {
            return ResolveTypeFromName(name);
        }

        Type ITypeResolutionService.GetType (string name, bool throwOnError)
        {
            return ResolveTypeFromName(name);
        }

        Type ITypeResolutionService.GetType (string name)
        {
            return ResolveTypeFromName(name);
        }

        /// <summary>
        /// Requires an assembly to have been referenced first. Otherwise assembly is null and this
        /// throws. The name argument is not used.
        /// </summary>
        public string GetPathOfAssembly (AssemblyName name)
		{ 
			return assembly.Location;
		}
	}
}
