using System;

namespace Draberix.Framework.Setup
{
    /// <summary>
    /// Represents a file package
    /// </summary>
    public class SetupPackage
    {
        /// <summary>
        /// Package Name
        /// </summary>
        public String Name { get; set; }
        /// <summary>
        /// Package version
        /// </summary>
        public String Version { get; set; }
        /// <summary>
        /// Package local path
        /// </summary>
        public String PackageFilePath { get; set; }
        /// <summary>
        /// Returns or sets the package main executable
        /// </summary>
        public String ExecutableName { get; set; }
        /// <summary>
        /// Defines if the package is selected
        /// </summary>
        public Boolean IsSelected { get; set; }
        /// <summary>
        /// Defines if the package is already installed, but no upgrade is required
        /// </summary>
        public Boolean Exists { get; set; }
        /// <summary>
        /// Defines if the package is already installed and upgrade is required
        /// </summary>
        public Boolean IsUpgrade { get; set; }
        /// <summary>
        /// Defines if the package is required for the installation
        /// </summary>
        public Boolean IsRequired { get; set; }
        /// <summary>
        /// Returns or sets a key to be stored on the registry
        /// </summary>
        public String RegistryKey { get; set; }
        /// <summary>
        /// Returns or sets the package installations folder
        /// </summary>
        public String InstallFolder { get; set; }

        /// <summary>
        /// Virtual path name
        /// </summary>
        public String VirtualPath { get; set; }

        /// <summary>
        /// Web site
        /// </summary>
        public String Site { get; set; }

        /// <summary>
        /// State of the package
        /// </summary>
        public SetupPackageState PackageState { get; set; }

        /// <summary>
        /// Class constructor
        /// </summary>
        public SetupPackage() { }

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="name">Package name</param>
        /// <param name="version">Package version</param>
        /// <param name="packagePath">Package local path</param>
        /// <param name="exec">Package executable</param>
        /// <param name="required">Is The package required</param>
        /// <param name="regKey">REgistry Key to be stored</param>
        public SetupPackage(String name, String version, String packagePath, String exec, Boolean required, String regKey)
        {
            // Only this overload sets RegistryKey. With the other one the key stays null, and
            // SetupHandler's registry path is then just "Software\".
            this.RegistryKey = regKey;
            this.Name = name;
            // Must be a string that System.Version can parse, such as "1.2.0". VerifyPackages and
            // CheckPackages build a Version from it.
            this.Version = version;
            this.PackageFilePath = packagePath;
            this.ExecutableName = exec;
            this.IsRequired = required;
            // A required package starts selected. Optional packages start unselected.
            this.IsSelected = required;
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="name">Package name</param>
        /// <param name="version">Package version</param>
        /// <param name="packagePath">Package local path</param>
        /// <param name="exec">Package executable</param>
        /// <param name="required">Is The package required</param>
        public SetupPackage(String name, String version, String packagePath, String exec, Boolean required)
        {
            // RegistryKey stays null here, so set it before the package is registered or its
            // version is checked.
            this.Name = name;
            this.Version = version;
            this.PackageFilePath = packagePath;
            this.ExecutableName = exec;
            this.IsRequired = required;
            this.IsSelected = required;
        }
    }    
}
