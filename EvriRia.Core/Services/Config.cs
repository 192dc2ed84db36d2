/*
 * Holds environment-dependent endpoints and shared static values. A private field set to Prod
 * selects the branch in each URL switch, and nothing in this class changes that field. When the
 * server environment variable is non-null, BaseUrl and SiteUrl both return its value instead,
 * while AuditFileUploadLocation ignores it. The remaining fields are session keys and mutable
 * strings shared across the app.
 */
namespace EvriRia.Core.Services

{
    internal enum EnvironmentType
    {
        Dev,
        Qa,
        Local,
		Prod

	}

	public static class Config
	{
	    private static EnvironmentType _activeEnvironmentType = EnvironmentType.Prod;

	    // Set on a machine without the real server: EVRIRIA_SERVER=http://127.0.0.1:PORT/ points the app at the stand-in.
	    private static string Server => System.Environment.GetEnvironmentVariable("EVRIRIA_SERVER");

	    /// <summary>
	    /// Built from SiteUrl on each read, so it follows the override too. It ends with '?', so
	    /// callers append the query string directly.
	    /// </summary>
	    public static string ImageDownloadUrl => SiteUrl + "common/templates/ViewUploadFile.aspx?";

		/// <summary>
		/// Gets the active synapse service URL.
		/// </summary>
		/// <value>
		/// The URL.
		/// </value>
		public static string BaseUrl
		{
            get
            {
                // The variable is read on every access, and a non-null value wins over every
                // environment, Prod included.
                if (Server != null) return Server;
                switch (_activeEnvironmentType) {
                            case EnvironmentType.Dev:
                                return "https://websynapsedev-api.example/";
                            case EnvironmentType.Qa:
                                return "https://websynapse2qa-api.example/";
                            case EnvironmentType.Prod:
                                return "https://websynapse2-api.example/";
                            // Local has its own API address but no SiteUrl case, so SiteUrl
                            // returns the Qa site for it through the default branch.
                            case EnvironmentType.Local:
                                return "http://203.0.113.10/RenroZo.ShellApi/";
                            default:
                                return "https://websynapse2qa-api.example/";
                        }
            }

		}

		public static string SiteUrl
		{
			get
			{
				if (Server != null) return Server;
				switch(_activeEnvironmentType)
				{
				case EnvironmentType.Dev:
					return "https://websynapsedev.example/";
				case EnvironmentType.Qa:
					return "https://websynapse2qa.example/";
				case EnvironmentType.Prod:
					return "https://websynapse2.example/";
				default:
					return "https://websynapse2qa.example/";
				}
			}
		}

        public static string AuditFileUploadLocation
        {
            get
            {
                // Dev and Qa share one path, and the override variable is not consulted here.
                switch (_activeEnvironmentType) {
                        case EnvironmentType.Dev:
                        case EnvironmentType.Qa:
                            return @"\\devfiles.example\RenroZo\WebSynapse\AuditFiles\";
                        case EnvironmentType.Prod:
                            return @"\\prodfiles.example\RenroZo\AuditTool\";
                        default:
                            return @"\\devfiles.example\RenroZo\WebSynapse\AuditFiles\";
                    }
            }
        }

        

        /// <summary>
        /// Keys for the session store; UserContextService saves the chosen customer under
        /// Selectedcustomerkey.
        /// </summary>
        internal static readonly string Selectedcustomerkey = "SELECTEDCUSTOMER";
		internal static readonly string Customertemplates = "CUSTOMERTEMPLATES";
		internal static readonly string Custfacilityemployees = "CUSTFACILITYEMPLOYEES";

		/// <summary>
		/// Public mutable statics with no synchronization; any code in the app can overwrite them.
		/// </summary>
		public static string CategoryTypenName = "";
		public static string BadgeUser = string.Empty;
		public static string BadgeUserId = string.Empty;

        public static string IsNotificationBackIssue = string.Empty;

    }
}
