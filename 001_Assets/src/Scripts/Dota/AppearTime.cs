// The moments of a battle at which a tutorial step can show.
public enum AppearTime
{
    Begin,
    Battle1,
    Battle2,
    TurnMy0,
    TurnMy1,
    TurnEnd,
    Finished,
}
