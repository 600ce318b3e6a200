using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace ZennoNix.Catalog.XMLModel
{
	[Serializable]
	[XmlType(AnonymousType = true)]
	[GeneratedCode("xsd", "2.0.50727.3038")]
	[DebuggerStepThrough]
	[XmlRoot(IsNullable = false, Namespace = "")]
	[DesignerCategory("code")]
	public class Tournament
	{
		private string nameField;

		private string shortNameField;

		private TournamentFishingLocationLink fishingLocationLinkField;

		private int timePeriodField;

		private int durationField;

		private UnlockConditions unlockConditionsField;

		private TournamentEntryFee entryFeeField;

		private TournamentRewards rewardsField;

		private int playersNumberField;

		private int difficultyField;

		private TournamentRestrictedItems restrictedItemsField;

		private TournamentVictoryTerm victoryTermField;

		private string idField;

		public Tournament()
		{
		}

		public string Name
		{
			get
			{
				return nameField;
			}
			set
			{
				nameField = value;
			}
		}

		public string ShortName
		{
			get
			{
				return shortNameField;
			}
			set
			{
				shortNameField = value;
			}
		}

		public TournamentFishingLocationLink FishingLocationLink
		{
			get
			{
				return fishingLocationLinkField;
			}
			set
			{
				fishingLocationLinkField = value;
			}
		}

		public int TimePeriod
		{
			get
			{
				return timePeriodField;
			}
			set
			{
				timePeriodField = value;
			}
		}

		public int Duration
		{
			get
			{
				return durationField;
			}
			set
			{
				durationField = value;
			}
		}

		public UnlockConditions UnlockConditions
		{
			get
			{
				return unlockConditionsField;
			}
			set
			{
				unlockConditionsField = value;
			}
		}

		public TournamentEntryFee EntryFee
		{
			get
			{
				return entryFeeField;
			}
			set
			{
				entryFeeField = value;
			}
		}

		public TournamentRewards Rewards
		{
			get
			{
				return rewardsField;
			}
			set
			{
				rewardsField = value;
			}
		}

		public int PlayersNumber
		{
			get
			{
				return playersNumberField;
			}
			set
			{
				playersNumberField = value;
			}
		}

		public int Difficulty
		{
			get
			{
				return difficultyField;
			}
			set
			{
				difficultyField = value;
			}
		}

		public TournamentRestrictedItems RestrictedItems
		{
			get
			{
				return restrictedItemsField;
			}
			set
			{
				restrictedItemsField = value;
			}
		}

		public TournamentVictoryTerm VictoryTerm
		{
			get
			{
				return victoryTermField;
			}
			set
			{
				victoryTermField = value;
			}
		}

		[XmlAttribute(DataType = "ID")]
		public string id
		{
			get
			{
				return idField;
			}
			set
			{
				idField = value;
			}
		}
	}
}
