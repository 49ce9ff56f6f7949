// Stand-in for the mod library's language module (R2API.LanguageAPI): text registered here
// is what RoR2.Language.GetString returns for the token, before the game's own text.
using System.Collections.Generic;

namespace R2API
{
    public static class LanguageAPI
    {
        internal static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        /// <summary>
        /// Registers value for key. For a key added again, the later value stands.
        /// </summary>
        public static void Add(string key, string value)
        {
            values[key] = value;
        }
    }
}
