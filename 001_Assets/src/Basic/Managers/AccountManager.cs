/*
 * Login state is kept in a lazily created singleton. Init reads the saved account and last server
 * number from PlayerPrefs, Update replaces and saves the account, and setting gameServer saves its
 * number. The other public fields are plain slots that callers fill from the server's answers.
 */
using UnityEngine;
using NetProtocol;

namespace Basic.Managers
{
    // Who is logging in: the device, the saved account, the platform answer and the chosen game server.
    public class AccountManager
    {
        // Login way sent to the server (protocol: 0 web, 1 facebook, 2 vk).
        public enum LoginWay
        {
            WEB = 0,
            FACEBOOK = 1,
            VK = 2,
            QQ_ZONE = 3,
        }

        /// <summary>
        /// PlayerPrefs keys shared by Init, Update and the gameServer setter; changing one loses
        /// what earlier runs saved.
        /// </summary>
        private const string _KEY_UDID = "account_udid";
        private const string _KEY_USER_ID = "account_userId";
        private const string _KEY_MAIL = "account_mail";
        private const string _KEY_SERVER_NO = "account_gameServerNo";

        private static AccountManager _instance;
        public static AccountManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AccountManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Null until Init or Update runs.
        /// </summary>
        private Account _account;
        private ServerList _gameServer;
        private short _gameServerNo;

        // From the server list answer (10003).
        public long mainPlatformId;
        public string mainUserId;
        public string gameTick;
        public int serverTimeSinceLogin;
        public byte fbBinded;
        public long BindedPlatformId;
        public string BindedUserId;

        public PlatformQzoneLoginUp QzoneUrlInfo;

        public Account account
        {
            get { return _account; }
        }

        public string UDID
        {
            get { return SystemInfo.deviceUniqueIdentifier; }
        }

        public string devicesInfo
        {
            get { return SystemInfo.deviceModel; }
        }

        // The server last entered on this device (0: none yet).
        public short gameServerNo
        {
            get { return _gameServerNo; }
        }

        public ServerList gameServer
        {
            get { return _gameServer; }
            set
            {
                // Setting null clears the server but keeps the last number, both in memory and in
                // PlayerPrefs.
                _gameServer = value;
                if (value != null)
                {
                    _gameServerNo = value.serverNo;
                    PlayerPrefs.SetInt(_KEY_SERVER_NO, value.serverNo);
                    PlayerPrefs.Save();
                }
            }
        }

        // Reads the saved account and last server.
        public void Init()
        {
            _account = new Account();
            // With no saved udid the device id is used; an empty saved udid is read back as empty.
            _account.udid = PlayerPrefs.GetString(_KEY_UDID, UDID);
            // userId is stored as text because PlayerPrefs ints are 32-bit and userId is a long;
            // text that does not parse leaves 0.
            long.TryParse(PlayerPrefs.GetString(_KEY_USER_ID, "0"), out _account.userId);
            _account.mail = PlayerPrefs.GetString(_KEY_MAIL, string.Empty);
            // Without a saved number the server number is 0, meaning none entered yet.
            _gameServerNo = PlayerPrefs.HasKey(_KEY_SERVER_NO) ? (short)PlayerPrefs.GetInt(_KEY_SERVER_NO) : (short)0;
        }

        // Keeps and saves the account.
        public void Update(Account value)
        {
            _account = value;
            // A null udid or mail is saved as empty text, which Init then reads back as empty.
            PlayerPrefs.SetString(_KEY_UDID, value.udid ?? string.Empty);
            PlayerPrefs.SetString(_KEY_USER_ID, value.userId.ToString());
            PlayerPrefs.SetString(_KEY_MAIL, value.mail ?? string.Empty);
            PlayerPrefs.Save();
        }
    }
}
