namespace Game
{
    /// <summary>
    /// A cat's blood type; A, B and AB give its shots a status effect, O gives none.
    /// </summary>
    public enum BloodType
    {
        A,
        B,
        AB,
        O
    }
}
