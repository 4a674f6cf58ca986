// A hero's state in the match. The files spell one state several ways; those spellings stand as aliases.
public enum HeroState
{
    Invalid = -1,
    // not in the fight yet, or back from a disabling effect: HeroAI brings it to Ready
    Idle = Invalid,
    IDLE = Invalid,
    BORN = Invalid,
    Move = 0,
    Running = Move,
    // standing in range, attacking on cooldown
    Ready = 1,
    WaitingForBattle = Ready,
    Normal = Ready,
    ATTACK = Ready,
    Standby = Ready,
    // in an action
    Attack = 2,
    InAction = Attack,
    ActionPreparing = Attack,
    SUPERACTION = Attack,
    // won: keeps the victory pose
    AttackEnd = 3,
    Victory = AttackEnd,
    AI_WIN = AttackEnd,
    Die = 4,
    Dead = Die,
    DEAD = Die,
    Death = Die,
    Died = Die,
    DIE = Die,
    dead = Die,
    Dying = Die,
    AI_DIED = Die,
    Freeze = 5,
    Frozen = Freeze,
    Forbitted = Freeze,
    Disabled = Freeze,
    Disable = Freeze,
    Exiled = 6,
    // out of play for a while (pushed back, thrown): HeroAI leaves it alone
    Inactive = 7,
    Dazed = Inactive,
    Confusion = 8,
    Battle = 10,
    AI_LOSE = 11,
}
