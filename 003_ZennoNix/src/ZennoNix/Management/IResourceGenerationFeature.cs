namespace ZennoNix.Management
{
    /// <summary>
    /// A feature that produces something the player collects by clicking the building once its
    /// timer is ready.
    /// </summary>
    public interface IResourceGenerationFeature
    {
        ResourceGenerationTimer Timer { get; }

        /// <summary>
        /// Gives the produced resources to the player and starts the next period. Returns false
        /// when nothing was given.
        /// </summary>
        bool GatherResources();
    }
}
