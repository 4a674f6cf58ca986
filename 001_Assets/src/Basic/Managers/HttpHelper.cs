namespace Basic.Managers
{
    // Click-count beacon of the player's actions; it is logged here, nothing is sent.
    public class HttpHelper
    {
        public static void HttpRequest(int actionId, string action)
        {
            Log.Debug("HttpHelper: " + action + " " + actionId);
        }
    }
}
