/*
 * Wraps one Assembly and exposes its identity, file and attribute metadata as strings. Most
 * getters return an empty string when no assembly is set instead of throwing. The assembly comes
 * from a constructor or the Assembly setter and is the only instance state, read fresh on every
 * call. Attribute-backed properties read the first assembly-level attribute of their type,
 * including the custom AssemblyWebsiteAttribute. The static members read the process environment
 * and application configuration rather than the wrapped assembly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Configuration;

using Draberix.Framework.Core.Reflection;

namespace Draberix.Framework.Core.Reflection
{
    /// <summary>
    /// Assemby Informtion and helper class.
    /// </summary>    
    public sealed class AssemblyData
    {

        /// <summary>
        /// Gets The Assembly
        /// </summary>
        private Assembly assembly;
        /// <summary>
        /// The setter lets the parameterless constructor be followed by assigning the assembly;
        /// every getter reflects the latest value.
        /// </summary>
        public Assembly Assembly
        {
            get { return assembly; }
            set { assembly = value; }
        }

        public static Version Clr
        {
            // This is the runtime version of the running process, unrelated to the wrapped
            // assembly.
            get { return System.Environment.Version; }
        }

        /// <summary>
        /// Gets the local path location of the assembly
        /// </summary>
        public string Location
        {
            get
            {
                if (assembly == null) { return ""; }

                // Assemblies loaded from bytes report an empty Location.
                return assembly.Location;
            }
        }
        
        /// <summary>
        /// Gets the working directory of the assembly
        /// </summary>
        public static string WorkingDirectory
        {
            get
            {
                // This is the process's current directory, which can differ from the assembly's
                // folder; C:\app becomes C:\app\.
                return Directory.GetCurrentDirectory() + @"\";
            }
        }

        /// <summary>
        /// Gets the name of the assembly.
        /// http://msdn.microsoft.com/en-us/library/system.reflection.assemblyname.aspx
        /// </summary>
        public string Name
        {
            get
            {
                if (assembly == null) { return ""; }

                string assemblyName;

                AssemblyName name = assembly.GetName();
                assemblyName = name.Name;

                // When the identity name contains "vshost", the file name minus its final
                // extension is used instead, so Tool.vshost.exe gives Tool.vshost.
                if (name.Name.Contains("vshost"))
                {
                    // Any failure reading the file keeps the name taken from AssemblyName.
                    try
                    {
                        FileInfo fi = new FileInfo(assembly.Location);
                        int lastDot = fi.Name.LastIndexOf('.');
                        // Requiring lastDot > 0 skips names with no dot or only a leading dot.
                        if (lastDot > 0)
                            assemblyName = fi.Name.Substring(0, lastDot);
                    }
                    catch { }
                }

                return assemblyName;
            }
        }

        /// <summary>
        /// Gets the computer dependent values.
        /// </summary>
        public string FullName
        {
            get
            {
                if (assembly == null) { return ""; }

                // The full display name also carries version, culture and public key token.
                return assembly.FullName;
            }
        }

        /// <summary>
        /// Gets the codebase of the assembly
        /// </summary>
        public string CodeBase
        {
            get
            {
                if (assembly == null) { return ""; }

                // CodeBase is a URI form of the load location, unlike the plain path from
                // Location.
                return assembly.CodeBase;
            }
        }

        /// <summary>
        /// Gets the copyright of the assembly.
        /// </summary>        
        public string Copyright
        {
            get
            {
                if (assembly == null) { return ""; }

                Type type = typeof(AssemblyCopyrightAttribute);
                // inherit is false, and only the first instance is read. An assembly without the
                // attribute yields an empty string, the same for each attribute-backed property
                // below.
                object[] objArr = assembly.GetCustomAttributes(type, false);

                if (objArr.Length > 0)
                {
                    AssemblyCopyrightAttribute attr = (AssemblyCopyrightAttribute)objArr[0];
                    return attr.Copyright;
                }
                else
                {
                    return "";
                }
            }
        }
        /// <summary>
        /// Gets the company that holds the assembly.
        /// </summary>
        public string Company
        {
            get
            {
                if (assembly == null) { return ""; }

                Type type = typeof(AssemblyCompanyAttribute);
                object[] objArr = assembly.GetCustomAttributes(type, false);

                if (objArr.Length > 0)
                {
                    AssemblyCompanyAttribute attr = (AssemblyCompanyAttribute)objArr[0];
                    return attr.Company;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Gets the description of the assembly.
        /// </summary>
        public string Description
        {
            get
            {
                if (assembly == null) { return ""; }

                Type type = typeof(AssemblyDescriptionAttribute);
                object[] objArr = assembly.GetCustomAttributes(type, false);

                if (objArr.Length > 0)
                {
                    AssemblyDescriptionAttribute attr = (AssemblyDescriptionAttribute)objArr[0];
                    return attr.Description;
                }
                else
                {
                    return "";
                }
            }
        }
        /// <summary>
        /// Gets the datetime of when the assembly was built.
        /// </summary>
        public string LastWriteDate
        {
            get
            {
                if (assembly == null) { return ""; }

                // This reads the file on disk, so an assembly with an empty Location makes
                // GetLastWriteTime throw ArgumentException.
                DateTime lastWrite = File.GetLastWriteTime(assembly.Location);

                // The text format is decided by ConvertType.ToString.
                string writeString = ConvertType.ToString(lastWrite);
                return writeString;
            }
            
        }

        /// <summary>
        /// Gets the website of the assembly.
        /// </summary>
        public string Website
        {
            get
            {
                if (assembly == null) { return ""; }

                Type type = typeof(AssemblyWebsiteAttribute);
                // Reads the custom AssemblyWebsiteAttribute, applied at assembly level.
                object[] objArr = assembly.GetCustomAttributes(type, false);

                if (objArr.Length > 0)
                {
                    AssemblyWebsiteAttribute attr = (AssemblyWebsiteAttribute)objArr[0];
                    return attr.Website;
                }
                else
                {

                    return "";
                }
            }
        }

        /// <summary>
        /// Gets the product title of the assembly.
        /// </summary>
        public string Product
        {
            get
            {
                if (assembly == null) { return ""; }

                Type type = typeof(AssemblyProductAttribute);
                object[] objArr = assembly.GetCustomAttributes(type, false);

                // This is the same first-attribute lookup as the others, written as an early
                // return.
                if (objArr.Length == 0) { return ""; }

                AssemblyProductAttribute attr = (AssemblyProductAttribute)objArr[0];
                return attr.Product;
            }
        }

        /// <summary>
        /// Gets the title of the assembly.
        /// </summary>
        public string Title
        {
            get
            {
                if (assembly == null) { return ""; }
                
                Type type = typeof(AssemblyTitleAttribute);
                object[] objArr = assembly.GetCustomAttributes(type, false);

                if (objArr.Length > 0)
                {
                    AssemblyTitleAttribute attr = (AssemblyTitleAttribute)objArr[0];
                    return attr.Title;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Gets the version of the assembly
        /// </summary>
        public string Version
        {
            get
            {
                if (assembly == null) { return ""; }

                // The identity version can differ from FileVersion, which comes from the file's
                // version resource.
                return assembly.GetName().Version.ToString();
            }
        }

        /// <summary>
        /// Gets the version of the file.
        /// </summary>
        public string FileVersion
        {
            get
            {
                if (assembly == null) { return ""; }

                // Needs a readable file at Location. FileVersion is null when the file has no
                // version resource.
                FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(assembly.Location);
                return fileVersion.FileVersion;
            }
        }

        /// <summary>
        /// Gets the path through a type in the assembly.
        /// </summary>
        public AssemblyData(Type assType)
        {
            // A null type throws NullReferenceException here.
            assembly = assType.Assembly;
        }
        /// <summary>
        /// Gets an object containing assembly data and methods.
        /// </summary>
        /// <param name="ass"></param>
        public AssemblyData(Assembly ass)
        {
            // A null assembly is accepted, and the getters then return empty strings.
            assembly = ass;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public AssemblyData()
        {
            
        }

        public static String GetConfig(String key)
        {
            try
            {
                // A missing key gives null from the indexer, so ToString throws. That exception is
                // swallowed and null is returned, the same as for any configuration read failure.
                return ConfigurationManager.AppSettings[key].ToString();
            }
            catch (Exception) {}
            return null;

        }

        public List<Type> GetAssemblyClasses(Assembly assembly)
        {
            // This overload ignores the wrapped assembly and inspects the argument instead.
            return ReflectionAssembly.GetAssemblyClasses(assembly);
        }

        public List<Type> GetAssemblyClasses()
        {
            // Uses the wrapped assembly, which is null after the parameterless constructor until
            // the setter runs.
            return ReflectionAssembly.GetAssemblyClasses(assembly);
        }

    }
}
