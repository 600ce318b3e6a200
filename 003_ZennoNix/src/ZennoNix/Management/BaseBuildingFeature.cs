namespace ZennoNix.Management
{
    /// <summary>
    /// Something a placed building does because of its catalog abilities. MOBuilding creates its
    /// features in Start and calls Update on each of them once a frame.
    /// </summary>
    public abstract class BaseBuildingFeature
    {
        protected BaseBuildingFeature(MOBuilding building, SiteViewController siteView)
        {
            Building = building;
            SiteView = siteView;
        }

        protected MOBuilding Building { get; private set; }

        /// <summary>
        /// Where the feature shows its flying texts.
        /// </summary>
        protected SiteViewController SiteView { get; private set; }

        public virtual void Update()
        {
        }
    }
}
