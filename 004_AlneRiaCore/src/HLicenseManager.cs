namespace AlneRia.Core
{
	/// Holds the licence key. Without a key the toolkit runs as a trial; with one, its status is not known
	/// until the key is checked.
	public static class HLicenseManager
	{
		static string myLicenseKey;
		public static string LicenseKey
		{
			get { return myLicenseKey; }
			set { myLicenseKey = value; }
		}
		public static HLicenseStatus GetLicenseType()
		{
			return string.IsNullOrEmpty(myLicenseKey) ? HLicenseStatus.TrailNormal : HLicenseStatus.None;
		}
	}
}
