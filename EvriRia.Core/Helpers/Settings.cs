using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace EvriRia.Core.Helpers
{
  /// <summary>
  /// This is the Settings static class that can be used in your Core solution or in any
  /// of your client applications. All settings are laid out the same exact way with getters
  /// and setters. 
  /// </summary>
  public static class Settings
  {
    /// <summary>
    /// Resolved on every access, so each read and write goes to CrossSettings.Current.
    /// </summary>
    private static ISettings AppSettings
    {
      get
      {
        return CrossSettings.Current;
      }
    }

    #region Setting Constants

    private const string SettingsKey = "UserSettings";
    private static readonly string SettingsDefault = string.Empty;

    #endregion


    public static string GeneralSettings
    {
      get
      {
        return AppSettings.GetValueOrDefault(SettingsKey, SettingsDefault);
      }
      set
      {
        AppSettings.AddOrUpdateValue(SettingsKey, value);
      }
    }

    /// <summary>
    /// Stored under the property's own name via nameof, so renaming this property or Password loses
    /// saved values.
    /// </summary>
    public static string UserName
    {
      get
      {
        return AppSettings.GetValueOrDefault(nameof(UserName), SettingsDefault);
      }
      set
      {
        AppSettings.AddOrUpdateValue(nameof(UserName), value);
      }
    }

    public static string Password
    {
      get
      {
        return AppSettings.GetValueOrDefault(nameof(Password), SettingsDefault);
      }
      set
      {
        AppSettings.AddOrUpdateValue(nameof(Password), value);
      }
    }

	/// <summary>
	/// IsAudit and IsSurvey are memory-only and reset on restart, unlike the persisted values
	/// above.
	/// </summary>
	public static bool IsAudit { get; set; }

	public static bool IsSurvey { get; set; }
  }
}
