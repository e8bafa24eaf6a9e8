/*
 * Lists the reasons an activation request can fail, with None as 0 and the failure codes spaced by
 * ten, from 10 up to 110.
 */
namespace Priteza.Web.Services.Model.Activation 
{
	public enum ActivationErrorTypes
	{
		None = 0,
		Customer_does_not_exist_in_dababase = 10,
		Customer_without_licenses = 20,
		Network_dongle_cannot_use_for_photo_tuning = 30,
		Cannot_get_appropriate_license_Perhaps_email_is_wrong = 40,
		No_available_licenses = 50,
		Trial_expired = 60,
		Support_date_expired = 70,
		Amount_of_installations_is_zero = 80,
		Limit_max_installations = 90,
		Network_dongle_cannot_use_for_trial_version = 100,
        Unkcnown = 110
	}

}
