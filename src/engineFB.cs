using System;
using UnityEngine;

namespace Engine.Poker
{
	[Serializable]
	public class engineFB
	{
		// The handler of a finished login; the scene that asks for the player's id sets it.
		public static Action<string, string> OnLoggedIn;

		public virtual void init()
		{
			FB.Init(null);
		}

		public virtual bool IsLoggedIn
		{
			get { return FB.IsLoggedIn; }
		}

		public virtual void login()
		{
			FB.Login("public_profile,user_friends", this.loginCallback);
		}

		public virtual void loginCallback()
		{
			if (FB.IsLoggedIn && OnLoggedIn != null) {
				OnLoggedIn(FB.UserId, FB.AccessToken);
			}
		}

		public virtual void logout()
		{
			FB.Logout();
		}

		// Invites the player's friends to the table.
		public virtual void CallAppRequestAsFriendSelector()
		{
			FB.AppRequest("Come and play poker with me!", "Invite friends to the table");
		}
	}
}
