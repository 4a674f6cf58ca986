/*
 * Wires the guild feature into the PureMVC facade and removes it again. _Start registers
 * GuildProxy first, then maps notification names to five command classes, and registers
 * GuildMediator last, so the mediator's OnRegister runs once the proxy and commands exist.
 * _Dispose works in the other direction: it removes the mediator first, then the proxy, then the
 * command mappings.
 */
using Basic.Managers.Helper;

public class GuildModule : BaseModule
{
    public GuildModule()
        :base(null)
    {
    
    }

    protected override void _Start()
    {
        // Registered first so that commands and the mediator can retrieve the proxy.
        facade.RegisterProxy(new GuildProxy());

        // Many names map to the same command class, so each class receives the notification name
        // and must branch on it.
        facade.RegisterCommand(GuildNotes.GET_ALL_GUILD_LIST, typeof(GuildInfoCmd));

        facade.RegisterCommand("GUILD_FIGHT_INFO", typeof(GuildInfoCmd));
        facade.RegisterCommand("GET_GUILD_INFO", typeof(GuildInfoCmd));
        facade.RegisterCommand("GUILD_RANK", typeof(GuildInfoCmd));
        facade.RegisterCommand("GUILD_PLAYER_RANK", typeof(GuildInfoCmd));
        facade.RegisterCommand("GUILD_ACTIVITY_RANK", typeof(GuildInfoCmd));
        facade.RegisterCommand("FIGHT_STATISTICS", typeof(GuildInfoCmd));

        // Names mapped to GuildChairmanCmd in this block and below: create, notice, applicant
        // handling, member removal, manager changes and transfer.
        facade.RegisterCommand(GuildNotes.CREAT_GUILD, typeof(GuildChairmanCmd));
        facade.RegisterCommand("PUBLIC_NOTICE", typeof(GuildChairmanCmd));
        facade.RegisterCommand("GET_APPLIED_MEMBER", typeof(GuildChairmanCmd));
        facade.RegisterCommand("ADD_GUILD_MEMBERS", typeof(GuildChairmanCmd));
        facade.RegisterCommand("REFUSAL_GUILD_MEMBER", typeof(GuildChairmanCmd));

        facade.RegisterCommand("DELETE_GUILD_MEMBERS", typeof(GuildChairmanCmd));
        facade.RegisterCommand("SET_GUILD_MANAGER", typeof(GuildChairmanCmd));
        facade.RegisterCommand("CANCEL_GUILD_MANAGER", typeof(GuildChairmanCmd));
        // Names mapped to GuildUserCmd: join, cancel join, members, quit, player info, fight
        // actions, own info, fight video and fight time.
        facade.RegisterCommand("JOIN_GUILD", typeof(GuildUserCmd));

        facade.RegisterCommand("CANEL_JOIN_GUILD", typeof(GuildUserCmd));
        facade.RegisterCommand("GUILD_MEMEBERS", typeof(GuildUserCmd));
        facade.RegisterCommand("QUIT_GUILD", typeof(GuildUserCmd));

        facade.RegisterCommand("GUILD_PLAYER_INFO", typeof(GuildUserCmd));
        facade.RegisterCommand("GUILD_FIGHT_OFFENIVE", typeof(GuildUserCmd));
        facade.RegisterCommand("GUILD_ONESELF_INFO", typeof(GuildUserCmd));
        facade.RegisterCommand("TRANSFER_GUILD", typeof(GuildChairmanCmd));
        facade.RegisterCommand(GuildNotes.GUILD_FIGHT_REWARD, typeof(GuildFightRewardCmd));
        // GuildMediator also lists EXTERNAL_EXIT_DOTA, and PureMVC notifies both the command and
        // the mediator for the same notification.
        facade.RegisterCommand("EXTERNAL_EXIT_DOTA", typeof(ExitGuildFightCmd));
		facade.RegisterCommand(GuildNotes.GET_GUILD_FIGHT_VIDEO, typeof(GuildUserCmd));
        facade.RegisterCommand("GET_GUILD_FIGHT_TIME", typeof(GuildUserCmd));
        facade.RegisterCommand("SET_GUILD_APPLY_MODE", typeof(GuildInfoCmd));
        // Registered last so that OnRegister can open guild panels with the proxy and commands
        // already in place.
        facade.RegisterMediator(new GuildMediator());
    }
		
    protected override void _Dispose()
    {
        // The mediator goes first, so its OnRemove unsubscribes and restores the hidden panels
        // while the proxy is still registered.
        facade.RemoveMediator(GuildMediator.NAME);
        facade.RemoveProxy(GuildProxy.NAME);

        // Removal uses GuildNotes constants whose values equal the literal strings used at
        // registration, so each call finds its mapping.
        facade.RemoveCommand(GuildNotes.GET_ALL_GUILD_LIST);
        facade.RemoveCommand(GuildNotes.CREAT_GUILD);
        facade.RemoveCommand(GuildNotes.JOIN_GUILD);
        facade.RemoveCommand(GuildNotes.CANEL_JOIN_GUILD);

        facade.RemoveCommand(GuildNotes.PUBLIC_NOTICE);
        facade.RemoveCommand(GuildNotes.GUILD_MEMEBERS);
        facade.RemoveCommand(GuildNotes.GET_APPLIED_MEMBER);
        facade.RemoveCommand(GuildNotes.ADD_GUILD_MEMBERS);
        facade.RemoveCommand(GuildNotes.REFUSAL_GUILD_MEMBER);
        facade.RemoveCommand(GuildNotes.DELETE_GUILD_MEMBERS);
        facade.RemoveCommand(GuildNotes.QUIT_GUILD);
        facade.RemoveCommand(GuildNotes.GUILD_PLAYER_INFO);
        facade.RemoveCommand(GuildNotes.GUILD_FIGHT_INFO);
        facade.RemoveCommand(GuildNotes.GUILD_FIGHT_OFFENIVE);
        facade.RemoveCommand(GuildNotes.GUILD_ONESELF_INFO);
        facade.RemoveCommand(GuildNotes.GET_GUILD_INFO);

        // Removes the ExitGuildFightCmd mapping registered in _Start.
        facade.RemoveCommand("EXTERNAL_EXIT_DOTA");
        facade.RemoveCommand(GuildNotes.GUILD_RANK);
        facade.RemoveCommand(GuildNotes.GUILD_PLAYER_RANK);

        facade.RemoveCommand(GuildNotes.SET_GUILD_MANAGER);
        facade.RemoveCommand(GuildNotes.CANCEL_GUILD_MANAGER);
		
		facade.RemoveCommand(GuildNotes.FIGHT_STATISTICS);
        facade.RemoveCommand(GuildNotes.TRANSFER_GUILD);
        facade.RemoveCommand(GuildNotes.GET_GUILD_FIGHT_VIDEO);
        facade.RemoveCommand(GuildNotes.SET_GUILD_APPLY_MODE);
        facade.RemoveCommand(GuildNotes.GUILD_ACTIVITY_RANK);
        facade.RemoveCommand(GuildNotes.GUILD_FIGHT_REWARD);
    }
}
