namespace Game
{
    /// <summary>
    /// Kinds of damage a projectile or a status effect deals.
    /// </summary>
    public enum DamageType
    {
        Physical,
        Fire,
        Ice,
        Water
    }
}
