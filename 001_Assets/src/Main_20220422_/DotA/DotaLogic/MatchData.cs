// The record of one fight: who fought, the seed table, the heroes' starting state and the actions, effects and
// confirmed targets in frame order. Replays play it back; PVP and guild fights send it as fight_data.
public class MatchData
{
    // A hero's health and energy at the start, when they were carried over from an earlier fight.
    public class HeroOther
    {
        public short id;
        public int hp;
        public int maxHp;
        public int mp;
    }

    // One decision of the fight: an action done, effects applied, or targets confirmed.
    public class Record
    {
        public const byte ACTION = 0;
        public const byte EFFECTS = 1;
        public const byte CONFIRM_TARGETS = 2;

        public int frame;
        public byte kind;
        public short heroID;
        public byte actionIndex;
        public short[] targetIDs;
        public int magnify;
        public int randomIndex;
    }

    public byte type;
    public long atkerID;
    public bool isAtkerWin;
    public string atkerName;
    public byte atkerLevel;
    public short atkerIcon;
    public string dfserName;
    public byte dfserLevel;
    public short dfserIcon;
    public byte[] random;
    public string[] bgs;
    public HeroDynamicData[] dotaAtkData;
    public HeroDynamicData[] dotaDfsData;
    public HeroOther[] other;
    public Record[] records;
}
