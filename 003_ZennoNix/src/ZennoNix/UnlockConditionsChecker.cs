/*
 * Evaluates catalog unlock conditions against a user profile. CheckUnlockCondition builds one
 * UnlockConditionCheckingResult per variant, and each result turns every condition term into a
 * term object and ANDs their Result values. Numeric terms (level, neighbour count) compare a
 * profile number with a required number. Object-based terms use UCObjectBasedTermHelper to split
 * the listed sponsors, items or quests into those the profile already has and those still missing.
 * BuyForMoney terms are skipped and affect nothing.
 */
using System;
using System.Collections.Generic;
using IxleNor;

namespace ZennoNix
{
	//traits, which used to check unlock condition (as UCTermLevel, UCTermNeighboursNumber)
	abstract public class UCNativeTerm: IUCCountableTerm {
		public UCNativeTerm(int requiredValue, int currentValue) {
			this.RequiredValue = requiredValue;
			// CurrentValue is clamped to RequiredValue, so progress never exceeds the requirement:
			// required 5 with current 8 stores 5, while current 3 stays 3. Result is unaffected,
			// because the clamp still leaves current equal to required.
			this.CurrentValue = currentValue <= requiredValue ? currentValue : requiredValue;
		}
		abstract public UCTermType Type {get;}
		public bool Result {
			get {
				return this.CurrentValue >= this.RequiredValue;
			}
		}
		public int RequiredValue {get; protected set;}
		public int CurrentValue {get; protected set;}
	}

	//helper class for any object based traits (as UCTermItems, UCTermQuest)
	public class UCObjectBasedTermHelper<TObject> {
		/// <summary>
		/// Each input object lands in exactly one of the two lists, in input order, so their counts
		/// add up to the input length.
		/// </summary>
		public List<TObject> m_requiredObjects;
		public List<TObject> m_currentObjects;

		/// <summary>
		/// The checker runs once per object, and a true result puts the object in the owned list.
		/// </summary>
		public UCObjectBasedTermHelper (TObject[] conditionObjects, Func<TObject,bool> objectOwnershipChecker) {
			m_requiredObjects = new List<TObject> ();
			m_currentObjects = new List<TObject> ();

			foreach (var conditionObject in conditionObjects) {
				if (objectOwnershipChecker (conditionObject)) {
					m_currentObjects.Add (conditionObject);
				} else {
					m_requiredObjects.Add (conditionObject);
				}
			}
		}
	}
	
	//trait, which contains info, how many items must be purchased to achieve required level
	class UCTermItems: IUCCountableTerm, IUCObjectBasedTerm {
		UCObjectBasedTermHelper<Catalog.BaseInventoryItem> m_helper;

		public UCTermItems (Catalog.BaseInventoryItem[] items, UserProfile.UPProfile profile) {
			// An item counts as owned when some profile item's base type has the same ID;
			// Array.Find returns null when none matches.
			m_helper = new UCObjectBasedTermHelper<Catalog.BaseInventoryItem> (items, (itemType) => {return Array.Find(profile.Items.Objects, item => item.BaseItemType.ID.Equals(itemType.ID)) != null;});
		}

		public UCTermType Type {get { return UCTermType.UCTT_ITEMS;}}
		/// <summary>
		/// The term is met only when nothing is missing, so an empty item list is met. With 3 items
		/// listed and 1 owned, CurrentValue is 1 and RequiredValue is 3.
		/// </summary>
		public bool Result { get {return m_helper.m_requiredObjects.Count == 0;}}
		public int RequiredValue { get {return m_helper.m_requiredObjects.Count + m_helper.m_currentObjects.Count;}}
		public int CurrentValue { get {return m_helper.m_currentObjects.Count;}}
		public object[] RequiredObjects { get {return m_helper.m_requiredObjects.ToArray ();}}
		public object[] CurrentObjects { get {return m_helper.m_currentObjects.ToArray ();}}
		public Catalog.BaseInventoryItem[] RequiredItems { get {return (Catalog.BaseInventoryItem[])RequiredObjects;}}
		public Catalog.BaseInventoryItem[] CurrentItems { get {return (Catalog.BaseInventoryItem[])CurrentObjects;}}
	}

	//threat, which contains info, how many quests must be competed to achieve required level
	class UCTermQuests: IUCCountableTerm, IUCObjectBasedTerm {
		UCObjectBasedTermHelper<Catalog.Quest> m_helper;

		public UCTermQuests (Catalog.Quest[] quests, UserProfile.UPProfile profile) {
			// A quest counts as done when the profile's completed-quest collection contains its
			// catalog id.
			m_helper = new UCObjectBasedTermHelper<Catalog.Quest> (quests, (quest) => {return profile.QuestsCompleted.IsObjectExists(quest.XmlModel.id);});
		}

		public UCTermType Type {get { return UCTermType.UCTT_QUEST;}}
		public bool Result { get {return m_helper.m_requiredObjects.Count == 0;}}
		public int RequiredValue { get {return m_helper.m_requiredObjects.Count + m_helper.m_currentObjects.Count;}}
		public int CurrentValue { get {return m_helper.m_currentObjects.Count;}}
		public object[] RequiredObjects { get {return m_helper.m_requiredObjects.ToArray ();}}
		public object[] CurrentObjects { get {return m_helper.m_currentObjects.ToArray ();}}
		public Catalog.Quest[] RequiredQuests { get {return (Catalog.Quest[])RequiredObjects;}}
		public Catalog.Quest[] CurrentQuests { get {return (Catalog.Quest[])CurrentObjects;}}
	}

	class UCTermLevel: UCNativeTerm {
		/// <summary>
		/// Compares the profile level with the required level; for example, level 12 against 10 is
		/// stored as 10 and counts as met.
		/// </summary>
		public UCTermLevel (int requiredValue, UserProfile.UPProfile profile) :base(requiredValue, profile.Level) {}
		public override UCTermType Type { get { return UCTermType.UCTT_LEVEL;}}
	}

	class UCTermNeighboursNumber: UCNativeTerm {
		/// <summary>
		/// The neighbour count is the number of entries in the profile's friends list.
		/// </summary>
		public UCTermNeighboursNumber (int requiredValue, UserProfile.UPProfile profile) :base(requiredValue, profile.Friends.Objects.Length) {}
		public override UCTermType Type { get { return UCTermType.UCTT_NEIGHBOURSNUMBER;}}
	}

	class UCTermSponsors: IUCCountableTerm, IUCObjectBasedTerm {
		UCObjectBasedTermHelper<Catalog.Sponsor> m_helper;

		public UCTermSponsors (Catalog.Sponsor[] sponsors, UserProfile.UPProfile profile) {
			// A sponsor counts as held when the profile's sponsor collection contains its catalog
			// id.
			m_helper = new UCObjectBasedTermHelper<Catalog.Sponsor> (sponsors, (sponsor) => {return profile.Sponsors.IsObjectExists(sponsor.XmlModel.id);});
		}
		
		public UCTermType Type {get { return UCTermType.UCTT_SPONSORS;}}
		public bool Result { get {return m_helper.m_requiredObjects.Count == 0;}}
		public int RequiredValue { get {return m_helper.m_requiredObjects.Count + m_helper.m_currentObjects.Count;}}
		public int CurrentValue { get {return m_helper.m_currentObjects.Count;}}
		public object[] RequiredObjects { get {return m_helper.m_requiredObjects.ToArray ();}}
		public object[] CurrentObjects { get {return m_helper.m_currentObjects.ToArray ();}}
		public Catalog.Sponsor[] RequiredSponsors { get {return (Catalog.Sponsor[])RequiredObjects;}}
		public Catalog.Sponsor[] CurrentSponsors { get {return (Catalog.Sponsor[])CurrentObjects;}}
	}
	
	//class for checking achievables 
	class UnlockConditionChecker 
	{
		//we can work with this class statically, not making instances
		public UnlockConditionChecker () {}

		//check compex Unlock conditions, using condition from profile
		public static UnlockConditionCheckingResult[] CheckUnlockCondition (Catalog.UnlockConditionVariants variants, UserProfile.UPProfile profile) {
			// Every variant is checked, one result per variant in order.
			var res = new List<UnlockConditionCheckingResult> ();
			foreach (var variant in variants.ConditionVariants) {
				res.Add (new UnlockConditionCheckingResult (variant, profile));
			}
			return res.ToArray ();
		}
	}

	public class UnlockConditionCheckingResult {

		public UnlockConditionCheckingResult (Catalog.UnlockCondition unlockCondition, UserProfile.UPProfile profile) {
			Terms = new List<IUCTerm> ();
			// Starts true, so a condition with no terms, or only BuyForMoney terms, counts as met.
			Result = true;
			
			foreach (var term in unlockCondition.Conditions) {
				if (term is Catalog.Level) {
					var newTermLevel = new UCTermLevel (((Catalog.Level)term).Value, profile);
					// The &= keeps Result false once any term fails, yet every later term is still
					// built and added to Terms, so all per-term progress stays available.
					Result &= newTermLevel.Result;
					Terms.Add (newTermLevel);	
				} else if (term is Catalog.NeighboursNumber) {
					var newTermNeighboursNumber = new UCTermNeighboursNumber (((Catalog.NeighboursNumber)term).Value, profile);
					Result &= newTermNeighboursNumber.Result;
					Terms.Add (newTermNeighboursNumber);	
				} else if (term is Catalog.SponsortsCondition) {
					var newTermSponsors = new UCTermSponsors (((Catalog.SponsortsCondition)term).Sponsors, profile);
					Result &= newTermSponsors.Result;
					Terms.Add (newTermSponsors);
				} else if (term is Catalog.ItemsCondition) {
					var newTermItems = new UCTermItems (((Catalog.ItemsCondition)term).Items, profile);
					Result &= newTermItems.Result;
					Terms.Add (newTermItems);
				} else if (term is Catalog.QuestCondition) {
					var newTermQuests = new UCTermQuests (((Catalog.QuestCondition)term).Quests, profile);
					Result &= newTermQuests.Result;
					Terms.Add (newTermQuests);
				} else if (term is Catalog.BuyForMoney) {
					// do nothing
				} else {
					// An unrecognised term type hits this assertion and adds nothing to Terms.
					IxleNor.Debug.Assert(false, "Unexpected UnlockCondition term type: " + term.GetType());
				}
			}
		}
		
		public bool Result {get; private set;}
		/// <summary>
		/// Holds the evaluated terms in the order they appear in the condition.
		/// </summary>
		public List<IUCTerm> Terms {get; private set;}
	}

}
