/*
 * Wraps a raw JMFishingLocation, resolving its catalog FishingLocation and building a
 * WorkingFishFood collection over the raw working_fish_food list; both constructors end in Init,
 * which does this setup.
 */
using System.Collections.Generic;
using ZennoNix.UserProfile.JSONModel;
using IxleNor;

namespace ZennoNix.UserProfile {
public class UPFishingLocation {
	
	public UPFishingLocation(JMFishingLocation fishingLocationRaw) {
		FishingLocationRaw = fishingLocationRaw;
		Init();
	}

	public UPFishingLocation(Catalog.FishingLocation fishingLocation) {
		FishingLocationRaw = new JMFishingLocation(fishingLocation.XmlModel.id);
		Init();
	}

	void Init() {
		FishingLocation = Catalog.CatalogManager.Shared.FishingLocationsManager.GetFishingLocation(this.FishingLocationRaw.id);
		// The collection receives wrappers made from the raw list plus the raw list itself, with
		// selectors giving each wrapper's raw object and its id, the fish food's catalog id.
		this.WorkingFishFood = new UPIdentifiedCollection<UPWorkingFishFood, JMWorkingFishFood, string>(
			new List<UPWorkingFishFood>(this.FishingLocationRaw.working_fish_food.ConvertAll<UPWorkingFishFood>(x => new UPWorkingFishFood(x))),
			this.FishingLocationRaw.working_fish_food,
			x => x.WorkingFishFoodRaw,
			x => x.FishFood.XmlModel.id
			);

	}

	public JMFishingLocation FishingLocationRaw { get; private set; }
	public Catalog.FishingLocation FishingLocation { get; private set; }
	public UPIdentifiedCollection<UPWorkingFishFood, JMWorkingFishFood, string> WorkingFishFood { get; private set; }
}
}
