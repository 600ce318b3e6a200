namespace iGUI
{
    /// <summary>
    /// The game's currencies and resources, as prices, rewards and labels show them.
    /// </summary>
    public enum Currency
    {
        Coins,
        Money,
        Experience,
        Reputation,
        Invitation,
        Attraction,
        Energy,
        Stamina
    }
}
