/*
 * Orders fish species in ascending order by the product of their weight distribution shape and
 * scale. FishInstance uses the same product as the base of its trophy threshold.
 */
using System;
using System.Collections.Generic;

namespace Minigame
{
	using Catalog = ZennoNix.Catalog;

	public class SpecieWeightMeanComparator : IComparer<Catalog.FishSpecies>
	{
		public SpecieWeightMeanComparator()
		{
		}


		/// <summary>
		/// Compare is implemented explicitly, so it can only be called through an IComparer
		/// reference, such as one passed to a sort.
		/// </summary>
		int IComparer<Catalog.FishSpecies>.Compare(Catalog.FishSpecies x, Catalog.FishSpecies y)
		{
			return (x.XmlModel.WeightDistribution.Shape * x.XmlModel.WeightDistribution.Scale).CompareTo(y.XmlModel.WeightDistribution.Shape * y.XmlModel.WeightDistribution.Scale);
		}
	}
}
