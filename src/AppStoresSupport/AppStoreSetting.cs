using System;
using UnityEngine;

namespace AppStoresSupport
{
    /// <summary>
    /// This is a configuration file to store the necessary information needed for In-App Purchases
	/// Should be moved somewhere out of scripts folder in projects
    /// </summary>
	[Serializable]
	public class AppStoreSetting
	{
		// check if it is a testing environment
		public bool IsTestMode = false;

		// App Store Connect -> you need a key for offered subscription service
		public string AppID = string.Empty;

		// App Store Connect -> Users and Access -> Sales and Trends -> Shared Secret
		public string AppKey = string.Empty;
	};
}
