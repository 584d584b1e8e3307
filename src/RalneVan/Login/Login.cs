/*
 * Declares login: the manager takes a listener at Init, logs in through a task with a Facebook
 * user access token, logs out, and gives the user's profile and avatar, the latter as a Unity
 * texture.
 */
using UnityEngine;

namespace RalneVan.Login
{
	public interface ILoginManager
	{
		void Init(ILoginListener listener);

		ITask LoginWithFacebook(string userAccessToken);

		void Logout();

		bool IsLoggedIn();

		IUserProfile GetUserProfile();

		ITask<Texture2D> DownloadAvatar();
	}

	public interface ILoginListener
	{
		void OnUserLoggedIn(IUserProfile profile);

		void OnLoginFailed(string errorMessage);

		void OnUserLoggedOut();
	}

	public interface IUserProfile
	{
		string Id { get; }
		string Email { get; }
		string FirstName { get; }
		string LastName { get; }
		string Username { get; }
		string Gender { get; }
		int MinAge { get; }
		int BirthdayDay { get; }
		int BirthdayMonth { get; }
		int BirthdayYear { get; }
	}

	/// <summary>
	/// Every property here has a public setter, where IUserProfile only has getters, so a profile
	/// can be filled in one field at a time.
	/// </summary>
	public class UserProfile : IUserProfile
	{
		public string Id { get; set; }
		public string Email { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string Username { get; set; }
		public string Gender { get; set; }
		public int MinAge { get; set; }
		public int BirthdayDay { get; set; }
		public int BirthdayMonth { get; set; }
		public int BirthdayYear { get; set; }
	}
}
