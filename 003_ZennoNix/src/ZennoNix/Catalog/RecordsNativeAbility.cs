/*
 * Turns a building's XML records-unlock entries into Record objects, one per XML record in the
 * same order. Each Record copies the duration and picks its Term from the runtime type of the XML
 * term item, so adding a term kind needs a new enum value and a new branch here.
 */
using System;
using ZennoNix.Catalog.XMLModel;
using System.Linq;

namespace ZennoNix.Catalog
{  
    internal class Record
    {
        public enum RecordTerm
        {
            MaximumFishWeight,
            TotalFishWeight
        }
            
        public Record(BuildingRecordsUnlockRecord xmlModel)
        {
            Duration = xmlModel.Duration;

            // Exact type comparison: a subclass of either term type matches neither branch.
            if (xmlModel.Term.Item.GetType() == typeof(BuildingRecordsUnlockRecordTermMaximumFishWeight))
            {
                Term = RecordTerm.MaximumFishWeight;
            } 
            else if (xmlModel.Term.Item.GetType() == typeof(BuildingRecordsUnlockRecordTermTotalFishWeight))
            {
                Term = RecordTerm.TotalFishWeight;
            }
            else
            {
                // Any other type leaves Term at its default value, MaximumFishWeight.
                IxleNor.Debug.Assert(true, "Unexpected record term type: " + xmlModel.Term.Item.GetType());
            }
        }

        public Single Duration { get; private set; }

        public RecordTerm Term { get; private set; }

        public override string ToString()
        {
            return Term + "/" + Duration;
        }
    }

    internal class RecordsUnlock
    {
        public RecordsUnlock(BuildingRecordsUnlock xmlModel)
        {
            Records = Array.ConvertAll(xmlModel.Record, delegate(BuildingRecordsUnlockRecord item)
                {
                    return new Record(item);
                });
        }

        public Record[] Records { get; private set; }

        public override string ToString()
        {
            // Example with two records of durations 5 and 10: "Records:
            // \n\tMaximumFishWeight/5\n\tTotalFishWeight/10".
            return Records.Aggregate("Records: ", (current, item) => current + ("\n\t" + item));
        }
    }
}
