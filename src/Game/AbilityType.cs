namespace Game
{
    /// <summary>
    /// Abilities a cat can inherit or pick up.
    /// </summary>
    public enum AbilityType
    {
        LargeProjectile,
        MoveSpeedBoost,
        AttackSpeedBoost,
        OrbitingProjectile,
        OneTimeShield
    }
}
