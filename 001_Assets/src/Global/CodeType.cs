namespace Global
{
    // The code that the code panel redeems: an invitation code (25000) or a gift code (13106).
    public enum CodeType
    {
        /// <summary>
        /// Invitation is 0 and Exchange is 1, as the members' order gives.
        /// </summary>
        Invitation,
        Exchange
    }
}
