// The guild fight's stage after its four running stages (GuildFightStatusDown.type 0-3): closed for today.
public enum ActiveStage
{
    CLOSED = 4,
}
