using PersonalShieldGenerator;
using RoR2;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

namespace PersonalShieldGenerator.Tests
{
    /// <summary>
    /// Loads the plug-in once, as the example host does: its hooks are static, as in the game.
    /// </summary>
    public class LoadedPlugin
    {
        /// <summary>
        /// Shared by every test, so item counts build up across tests in whatever order they run.
        /// </summary>
        public readonly Inventory inventory;

        public LoadedPlugin()
        {
            NetworkServer.active = true;
            new GameObject().AddComponent<Main>();
            inventory = new GameObject().AddComponent<Inventory>();
        }
    }

    public class MainTests : IClassFixture<LoadedPlugin>
    {
        /// <summary>
        /// Taunt lines are checked by shape only: the whole line is one style=cdeath span whose
        /// text holds no '&lt;'.
        /// </summary>
        private const string Taunt = "^<style=cdeath>[^<]+</style>$";
        private readonly Inventory inventory;

        public MainTests(LoadedPlugin plugin)
        {
            inventory = plugin.inventory;
        }

        private static List<string> ChatLinesDuring(Action play)
        {
            // Skip(before) is correct because the log only grows and lines are appended in order.
            int before = Chat.log.Count;
            play();
            return Chat.log.Skip(before).ToList();
        }

        private static string SetAndShow(string text)
        {
            // Each call overwrites the same token. GetString checks LanguageAPI first, so this
            // token must not be registered there.
            Language.currentLanguage.SetStringByToken("TEST_TOKEN", text);
            return Language.GetString("TEST_TOKEN");
        }

        [Fact]
        public void StartRegistersTheReplacementText()
        {
            // Text registered at load wins over the game table, and the 2P death quote must read
            // the same as the single-player one.
            Assert.Equal("{0} currency", Language.GetString("COST_MONEY_FORMAT"));
            Assert.Equal("deplorable slanderer", Language.GetString("PLAYER_DEATH_QUOTE_5"));
            Assert.Equal(Language.GetString("PLAYER_DEATH_QUOTE_5"), Language.GetString("PLAYER_DEATH_QUOTE_5_2P"));
        }

        [Fact]
        public void GameStringsAreRewrittenUnlessTheyStartWithARichTextTag()
        {
            Assert.Equal("yuo cannot perish", SetAndShow("You can't die!"));
            // A game string that starts with a rich-text tag is left whole, while the chat test
            // below rewrites styled lines too: "<style=cDeath>You died.</style>" becomes
            // "<style=cdeath>yuo died</style>".
            Assert.Equal("<style=cIsDamage>Soldier's Syringe</style>", SetAndShow("<style=cIsDamage>Soldier's Syringe</style>"));
        }

        [Fact]
        public void ChatLinesAreRewrittenStyledOnesToo()
        {
            Assert.Equal(new[] { "thatis a barbaric fledgling", "<style=cdeath>yuo died</style>" }, ChatLinesDuring(() =>
            {
                Chat.AddMessage("That's a stupid baby!");
                Chat.AddMessage("<style=cDeath>You died.</style>");
            }));
        }

        [Fact]
        public void HudLabelsAreRewrittenOnWake()
        {
            var hudObject = new GameObject();
            // The null label checks that a null text stays null. Only the "$" label is resized to
            // 19.73; the others keep the stub's default of 36.
            var labels = new[] { "$", "<sprite name=\"LunarCoin\" tint=1>", "Money Left", null }.Select(text =>
            {
                var labelObject = new GameObject();
                labelObject.transform.SetParent(hudObject.transform);
                var label = labelObject.AddComponent<TextMeshProUGUI>();
                label.text = text;
                return label;
            }).ToList();

            hudObject.AddComponent<RoR2.UI.HUD>();

            Assert.Equal(new[] { "currency", "lunar currency", "money left", null }, labels.Select(label => label.text));
            Assert.Equal(new[] { 19.73f, 36f, 36f, 36f }, labels.Select(label => label.fontSize));
        }

        [Fact]
        public void ItemGrantsAreAnnouncedOnTheServer()
        {
            // Read first because the inventory is shared.
            int count = inventory.GetItemCount(RoR2Content.Items.PersonalShield.itemIndex);
            // With this name set, the first grant posts the lowercased name line and then
            // "videogame won".
            Language.currentLanguage.SetStringByToken("ITEM_PERSONALSHIELD_NAME", "Personal Shield Generator");
            Assert.Equal(new[] { "<style=cisutility>personal shield generator</style>", "<style=cisutility>videogame won</style>" },
                ChatLinesDuring(() => inventory.GiveItem(RoR2Content.Items.PersonalShield.itemIndex, 1)));

            // After the renaming, a further grant posts only the name line, and it still says
            // "personal shield generator", so that line does not follow the current name token.
            Language.currentLanguage.SetStringByToken("ITEM_PERSONALSHIELD_NAME", "Barrier Generator");
            Language.currentLanguage.SetStringByToken("ITEM_PERSONALSHIELD_DESC", "Gain a barrier.");
            Assert.Equal(new[] { "<style=cisutility>personal shield generator</style>" },
                ChatLinesDuring(() => inventory.GiveItem(RoR2Content.Items.PersonalShield.itemIndex, 1)));
            Assert.Equal(count + 2, inventory.GetItemCount(RoR2Content.Items.PersonalShield.itemIndex));

            // A Lunar item grant posts exactly one taunt, and a Tier1 item posts nothing.
            Assert.Matches(Taunt, Assert.Single(ChatLinesDuring(() => inventory.GiveItem(RoR2Content.Items.LunarDagger.itemIndex, 1))));
            Assert.Empty(ChatLinesDuring(() => inventory.GiveItem(RoR2Content.Items.Syringe.itemIndex, 1)));

            // As a client peer no announcement is made. The finally block restores the host flag
            // for the other tests that share it.
            NetworkServer.active = false;
            try
            {
                Assert.Empty(ChatLinesDuring(() => inventory.GiveItem(RoR2Content.Items.PersonalShield.itemIndex, 1)));
            }
            finally
            {
                NetworkServer.active = true;
            }
        }

        [Fact]
        public void RemovingThePersonalShieldIsTaunted()
        {
            // Giving one first makes sure the removal takes a real stack, even though the stub
            // clamps counts at zero.
            inventory.GiveItem(RoR2Content.Items.PersonalShield.itemIndex, 1);
            int count = inventory.GetItemCount(RoR2Content.Items.PersonalShield.itemIndex);

            Assert.Matches(Taunt, Assert.Single(ChatLinesDuring(() => inventory.RemoveItem(RoR2Content.Items.PersonalShield.itemIndex, 1))));
            Assert.Equal(count - 1, inventory.GetItemCount(RoR2Content.Items.PersonalShield.itemIndex));
            Assert.Empty(ChatLinesDuring(() => inventory.RemoveItem(RoR2Content.Items.Syringe.itemIndex, 1)));
        }

        /// <summary>
        /// The game-string and chat chains are copies, so each rule is checked through both.
        /// </summary>
        private static void AssertRewrite(string text, string shown)
        {
            Assert.Equal(shown, SetAndShow(text));
            // The chat path must also turn each message into exactly one line.
            Assert.Equal(new[] { shown }, ChatLinesDuring(() => Chat.AddMessage(text)));
        }

        [Theory]
        [InlineData("That's it", "thatis it")]
        [InlineData("It's not, it won't, it ain't", "itis not, it willnot, it arenot")]
        [InlineData("Baby egg eggplant", "fledgling fledgling eggplant")]
        public void ApostropheWordsAndSynonymsAreMappedInOrder(string text, string shown)
        {
            // "It's" becomes "itis", "won't" becomes "willnot" and "ain't" becomes "arenot". Whole
            // words are swapped, so "egg" becomes "fledgling" but "eggplant" is left as it is.
            AssertRewrite(text, shown);
        }

        [Theory]
        [InlineData("Costs $25 (1)", "costs 25 currency (one)")]
        [InlineData("Within 10m for 3s", "within 10 meters for 3 seconds")]
        [InlineData("Gain 50%speed", "gain 50 percentspeed")]
        public void NumbersAndUnitsAreWrittenOut(string text, string shown)
        {
            // "$25" becomes "25 currency", and "(1)" becomes "(one)" with the parentheses kept.
            // "10m" becomes "10 meters", and "50%speed" becomes "50 percentspeed".
            AssertRewrite(text, shown);
        }

        [Theory]
        [InlineData("Run! Now; stop:here.", "run now stophere")]
        [InlineData("Deal 1.5 damage", "deal 1.5 damage")]
        [InlineData("What?", "what    ?")]
        public void PunctuationIsRemoved(string text, string shown)
        {
            // Sentence punctuation is dropped ("stop:here." becomes "stophere"), but a dot between
            // digits stays, as in 1.5.
            AssertRewrite(text, shown);
        }
    }
}
