namespace NetProtocol
{
    // A robbing player's card in the guild fight: last rank, looks and fight teams
    public class GetPlayerRobInfoDown
    {
        public int lastAccountRank;
        public int playerLv;
        public string playerName;
        public string guildName;
        public int playerFrame;
        public int playerIcon;
        public GuildMercenaryTeam[] teams;
    }
}
