using System.Configuration;

namespace ChoreoMasterSettings
{
	/// <summary>
	/// The user's program settings, kept by .NET's user settings store between runs.
	/// </summary>
	public sealed class Settings : ApplicationSettingsBase
	{
		public static Settings Default { get; } = (Settings)Synchronized(new Settings());

		/// <summary>
		/// True until this version's settings have been carried over from the version before.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool UpgradeRequired
		{
			get => (bool)this[nameof(UpgradeRequired)];
			set => this[nameof(UpgradeRequired)] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string LicenseName
		{
			get => (string)this[nameof(LicenseName)];
			set => this[nameof(LicenseName)] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string LicenseKey
		{
			get => (string)this[nameof(LicenseKey)];
			set => this[nameof(LicenseKey)] = value;
		}

		/// <summary>
		/// Culture of the UI texts: "de-DE" or "en".
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("de-DE")]
		public string Language
		{
			get => (string)this[nameof(Language)];
			set => this[nameof(Language)] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool ShowSceneTextBoxes
		{
			get => (bool)this[nameof(ShowSceneTextBoxes)];
			set => this[nameof(ShowSceneTextBoxes)] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool AutomaticUpdates
		{
			get => (bool)this[nameof(AutomaticUpdates)];
			set => this[nameof(AutomaticUpdates)] = value;
		}
	}
}
