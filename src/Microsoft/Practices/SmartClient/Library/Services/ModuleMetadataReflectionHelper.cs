/*
 * Reads module metadata from assemblies: the module name from a ModuleAttribute and the names from
 * every ModuleDependencyAttribute. The filename overloads load the assembly and hand it to the
 * Assembly overloads, turning any exception into null or an empty list.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Practices.CompositeUI;

namespace Microsoft.Practices.SmartClient.Library.Services
{
    public static class ModuleMetadataReflectionHelper
    {
        public static string GetModuleName(string assemblyFilename)
        {
            try
            {
                Assembly assm = Assembly.LoadFile(assemblyFilename);
                return GetModuleName(assm);
            }
            catch
            {
                return null;
            }
        }

		public static string GetModuleName(Assembly assm)
		{
			// The first ModuleAttribute found decides the result; with none the loop body never
			// runs and null is returned.
			foreach (ModuleAttribute modInfo in assm.GetCustomAttributes(typeof(ModuleAttribute), false))
			{
				return modInfo.Name;
			}

			return null;
		}


		public static IList<string> GetModuleDependencies(string assemblyFilename)
		{
            try
            {
                Assembly assm = Assembly.LoadFile(assemblyFilename);
                return GetModuleDependencies(assm);
            }
            catch
            {
                return new List<string>() ;    
            }
        }

		public static IList<string> GetModuleDependencies(Assembly assm)
		{
			List<string> dependsList = new List<string>();

			// Inherited attributes are not searched; with no dependency attributes the result is
			// an empty list, not null.
			foreach (ModuleDependencyAttribute modDependsInfo in assm.GetCustomAttributes(typeof(ModuleDependencyAttribute), false))
			{
				dependsList.Add(modDependsInfo.Name);
			}
			return dependsList;
		}
	}
}
