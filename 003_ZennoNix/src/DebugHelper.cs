/*
 * Provides debug helpers. One builds a fully populated sample user profile from fixed values and
 * catalog entries. The other renders any object graph as indented text by reflection.
 * MakeDebugProfile reads item, building and slot definitions through CatalogManager.Shared, so the
 * catalog must be loaded before it is called. TraceObject walks fields and array elements
 * recursively. It shares one set of the objects on the current path to stop cycles, and an
 * optional depth stops deep graphs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using log4net;
using ZennoNix.Catalog;
using ZennoNix.Catalog.XMLModel;
using ZennoNix.UserProfile;

public class DebugHelper
{
    public static UPUser MakeDebugProfile()
    {
        // Apart from the MainTimer.Now stamps, every value below is a literal or a fixed catalog
        // id, so repeated calls build equal profiles.
        String profileUserID = "fbk100000000000001";

        UPUser user = new UPUser(profileUserID);
        user.Profile.Name = "Bob";
        // ParseExact throws FormatException if the literal does not match
        // UPConstants.ISODateFormatter, and InvariantCulture keeps the parse independent of the
        // device locale.
        user.Profile.LastPlant = DateTime.ParseExact("2008-12-28T01:02:03", UPConstants.ISODateFormatter, System.Globalization.CultureInfo.InvariantCulture);
        user.Profile.LastClient = DateTime.ParseExact("2009-02-08T11:12:13", UPConstants.ISODateFormatter, System.Globalization.CultureInfo.InvariantCulture);
        // LastFriendActionTime and Stamina.LastTime come from MainTimer.Now, while LastPlant,
        // LastClient and Energy.LastTime are fixed past dates, so energy and stamina start with
        // different elapsed times.
        user.Profile.LastFriendActionTime = MainTimer.Now;
        user.Profile.Coins = 1;
        user.Profile.Experience = 2;
        user.Profile.Level = 1;        
        user.Profile.Money = 4;
        user.Profile.Energy.Current = 10;
        user.Profile.Energy.LastTime = DateTime.ParseExact("2008-12-28T01:02:03", UPConstants.ISODateFormatter, System.Globalization.CultureInfo.InvariantCulture);
        user.Profile.Stamina.Current = 5;
        user.Profile.Stamina.LastTime = MainTimer.Now;
        
        // Each catalog definition is looked up by its id and wrapped in a profile item before
        // being added to Items.
        UPRod defaultRod = new UPRod(CatalogManager.Shared.InventoryManager.GetRod("inv.rod.uLightBasic"), false);
        user.Profile.Items.AddObject(defaultRod);

        UPReelAndLine defaultReel = new UPReelAndLine(CatalogManager.Shared.InventoryManager.GetReelAndLine("inv.reel.uLightSponsorStandard"), false);
        user.Profile.Items.AddObject(defaultReel);
   
        UPLure defaultLure = new UPLure(CatalogManager.Shared.InventoryManager.GetLure("inv.lure.softPlasticLure"), 2);
        user.Profile.Items.AddObject(defaultLure);

        UPBaits defaultBaits = new UPBaits(CatalogManager.Shared.InventoryManager.GetBaits("inv.baits.nightcrawlers"), 34);
        user.Profile.Items.AddObject(defaultBaits);

        // Fish food gets its amount through the property after construction, unlike the lure and
        // baits, which take a second constructor argument.
        UPFishFood upFishFoodBreadChum = new UPFishFood(CatalogManager.Shared.InventoryManager.GetFishFood("inv.fishfood.breadChum"));
        upFishFoodBreadChum.Amount = 3;
        user.Profile.Items.AddObject(upFishFoodBreadChum);

        UPFishFood upFishFoodWormChum = new UPFishFood(CatalogManager.Shared.InventoryManager.GetFishFood("inv.fishfood.wormChum"));
        upFishFoodWormChum.Amount = 3;
        user.Profile.Items.AddObject(upFishFoodWormChum);

        UPCloth sponsorCloth = new UPCloth(CatalogManager.Shared.InventoryManager.GetCloth("inv.cloth.tShirtSponsor"));
        user.Profile.Items.AddObject(sponsorCloth);

        UPSupport upSupportUmbrella = new UPSupport(CatalogManager.Shared.InventoryManager.GetSupport("inv.support.umbrella"));
        user.Profile.Items.AddObject(upSupportUmbrella);

        UPSupport upSupportWarmFleece = new UPSupport(CatalogManager.Shared.InventoryManager.GetSupport("inv.support.warmFleece"));
        user.Profile.Items.AddObject(upSupportWarmFleece);

        UPSupport upSupportWarmCoat = new UPSupport(CatalogManager.Shared.InventoryManager.GetSupport("inv.support.warmCoat"));
        user.Profile.Items.AddObject(upSupportWarmCoat);

        UPSupport upSupportBasicRepellent = new UPSupport(CatalogManager.Shared.InventoryManager.GetSupport("inv.support.basicRepellent"));
        user.Profile.Items.AddObject(upSupportBasicRepellent);

        UPSupport upSupportAdvancedRepellent = new UPSupport(CatalogManager.Shared.InventoryManager.GetSupport("inv.support.advancedRepellent"));
        user.Profile.Items.AddObject(upSupportAdvancedRepellent);

        // Five friend entries with distinct UserIds and varied level, attraction and action
        // counts.
        user.Profile.Friends.AddObject(new UPFriend()
        {
            UserId = "debug1",
            Name = "Bill",
            Level = 7,
            Attraction = 5,

            GiftActions = 0,
            HelpActions = 2,
            VisitorActions = 0
        });

        user.Profile.Friends.AddObject(new UPFriend()
        {
            UserId = "debug2",
            Name = "Bob",
            Level = 2,
            Attraction = 3,

            GiftActions = 1,
            HelpActions = 1,
            VisitorActions = 1
        });

        user.Profile.Friends.AddObject(new UPFriend()
        {
            UserId = "debug3",
            Name = "Charlie",
            Level = 1,
            Attraction = 1,

            GiftActions = 1,
            HelpActions = 3,
            VisitorActions = 0
        });

        user.Profile.Friends.AddObject(new UPFriend()
        {
            UserId = "debug4",
            Name = "Alexander of Bobruisk",
            Level = 25,
            Attraction = 59,

            GiftActions = 0,
            HelpActions = 0,
            VisitorActions = 1
        });

        user.Profile.Friends.AddObject(new UPFriend()
        {
            UserId = "debug5",
            Name = "John",
            Level = 10,
            Attraction = 12,

            GiftActions = 1,
            HelpActions = 2,
            VisitorActions = 1
        });

        UPFishFinder fishFinder = new UPFishFinder(CatalogManager.Shared.InventoryManager.GetFishFinder("inv.fishfinder.basic"), 1);
        user.Profile.Items.AddObject(fishFinder);

        // The equipped slots are given the same variables that were added to Items above, not
        // newly created items.
        user.Profile.EquippedItems.Rod = defaultRod;
        user.Profile.EquippedItems.Reel = defaultReel;
        user.Profile.EquippedItems.Lure = defaultLure;
        user.Profile.EquippedItems.FishFinder = fishFinder;

        // The building is placed in slot 2 of the shared field map, with MainTimer.Now as its
        // third constructor argument.
        UPBuilding upBuilding = new UPBuilding(CatalogManager.Shared.BuildingManager.GetBuilding("building.lostAndFound"), CatalogManager.Shared.PlayerSiteManager.FieldMap.GetBuildingSlot(2), MainTimer.Now);
        user.Profile.Field.Buildings.AddObject(upBuilding);

        return user;
    }

    // Print contents of specified object by formula:
    // trace(obj) = obj.ToString() + variables [with the same result as trace(variable)]
    // traceArray(obj) = obj.ToString() + elements[with the same result as trace(element)]
    // Cut graphs recursion with the specified depth. All dublicating trace() calling for reference-type values are ignored.
    public static string TraceObject(object obj)
    {
        // A depth of -1 means no limit: each level subtracts one, so the value runs -2, -3, … and
        // never reaches the 0 that stops recursion.
        return TraceObjectInternal(obj, string.Empty, -1, new HashSet<object>());
    }

    public static string TraceObject(object obj, int depth)
    {
        // Zero is allowed and prints a non-primitive object only through its ToString(). Negative
        // values are rejected here; unlimited tracing comes only from the overload without depth.
        if (depth < 0)
        {
            throw new ArgumentException("Depth should be >= 0");
        }
        return TraceObjectInternal(obj, string.Empty, depth, new HashSet<object>());
    }

    /// <summary>
    /// linePrefix grows by one tab per level to indent nested output, and processingObjects holds
    /// the objects on the current recursion path.
    /// </summary>
    static string TraceObjectInternal(object obj, string linePrefix, int depth, HashSet<object> processingObjects)
    {            
        if (obj == null)
        {
            return "null";
        }                

        Type t = obj.GetType();
        // Primitives and strings are returned before the depth and cycle checks, so they print
        // even at depth 0 and never enter processingObjects. Other value types such as DateTime or
        // enums fall through to the field dump.
        if(t.IsPrimitive || t == typeof(string))
        {
            return obj.ToString();
        }

        // HashSet uses the objects' own Equals and GetHashCode, so a distinct object that compares
        // equal to one on the path is also reported as a cycle.
        if (processingObjects.Contains(obj))
        {
            return "...(cyclic link)...";
        }

        processingObjects.Add(obj);

        StringBuilder sb = new StringBuilder();        
        // At depth 0 the object is shown only by its ToString(). For example, TraceObject(x, 1)
        // lists x's fields, and each non-primitive field value is printed by its ToString().
        if(depth == 0)
        {            
            sb.Append(obj.ToString());
        }
        else if (t.IsArray)
        {
            System.Array array = obj as System.Array;
            int i = 0;
            // Output is "(n elements)" followed by one line per element of the form prefix, index,
            // ") ", value, with nested values indented one more tab.
            sb.Append(string.Format("({0} elements)", array.Length));
            // Enumerating a System.Array visits every element, multi-dimensional ones included,
            // with one running index i.
            foreach (object element in array)
            {                
                sb.Append(string.Format("\n{0}{1}) {2}", linePrefix, i.ToString(), TraceObjectInternal(element, linePrefix + "\t", depth - 1, processingObjects)));
                ++i;
            }
        }
        else
        {
            FieldInfo[] fields = t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            // A type without instance fields falls back to ToString().
            if(fields.Length == 0)
            {
                sb.Append(obj.ToString());
            }
            else
            {
                foreach(FieldInfo f in fields)
                {
                    // Each field line reads prefix, name, [FieldType], "=", value; an int field
                    // count holding 3 gives "count [System.Int32] = 3".
                    sb.Append(string.Format("\n{0}{1} [{2}] = {3}", linePrefix, f.Name, f.FieldType.ToString(), TraceObjectInternal(f.GetValue(obj), linePrefix + "\t", depth - 1, processingObjects)));
                }
            }
        }

        // Removing the object after tracing means only a link back to an object still being traced
        // is cut; an object reached along two separate branches is printed in full both times.
        processingObjects.Remove(obj);

        return sb.ToString();
    }
}
