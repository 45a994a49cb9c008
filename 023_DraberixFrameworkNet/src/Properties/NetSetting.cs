using Draberix.Framework.Core;
using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.Net.Properties
{
	/// <summary>
    /// This class stores all the project settings.
	/// </summary>
	[DraberixTestAssemblySetting]
	public class NetSetting : ISetting
	{
        /// <summary>
        /// Class constructor.
        /// </summary>
        public NetSetting() 
        {
            // Loading errors are swallowed, so construction never throws.
            TryLoad();
        }

        /// <summary>
        /// Tries to load the settings.
        /// </summary>
        /// <returns></returns>
		public bool TryLoad()
		{
			// Load has an empty body, so this always returns true.
			try
			{
                Load();
                return true;
			}
			catch 
			{
				return false;
			}
		}

        /// <summary>
        /// Loads the settings.
        /// </summary>
		public void Load()
		{
		}

        /// <summary>
        /// Tries to save the settings.
        /// </summary>
        /// <returns></returns>
		public bool TrySave()
		{
			// This returns true without calling Save.
			return true;
		}

        /// <summary>
        /// Saves the settings.
        /// </summary>
		public void Save()
		{
		}
	}
}
