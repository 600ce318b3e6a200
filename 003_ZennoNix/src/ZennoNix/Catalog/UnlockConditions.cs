/*
 * Defines unlock-condition building blocks. Three list types (items, quests, sponsors) resolve XML
 * links through CatalogManager.Shared, and single-value terms are built on NativeTerm<T>. The list
 * types resolve their links in their constructors, so they can only be created once the inventory,
 * quests and sponsors managers exist. Each type overrides ToString for display, and the list types
 * print one entry per line.
 */
using System;
using System.Linq;
using ZennoNix.Catalog.XMLModel;
using UnlockConditionItemsItemLink = ZennoNix.Catalog.XMLModel.UnlockConditionItemsItemLink;
using UnlockConditionQuestQuestLink = ZennoNix.Catalog.XMLModel.UnlockConditionQuestQuestLink;

namespace ZennoNix.Catalog
{
    public class ItemsCondition
    {
        public ItemsCondition(XMLModel.UnlockConditionItems xmlModel)
        {
            // Each element must be an UnlockConditionItemsItemLink. Any other type yields null
            // from the as cast, and reading id from it then throws NullReferenceException.
            Items = Array.ConvertAll(xmlModel.ItemLink, item => CatalogManager.Shared.InventoryManager.GetItem((item as UnlockConditionItemsItemLink).id));
        }

        public BaseInventoryItem[] Items { get; private set; }


        public override string ToString()
        {
            // Appends each Title followed by a newline; an empty list gives an empty string.
            return Items.Aggregate(string.Empty, (current, obj) => current + (obj.Title + "\n"));
        }
    }

    public class Level : NativeTerm<int>
    {
        public Level(int val) : base(val)
        {
        }

        public override string ToString()
        {
            return "Level: " + Value;
        }
    }

    public class AskFriend : NativeTerm<int>
    {
        public AskFriend(int val) : base(val)
        {
        }

        public override string ToString()
        {
            return "AskFriend: " + Value;
        }
    }

    /// <summary>
    /// The only term here that holds a float value.
    /// </summary>
    public class BuyForMoney : NativeTerm<float>
    {
        public BuyForMoney(float val) : base(val)
        {
        }

        public override string ToString()
        {
            return "BuyForMoney: " + Value;
        }
    }

    /// <summary>
    /// Base class for conditions that carry a single value. Value is set once, in the constructor.
    /// </summary>
    public class NativeTerm<T>
    {
        public NativeTerm(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }

    public class NeighboursNumber : NativeTerm<int>
    {
        public NeighboursNumber(int val) : base(val)
        {
        }

        public override string ToString()
        {
            return "NeighboursNumber: " + Value;
        }
    }

    public class QuestCondition
    {
        public QuestCondition(XMLModel.UnlockConditionQuest xmlModel)
        {
            // A null QuestLink array gives an empty Quests array, so ToString then returns an
            // empty string.
            Quests = xmlModel.QuestLink != null
                         ? Array.ConvertAll(xmlModel.QuestLink, item => CatalogManager.Shared.QuestsCatalogManager.GetQuest(item.id))
                         : new Quest[] {};
        }

        public Quest[] Quests { get; private set; }

        public override string ToString()
        {
            return Quests.Aggregate(string.Empty, (current, obj) => current + (obj.XmlModel.Name + "\n"));
        }
    }

    public class SponsortsCondition
    {
        public SponsortsCondition(XMLModel.UnlockConditionSponsors xmlModel)
        {
            // SponsorLink must not be null, because Array.ConvertAll throws ArgumentNullException
            // on a null array.
            Sponsors = Array.ConvertAll(xmlModel.SponsorLink,
                sponsor => CatalogManager.Shared.SponsorsManager.GetSponsor(sponsor.id));
        }

        public Sponsor[] Sponsors { get; private set; }

        public override string ToString()
        {
            // Each sponsor adds its ToShortString lines plus a newline.
            return Sponsors.Aggregate(string.Empty, (current, obj) => current + (obj.ToShortString() + "\n"));
        }
    }
}
