/*
 * Wraps one client type entry from the catalog XML. The constructor checks its image paths, and a
 * later SetCrossReferences call turns its XML reward and optional event list into Reward objects.
 * ToString relies on that later call having run.
 */
using System;
using System.Linq;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class ClientType
    {
        public ClientType(ZennoNix.Catalog.XMLModel.ClientType xmlModel) {
            XmlModel = xmlModel;
			// A null path passes; a path with a backslash fails the check. Image and
			// AttractionLevelPicture must exist themselves, or reading Path throws.
			IxleNor.Debug.Assert(XmlModel.Image.Path == null || XmlModel.Image.Path.Contains("\\") == false, "Invalid image url");
			IxleNor.Debug.Assert(XmlModel.AttractionLevelPicture.Path == null || XmlModel.AttractionLevelPicture.Path.Contains("\\") == false, "Invalid image url");
        }

        public ZennoNix.Catalog.XMLModel.ClientType XmlModel { get; private set; }
        public Reward[] PossibleEvents { get; private set; }
        public Reward Reward { get; private set; }

        /// <summary>
        /// This must run before ToString: until then Reward is null, and ToString reads
        /// Reward.XmlModel.
        /// </summary>
        public void SetCrossReferences()
        {
            Reward = new Reward(XmlModel.Reward);
            if (XmlModel.PossibleEvents == null || XmlModel.PossibleEvents.Reward == null)
            {
                // An absent list becomes an empty array, so ToString's Aggregate and other callers
                // can iterate without a null check.
                PossibleEvents = new Reward[0];
            }
            else
            {
                PossibleEvents = Array.ConvertAll(XmlModel.PossibleEvents.Reward, reward =>
                {
                    return new Reward(reward);
                });
            }
        }

        public override string ToString()
        {
            var str = (XmlModel.id +
                      "\n\tIncomeCoins: " + Reward.XmlModel.Coins +
                      "\n\tMinimumAttraction: " + XmlModel.MinimumAttraction +
                      "\n\tNumberCoefficient: " + XmlModel.NumberCoefficient +
                      "\n\tEventChance: " + XmlModel.EventChance +
                      "\n\tPossibleEvents:");
            // Each event is appended on its own indented line. With two events the output ends
            // "PossibleEvents:\n\t\t<event1>\n\t\t<event2>".
            return PossibleEvents.Aggregate(str, (current, item) => current + "\n\t\t" + item);
        }
    }
}
