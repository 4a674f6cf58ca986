using System.Collections.Generic;

namespace Basic.Managers
{
    // The text table (OT_<LANGUAGE>): one "key=value" a line, "#" starts a comment line,
    // "\n" in a value is a line break, "{0}", "{1}"... are replaced by the arguments.
    public class OTManager : IOTManager
    {
        private static OTManager _instance;
        public static OTManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new OTManager();
                }
                return _instance;
            }
        }

        private readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

        public static string Get(string key, params string[] args)
        {
            return instance.GetOT(key, args);
        }

        // Adds the texts of a table; a key given again takes the new text.
        public void AddOT(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.TrimEnd('\r');
                int eq = line.IndexOf('=');
                if (line.TrimStart().StartsWith("#") || eq <= 0)
                {
                    continue;
                }
                _texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
            }
        }

        // The text of the key with its arguments put in; an unknown key gives the key itself.
        public string GetOT(string key, string[] args)
        {
            string text;
            if (key == null || !_texts.TryGetValue(key, out text))
            {
                return key;
            }
            if (args != null)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    text = text.Replace("{" + i + "}", args[i]);
                }
            }
            return text;
        }
    }
}
