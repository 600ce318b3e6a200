/*
 * Read-only view of one location feature's catalog title, description and image.
 * FishingLocationWrapper.FeatureDescriptions creates one of these for each feature.
 */
using Minigame;
using ZennoNix.Catalog;
using ZennoNix.Catalog.XMLModel;
using FishingLocationFeature = ZennoNix.Catalog.FishingLocationFeature;

namespace Minigame
{
	public class FishingLocationFeatureDescription
	{
		FishingLocationFeature m_feature;

		public FishingLocationFeatureDescription(FishingLocationFeature feature)
		{
			m_feature = feature;
		}

		public string Name
		{
			get
			{
				return m_feature.XmlModel.Title;
			}
		}

		public string Description
		{
			get
			{
				return m_feature.XmlModel.Description;
			}
		}

		public Asset Image
		{
			get
			{
				return m_feature.XmlModel.Image;
			}
		}
	}
}
