/*
 * Read-only 2D point whose X and Y are read from the XML model on each access rather than copied.
 */
namespace ZennoNix.Catalog
{
	using XmlModel = ZennoNix.Catalog.XMLModel.Position;

	public class Position
	{
		public Position (XmlModel xmlModel)
		{
			XmlModel = xmlModel;
		}

		public XmlModel XmlModel { get; private set; }

		public float X { get { return XmlModel.X; } }
		
		public float Y { get { return XmlModel.Y; } }

		public override string ToString ()
		{
			return X + "/" + Y;
		}
	}
}
