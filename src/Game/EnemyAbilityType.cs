namespace Game
{
    /// <summary>
    /// The five enemy kinds; each has its own ability that decides how it moves.
    /// </summary>
    public enum EnemyAbilityType
    {
        MeleeAttack,
        MiddleAttack,
        FlyAttack,
        TankAttack,
        FastAttack
    }
}
