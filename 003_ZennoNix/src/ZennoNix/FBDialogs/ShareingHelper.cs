/*
 * Maps game events to named post templates and opens the feed dialog. The events are quest
 * rewards, tournament places, new levels, big or record fish, completed collections, new lakes and
 * sponsors. Each method only chooses the template name, the values for the template's format
 * placeholders and the picture. The FBFeedDialog overload used follows from how many of those
 * values are passed, and a null picture keeps the template's image.
 */
using System;
using ZennoNix.Catalog;
using ZennoNix.Catalog.XMLModel;
using FishSpecies = ZennoNix.Catalog.FishSpecies;
using FishSpeciesCollection = ZennoNix.Catalog.FishSpeciesCollection;
using Lake = ZennoNix.Catalog.Lake;
using LootsCollection = ZennoNix.Catalog.LootsCollection;
using Quest = ZennoNix.Catalog.Quest;
using Sponsor = ZennoNix.Catalog.Sponsor;
using Tournament = ZennoNix.Catalog.Tournament;
using UnityEngine;

namespace ZennoNix.FBDialogs
{
	public class ShareingHelper
	{
		public static void ShareQuestReward(Quest quest, Action postedCallback, Action canceledCallback, Action<string> failedCallback)
		{
			// The quest name is the single format argument, and the quest's panel picture replaces
			// the template image.
			FBFeedDialog.ShowFeedDialog("post.questReward", quest.XmlModel.Name, quest.XmlModel.PanelPicture, postedCallback, canceledCallback, failedCallback);
		}
	    
        public static void ShareTournamentReward(Tournament tournament, int place, Action postedCallback, Action canceledCallback, Action<string> failedCallback)
        {
            // Name and place fill {0} and {1} of the template description; the null picture keeps
            // the template image.
            FBFeedDialog.ShowFeedDialog("post.tournamentReward", tournament.XmlModel.Name, place, null, postedCallback, canceledCallback, failedCallback);
        }
        
        public static void ShareLotteryReward(Action postedCallback, Action canceledCallback, Action<string> failedCallback)
        {
            // Uses the template as it is, with no formatting and its own picture.
            FBFeedDialog.ShowFeedDialog("post.everyDayLottery", postedCallback, canceledCallback, failedCallback);
        }
        
        public static void ShareNewLevel(int level, Action postedCallback, Action canceledCallback, Action<string> failedCallback)
        {
            // The level is the only format argument, e.g. 12 for {0}, and the template image is
            // used.
            FBFeedDialog.ShowFeedDialog("post.newLevel", level, null, postedCallback, canceledCallback, failedCallback);
        }
        
        public static void ShareBigFish(FishSpecies fishSpecies, string weightString, Action postedCallback, Action canceledCallback, Action<string> failedCallback)
        {
            // The fish name fills {0} and the preformatted weight string fills {1}; the species
            // image replaces the template picture.
            FBFeedDialog.ShowFeedDialog("post.bigFish", fishSpecies.XmlModel.Name, weightString, fishSpecies.XmlModel.Image, postedCallback, canceledCallback, failedCallback);
        }
        
        public static void ShareRecordFish(FishSpecies fishSpecies, string weightString, Action postedCallback, Action canceledCallback, Action<string> failedCallback)
        {
            // Same arguments as ShareBigFish, posted under the post.heavyFish template.
            FBFeedDialog.ShowFeedDialog("post.heavyFish", fishSpecies.XmlModel.Name, weightString, fishSpecies.XmlModel.Image, postedCallback, canceledCallback, failedCallback);
        }
        
        public static void ShareFishCollection(FishSpeciesCollection collection, Action postedCallback, Action canceledCallback, Action<string> failedCallback)
        {
            // Only the collection title is formatted in, and the template image is kept.
            FBFeedDialog.ShowFeedDialog("post.fishCollection", collection.XmlModel.Title, null, postedCallback, canceledCallback, failedCallback);
        }
        
        public static void ShareLootsCollection(LootsCollection collection, Action postedCallback, Action canceledCallback, Action<string> failedCallback)
        {
            FBFeedDialog.ShowFeedDialog("post.lootsCollection", collection.XmlModel.Title, null, postedCallback, canceledCallback, failedCallback);
        }
        
        public static void ShareNewLake(Lake lake, Action postedCallback, Action canceledCallback, Action<string> failedCallback)
        {
            FBFeedDialog.ShowFeedDialog("post.newLake", lake.XmlModel.Name, null, postedCallback, canceledCallback, failedCallback);
        }
        
        public static void ShareNewSponsor(Sponsor sponsor, Action postedCallback, Action canceledCallback, Action<string> failedCallback)
        {
            FBFeedDialog.ShowFeedDialog("post.newSponsor", sponsor.XmlModel.Name, sponsor.XmlModel.Picture, postedCallback, canceledCallback, failedCallback);
        }
	}
}
