/*
 * License states; None is declared last, so the default value is TrailNormal, not None.
 */
namespace AlneRia.Core
{
	public enum HLicenseStatus
	{
		TrailNormal,
		Expired,
		FullDevelop,
		LicensedDeploy,
		UnLicensedDeploy,
		None,
	}
}
