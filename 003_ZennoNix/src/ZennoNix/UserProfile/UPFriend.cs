/*
 * Wraps a raw JMFriend with properties that read and write it directly; a friend can be built from
 * raw data, empty, or copied from a UPUser.
 */
using System;
using UnityEngine;

using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.UserProfile {

	/// <summary>
	/// Represents a friend of the user.
	/// </summary>
	public class UPFriend {
		public UPFriend(JMFriend friendRaw) {
			FriendRaw = friendRaw;
		}

		public UPFriend() {
			FriendRaw = new JMFriend();
		}

		/// <summary>
		/// Copies id, name, level and attraction from the user's profile and sets the gift, help
		/// and visitor action counts to 1, 2 and 3.
		/// </summary>
		public UPFriend(UPUser user) {
			FriendRaw = new JMFriend();
			UserId = user.UserId;
			Name = user.Profile.Name;
			Level = user.Profile.Level;
			Attraction = user.Profile.Attraction;
			GiftActions = 1;
			HelpActions = 2;
			VisitorActions = 3;
		}


		public JMFriend FriendRaw { get; private set; }

		public string FacebookID {
			// Removes every occurrence of the const.fb_prefix catalog string from the user id:
			// with a prefix P, the id P123 yields 123. A null userId throws here.
			get { return FriendRaw.userId.Replace(Catalog.CatalogManager.Shared.ConstantsManager.GetStringConstant("const.fb_prefix"), string.Empty); }
		}

		public string UserId {
			get { return FriendRaw.userId; }
			set { FriendRaw.userId = value; }
		}

		public int Level {
			get { return FriendRaw.level; }
			set { FriendRaw.level = value; }
		}

		public int Attraction {
			get { return FriendRaw.attraction; }
			set { FriendRaw.attraction = value; }
		}

		public string Name {
			get { return FriendRaw.name; }
			set { FriendRaw.name = value; }
		}

		public int GiftActions {
			get { return FriendRaw.gift_actions; }
			set { FriendRaw.gift_actions = value; }
		}

		public int HelpActions {
			get { return FriendRaw.help_actions; }
			set { FriendRaw.help_actions = value; }
		}

		public int VisitorActions {
			get { return FriendRaw.visitor_actions; }
			set { FriendRaw.visitor_actions = value; }
		}
		
		
		public override string ToString() {
			return base.ToString() + "/" + UserId + "/" + Name;
		}
	}
}
