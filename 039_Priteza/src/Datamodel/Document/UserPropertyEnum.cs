namespace Priteza.Datamodel.Document
{
	/// <summary>
	/// Lists the properties that describe a user.
	/// </summary>
	public enum UserPropertyEnum
	{
		/// <summary>
		/// Explicit values run from 0 to 14 with no gaps. Zip is last at 14.
		/// </summary>
		FullName = 0,
		Nickname = 1,
		Company = 2,
		Occupation = 3,
		Birthday = 4,
		Gender = 5,
		Country = 6,
		City = 7,
		Address = 8,
		Phone = 9,
		Email = 10,
		WebSite = 11,
		Skype = 12,
		Icq = 13,
		Zip = 14
	}
}
