// Stand-in for the game's own assembly (namespaces RoR2 and RoR2.UI): its string table, chat,
// item catalog, inventory and HUD, as far as the plug-in and the example host reach them. The
// hooked methods run through the hook chains in Hooks.cs, whoever calls them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RoR2
{
    public class Language
    {
        private readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public static Language currentLanguage { get; } = new Language();

        public void SetStringByToken(string token, string localizedString)
        {
            On.RoR2.Language.Chain((self, key, text) => self.strings[key] = text)(this, token, localizedString);
        }

        /// <summary>
        /// The text registered through LanguageAPI, else the current language's, else the token.
        /// </summary>
        public static string GetString(string token)
        {
            string text;
            if (R2API.LanguageAPI.values.TryGetValue(token, out text) || currentLanguage.strings.TryGetValue(token, out text))
            {
                return text;
            }
            return token;
        }
    }

    public static class Chat
    {
        private static readonly List<string> messages = new List<string>();

        /// <summary>
        /// Every line added to this peer's chat, oldest first.
        /// </summary>
        public static IReadOnlyList<string> log => messages;

        public static void AddMessage(string message)
        {
            On.RoR2.Chat.Chain(messages.Add)(message);
        }

        /// <summary>
        /// Delivers the message to every peer; here, to this one.
        /// </summary>
        public static void SendBroadcastChat(SimpleChatMessage message)
        {
            AddMessage(message.ConstructChatString());
        }

        public class SimpleChatMessage
        {
            public string baseToken;

            public string ConstructChatString()
            {
                return Language.GetString(baseToken);
            }
        }
    }

    public enum ItemIndex
    {
        None = -1
    }

    public enum ItemTier
    {
        Tier1,
        Tier2,
        Lunar
    }

    public class ItemDef
    {
        public string name;
        public ItemIndex itemIndex;
        public string nameToken;
        public string descriptionToken;
        public ItemTier tier;
        public ItemTier deprecatedTier;

        internal ItemDef(int index, string name, ItemTier tier)
        {
            this.name = name;
            itemIndex = (ItemIndex)index;
            nameToken = "ITEM_" + name.ToUpperInvariant() + "_NAME";
            descriptionToken = "ITEM_" + name.ToUpperInvariant() + "_DESC";
            this.tier = tier;
            deprecatedTier = tier;
        }
    }

    public static class RoR2Content
    {
        public static class Items
        {
            public static readonly ItemDef PersonalShield = new ItemDef(0, "PersonalShield", ItemTier.Tier2);
            public static readonly ItemDef Syringe = new ItemDef(1, "Syringe", ItemTier.Tier1);
            public static readonly ItemDef LunarDagger = new ItemDef(2, "LunarDagger", ItemTier.Lunar);
            public static readonly ItemDef ShieldOnly = new ItemDef(3, "ShieldOnly", ItemTier.Lunar);
        }
    }

    public static class ItemCatalog
    {
        private static readonly ItemDef[] itemDefs = { RoR2Content.Items.PersonalShield, RoR2Content.Items.Syringe, RoR2Content.Items.LunarDagger, RoR2Content.Items.ShieldOnly };

        public static ItemDef GetItemDef(ItemIndex itemIndex)
        {
            return itemDefs.ElementAtOrDefault((int)itemIndex);
        }

        /// <summary>
        /// The index of the item with this name, or ItemIndex.None.
        /// </summary>
        public static ItemIndex FindItemIndex(string name)
        {
            return itemDefs.FirstOrDefault(itemDef => itemDef.name == name)?.itemIndex ?? ItemIndex.None;
        }
    }

    public class Inventory : MonoBehaviour
    {
        private readonly Dictionary<ItemIndex, int> counts = new Dictionary<ItemIndex, int>();

        public int GetItemCount(ItemIndex itemIndex)
        {
            int count;
            counts.TryGetValue(itemIndex, out count);
            return count;
        }

        public void GiveItem(ItemIndex itemIndex, int count = 1)
        {
            On.RoR2.Inventory.GiveItemChain((self, index, amount) => self.counts[index] = self.GetItemCount(index) + amount)(this, itemIndex, count);
        }

        public void RemoveItem(ItemIndex itemIndex, int count = 1)
        {
            On.RoR2.Inventory.RemoveItemChain((self, index, amount) => self.counts[index] = System.Math.Max(0, self.GetItemCount(index) - amount))(this, itemIndex, count);
        }
    }
}

namespace RoR2.UI
{
    public class HUD : MonoBehaviour
    {
        /// <summary>
        /// The game builds the HUD's children here; the host builds them before adding the HUD.
        /// </summary>
        private void Awake()
        {
            On.RoR2.UI.HUD.Chain(self => { })(this);
        }
    }
}
