/*
 * Numbers the Welderex request kinds from 1 to 31 without gaps, covering devices, data, accounts,
 * files, purchases, profiles, push and analytics. The Action callback delegate carries one of
 * these values.
 */
namespace Welderex
{
	public enum Actions
	{
		RegisterAppDevice = 1,
		UpdateDevice = 2,
		AUD_Action = 3,
		Fetch_Action = 4,
		Add = 5,
		Get = 6,
		Update = 7,
		Delete = 8,
		GetArray = 9,
		Register = 10,
		Login = 11,
		Logout = 12,
		UpdateUserName = 13,
		UpdatePassword = 14,
		ForgotPassword = 15,
		GetAmazonCredentials = 16,
		GetLocation = 17,
		UpdateLocation = 18,
		LoginWithFacebook = 19,
		FacebookFriends = 20,
		UploadFile = 21,
		IAPGetStore = 22,
		DoIapAction = 23,
		GetInventoy = 24,
		SaveForCurrentUser = 25,
		GetProfileData = 26,
		GetProfileSettings = 27,
		GetPromotions = 28,
		UpdateProfileData = 29,
		SendPush = 30,
		UpdateAnalytics = 31
	}
}
