/// <summary>
/// Runs for both requests that NewActivityModule maps to it. It fetches the proxy, then either asks
/// for the activity list or, for CLAIM_REWARDS, reads the body as an int array of activity id then
/// tier progress and forwards both values.
/// </summary>
public class NewActivityCmd:PureMVC.Patterns.SimpleCommand
{
    public NewActivityCmd() { }
    public override void Execute(PureMVC.Interfaces.INotification notification)
    {
        NewActivityProxy proxy = Facade.RetrieveProxy(NewActivityProxy.NAME) as NewActivityProxy;

        switch (notification.Name)
        {
            case NewActivityNotes.GET_NEW_ACTIVITY_LIST:
                proxy.RequestNewActivityList();
                break;
            case NewActivityNotes.CLAIM_REWARDS:
                int[] rewards = notification.Body as int[];
                proxy.RequestClaimRewards(rewards[0], rewards[1]);
                break;
        }

    }
}
