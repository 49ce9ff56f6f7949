using BepInEx;
using R2API;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;
using TMPro;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace PersonalShieldGenerator
{
    /// <summary>
    /// LanguageAPI.Add in Funnies comes from this module, so the plugin must not load without it.
    /// </summary>
    [BepInDependency("com.bepis.r2api.language", BepInDependency.DependencyFlags.HardDependency)] 
    [BepInPlugin("PersonalShieldGenerator.PersonalShieldGenerator.PersonalShieldGenerator", "PersonalShieldGenerator", "1.1.0")]
    public class Main : BaseUnityPlugin
    {
        /// <summary>
        /// Registers the string table entries first, then attaches all hooks.
        /// </summary>
        public void Awake()
        {
            // Runs before the hooks below are attached, so the string table entries exist before
            // any chat or inventory hook can refer to PSG_PSG or PSG_VG.
            Funnies();
            // Every localized string the game sets passes through Language_SetStringByToken from
            // here on.
            On.RoR2.Language.SetStringByToken += Language_SetStringByToken;
            // Fires on every GiveItem call, on every peer. The handler itself limits broadcasting
            // to the server.
            On.RoR2.Inventory.GiveItem_ItemIndex_int += Inventory_GiveItem_ItemIndex_int;
            On.RoR2.Inventory.RemoveItem_ItemIndex_int += Inventory_RemoveItem_ItemIndex_int;
            // Every chat line added locally is rewritten before display.
            On.RoR2.Chat.AddMessage_string += Chat_AddMessage_string;
            // Rewrites HUD text after the HUD has built its children.
            On.RoR2.UI.HUD.Awake += HUD_Awake;

        }

        /// <summary>
        /// Announces removal of the personal shield item with a random taunt. It runs after the
        /// original removal, so the inventory has already changed when the message is sent.
        /// </summary>
        private void Inventory_RemoveItem_ItemIndex_int(On.RoR2.Inventory.orig_RemoveItem_ItemIndex_int orig, Inventory self, ItemIndex itemIndex, int count)
        {
            // The original runs first, so the removal happens even if the broadcast below throws.
            orig(self, itemIndex, count);
            // Only the server broadcasts. Without this check every client would send its own copy
            // of the message.
            if (NetworkServer.active)
            {
                // RandomRangeInt excludes the upper bound, so the index is always within phrases.
                // It is drawn even when the item does not match.
                int randomPhraseIndex = UnityEngine.Random.RandomRangeInt(0, phrases.Length);
                // Only this one item triggers the message. The count is not checked, so removing
                // several at once still sends a single line.
                if (itemIndex == RoR2Content.Items.PersonalShield.itemIndex)
                {
                    // baseToken here is literal styled text, not a registered token, and the chat
                    // hook on each receiver rewrites it.
                    Chat.SendBroadcastChat(new Chat.SimpleChatMessage
                    {
                        baseToken = "<style=cDeath>" + phrases[randomPhraseIndex] + "</style>"
                    });
                }
            }
        }

        /// <summary>
        /// Collects every TextMeshProUGUI below the given object, depth first. The object's own
        /// component is not included, only its descendants.
        /// </summary>
        private static List<TextMeshProUGUI> FindInAllChildren(GameObject gameObject)
        {
            // A fresh list per call, so results from separate HUDs never mix.
            var foundComponents = new List<TextMeshProUGUI>();
            // Recursion depth equals the depth of the hierarchy below gameObject.
            TraverseChildren(gameObject.transform, foundComponents);
            return foundComponents;
        }

        /// <summary>
        /// Depth-first, pre-order walk. Each child's component is added before that child's own
        /// children are visited, so list order follows hierarchy order.
        /// </summary>
        private static void TraverseChildren(Transform parent, List<TextMeshProUGUI> foundComponents)
        {
            // The count is read once. Children added or removed during the walk are not picked up.
            int childCount = parent.childCount;
            for (int i = 0; i < childCount; i++)
            {
                Transform child = parent.GetChild(i);
                // GetComponent returns the first matching component on the child, so only one text
                // component per object is collected.
                TextMeshProUGUI component = child.GetComponent<TextMeshProUGUI>();
                // Unity's overloaded comparison also treats destroyed components as null, so they
                // are skipped.
                if (component != null)
                {
                    foundComponents.Add(component);
                }

                // Leaves are not recursed into. This only skips an empty call.
                if (child.childCount > 0)
                {
                    TraverseChildren(child, foundComponents);
                }
            }

        }

        /// <summary>
        /// Lowercases all HUD text once when the HUD wakes and swaps two currency symbols for
        /// words. Text assigned later by the game is not rewritten by this hook.
        /// </summary>
        private void HUD_Awake(On.RoR2.UI.HUD.orig_Awake orig, RoR2.UI.HUD self)
        {
            // The original Awake runs first, so the HUD's children and initial texts exist before
            // they are scanned.
            orig(self);
            // Searches only under this HUD instance, so each HUD that wakes is processed once.
            var tmpComponents = FindInAllChildren(self.gameObject);

            for (int i = 0; i < tmpComponents.Count; i++)
            {
                TextMeshProUGUI tmpComponent = tmpComponents[i];
                // Null text is skipped, so ToLowerInvariant is never called on null.
                if (tmpComponent.text != null)
                {
                    // The value is lowercased before the comparisons below, so those comparisons
                    // must use lowercase literals.
                    tmpComponent.text = tmpComponent.text.ToLowerInvariant();
                    // Matches only a label that is exactly this sprite tag, after lowercasing.
                    // Labels with extra characters keep the sprite.
                    if (tmpComponent.text == "<sprite name=\"lunarcoin\" tint=1>")
                    {
                        tmpComponent.text = "lunar currency";
                    }
                    // Exact match only. A label like "$25" is not a match here.
                    if (tmpComponent.text == "$")
                    {
                        tmpComponent.text = "currency";
                        // The longer word needs a different size to fit where the single symbol
                        // was.
                        tmpComponent.fontSize = 19.73f;
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites each chat line before it reaches the chat box. It runs the same chain as
        /// Language_SetStringByToken, but with no rich-text guard, so styled lines like the
        /// "&lt;style=cDeath&gt;" broadcasts are lowercased and rewritten too. The two chains are
        /// copies, so an edit to one has to be repeated in the other to keep chat and UI text
        /// matching.
        /// </summary>
        private void Chat_AddMessage_string(On.RoR2.Chat.orig_AddMessage_string orig, string localizedString)
        {
            {
                // Lowercase
                localizedString = localizedString.ToLowerInvariant();

                // "you" is correct grammar; "yuo" is more correct.
                localizedString = Regex.Replace(localizedString, @"\byou\b", "yuo", RegexOptions.IgnoreCase);

                // "your" is more correct.
                localizedString = Regex.Replace(localizedString, @"\byour\b", "yrou", RegexOptions.IgnoreCase);
                
                // "i" is more correct.
                localizedString = Regex.Replace(localizedString, @"(\s)i(\s)\b", "$1i$2");
                
                // quotation apostrophes removed.
                localizedString = Regex.Replace(localizedString, @"(\w)'(\w)", "$1o$2");
                
                // "you're" is more correct. By here the "you" and apostrophe rules have turned it
                // into "yuoore", so the rule matches that form.
                localizedString = Regex.Replace(localizedString, @"\byuoore\b", "yro\'ue", RegexOptions.IgnoreCase);

                // dollar signs replaced with word.
                localizedString = Regex.Replace(localizedString, @"\$(\d+)", "$1 currency");

                // "didnt" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bdidnt\b", "didnot", RegexOptions.IgnoreCase);

                // "isnt" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bisnt\b", "isnot", RegexOptions.IgnoreCase);

                // "doesnt" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bdoesnt\b", "doesnot", RegexOptions.IgnoreCase);

                // "couldnt" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bcouldnt\b", "couldnot", RegexOptions.IgnoreCase);
                
                // "hadnt" is more corret.
                localizedString = Regex.Replace(localizedString, @"\bhadnt\b", "hadnot", RegexOptions.IgnoreCase);

                // "hasnt" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bhasnt\b", "hasnot", RegexOptions.IgnoreCase);

                // "thats" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bthats\b", "thatis", RegexOptions.IgnoreCase);
                // Catches "that's" after the apostrophe step has already turned it into "thatos".
                // For example, "that's" becomes "thatos", then "thatis". The same order dependence
                // applies to "letos", "itos", "wonot", "canot", "ainot" and "whereos". Each "-os"
                // or "-ot" rule must stay below the apostrophe replacement.
                localizedString = Regex.Replace(localizedString, @"\bthatos\b", "thatis", RegexOptions.IgnoreCase);
                
                // "havent" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bhavent\b", "havenot", RegexOptions.IgnoreCase);

                // "ainot" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bainot\b", "arenot", RegexOptions.IgnoreCase);

                // "aint" is more correct.
                localizedString = Regex.Replace(localizedString, @"\baint\b", "arenot", RegexOptions.IgnoreCase);

                // "canot" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bcanot\b", "cannot", RegexOptions.IgnoreCase);

                // "cant" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bcant\b", "cannot", RegexOptions.IgnoreCase);

                // "letos" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bletos\b", "let us", RegexOptions.IgnoreCase);

                // "lets" is more correct.
                localizedString = Regex.Replace(localizedString, @"\blets\b", "let us", RegexOptions.IgnoreCase);

                // "wont" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bwont\b", "willnot", RegexOptions.IgnoreCase);

                // "wonot" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bwonot\b", "willnot", RegexOptions.IgnoreCase);

                // "itos" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bitos\b", "itis", RegexOptions.IgnoreCase);

                // "it's" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bit's\b", "itis", RegexOptions.IgnoreCase);

                // "wheres" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bwheres\b", "where is", RegexOptions.IgnoreCase);

                // "whereos" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bwhereos\b", "where is", RegexOptions.IgnoreCase);

                // "stupid" is an insult to one's dumb, but "dumb" is fun.
                localizedString = Regex.Replace(localizedString, @"\bstupid\b", "barbaric", RegexOptions.IgnoreCase);
                
                // I wonder what "idiot" means in french.
                localizedString = Regex.Replace(localizedString, @"\bidiot\b", "fool", RegexOptions.IgnoreCase);
                
                // Much Funnier
                localizedString = Regex.Replace(localizedString, @"\bfunny\b", "laughable", RegexOptions.IgnoreCase);
                
                // Much Funnier
                localizedString = Regex.Replace(localizedString, @"\blmao\b", "laughable", RegexOptions.IgnoreCase);
                
                // Much Funnier
                localizedString = Regex.Replace(localizedString, @"\blmfao\b", "laughable", RegexOptions.IgnoreCase);
                
                // Much Funnier
                localizedString = Regex.Replace(localizedString, @"\brofl\b", "laughable", RegexOptions.IgnoreCase);
                
                // Much Funnier
                localizedString = Regex.Replace(localizedString, @"\bhaha\b", "laughable", RegexOptions.IgnoreCase);
                
                // Much Funnier
                localizedString = Regex.Replace(localizedString, @"\bhahaha\b", "laughable", RegexOptions.IgnoreCase);
                
                // Much Funnier
                localizedString = Regex.Replace(localizedString, @"\bhahahaha\b", "laughable", RegexOptions.IgnoreCase);

                // Much Funnier
                localizedString = Regex.Replace(localizedString, @"\bbruh\b", "laughable", RegexOptions.IgnoreCase);

                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bmakeros\b", "maker's", RegexOptions.IgnoreCase);
                
                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bsoldieros\b", "soldier's", RegexOptions.IgnoreCase);
                
                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bghoros\b", "ghor's", RegexOptions.IgnoreCase);
                
                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bkjaroos\b", "kjaro's", RegexOptions.IgnoreCase);

                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bharvesteros\b", "harvester's", RegexOptions.IgnoreCase);
                
                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bhunteros\b", "hunter's", RegexOptions.IgnoreCase);

                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bberzerkeros\b", "berzerker's", RegexOptions.IgnoreCase);

                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bdioos\b", "dio's", RegexOptions.IgnoreCase);
                
                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bbenos\b", "ben's", RegexOptions.IgnoreCase);
                
                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bnokuhanaos\b", "n\'kuhana's", RegexOptions.IgnoreCase);

                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bqueenos\b", "not gummy beetle queen's", RegexOptions.IgnoreCase);

                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bseeros\b", "seer's", RegexOptions.IgnoreCase);

                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bgoragos\b", "gorag's", RegexOptions.IgnoreCase);

                // "jr" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bjr\b", "junior", RegexOptions.IgnoreCase);
                
                // "jr." is more correct.
                localizedString = Regex.Replace(localizedString, @"\bjr\.\b", "junior", RegexOptions.IgnoreCase);

                // "sr" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bsr\b", "senior", RegexOptions.IgnoreCase);
                
                // "sr." is more correct.
                localizedString = Regex.Replace(localizedString, @"\bsr\.\b", "senior", RegexOptions.IgnoreCase);
                
                // "unbelievable" is less correct.
                localizedString = Regex.Replace(localizedString, @"\bunbelievable\b", "unbelievabl", RegexOptions.IgnoreCase);
                
                // "chronobauble" is less correct.
                localizedString = Regex.Replace(localizedString, @"\bchronobauble\b", "chronobuabl", RegexOptions.IgnoreCase);
                
                // "needletick" is less correct.
                localizedString = Regex.Replace(localizedString, @"\bneedletick\b", "neebletic", RegexOptions.IgnoreCase);
                
                // "ready" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bready\b", "iam ready", RegexOptions.IgnoreCase);
                
                // shortcutted "ready" is more correct.
                localizedString = Regex.Replace(localizedString, @"\br\b", "iam ready", RegexOptions.IgnoreCase);
                
                // "correctER" is more grammarly correct.
                localizedString = Regex.Replace(localizedString, @"\bmore correct\b", "correcter", RegexOptions.IgnoreCase);
                
                // "correctEST" is more grammarly correct.
                localizedString = Regex.Replace(localizedString, @"\bmost correct\b", "correcter", RegexOptions.IgnoreCase);

                // "grammar" is spelled wrong here.
                localizedString = Regex.Replace(localizedString, @"\bgrammar\b", "grammer", RegexOptions.IgnoreCase);

                // i modify memes so combine "baby" and "egg" into "fledgling"
                localizedString = Regex.Replace(localizedString, @"\bbaby\b", "fledgling", RegexOptions.IgnoreCase);
                // Runs after "baby" has already become "fledgling", so both words end up as the
                // same output. \b keeps it from touching words that merely contain "egg".
                localizedString = Regex.Replace(localizedString, @"\begg\b", "fledgling", RegexOptions.IgnoreCase);

                // There's many synonyms for "small" that fit better with "insignificant" than "small".
                localizedString = Regex.Replace(localizedString, @"\bsmall\b", "insignificant", RegexOptions.IgnoreCase);
                
                // there's really no distictive definition for "bitch".
                localizedString = Regex.Replace(localizedString, @"\bbitch\b", "insolent", RegexOptions.IgnoreCase);
                
                // "cute" looks kinda cooler and has more of an impact in significance.
                localizedString = Regex.Replace(localizedString, @"\bcute\b", "attractive", RegexOptions.IgnoreCase);

                // this is what "so" means after saying how shitty shrine bosses are
                localizedString = Regex.Replace(localizedString, @"\bso\b", "such", RegexOptions.IgnoreCase);

                // "pitiful" means that it deserves pity, unlike "sad" which has a general definition.
                localizedString = Regex.Replace(localizedString, @"\bsad\b", "pitiful", RegexOptions.IgnoreCase);

                // "hateful" makes more sense, "awful" can easily be a literalized sentence.
                localizedString = Regex.Replace(localizedString, @"\bawful\b", "hateful", RegexOptions.IgnoreCase);

                // "hateful" makes more sense, unlike "nasty" which has other uses completely unrelated to malice.
                localizedString = Regex.Replace(localizedString, @"\bnasty\b", "hateful", RegexOptions.IgnoreCase);

                // "hateful" makes more sense, "horrid" can be easily misunderstood.
                localizedString = Regex.Replace(localizedString, @"\bhorrid\b", "hateful", RegexOptions.IgnoreCase);

                // "hateful" makes more sense, "horrible" can have miscommunication in a sentence.
                localizedString = Regex.Replace(localizedString, @"\bhorrible\b", "hateful", RegexOptions.IgnoreCase);

                // "fucker" has no place in every enemy quote in the game, "fool" works much better with the names.
                localizedString = Regex.Replace(localizedString, @"\bfucker\b", "fool", RegexOptions.IgnoreCase);

                // added more original text that isn't popularly known to be a "swear word".
                localizedString = Regex.Replace(localizedString, @"\bfuck\b", "ihave committed a mistake", RegexOptions.IgnoreCase);

                // another "fuck" variant that wasn't recalled due to popular negligence.
                localizedString = Regex.Replace(localizedString, @"\bfucking\b", "iam having intercourse", RegexOptions.IgnoreCase);

                // Personal Shield Generator abbreviation.
                localizedString = Regex.Replace(localizedString, @"\bowo\b", "personal shield generator", RegexOptions.IgnoreCase);

                // Personal Shield Generator abbreviation.
                localizedString = Regex.Replace(localizedString, @"\buwu\b", "personal shield generator", RegexOptions.IgnoreCase);

                // Maximum Health abbreviation.
                localizedString = Regex.Replace(localizedString, @"\bmax hp\b", "maximum health", RegexOptions.IgnoreCase);

                // Health abbreviation.
                localizedString = Regex.Replace(localizedString, @"\bhp\b", "health", RegexOptions.IgnoreCase);
                
                // Maximum Health abbreviation.
                localizedString = Regex.Replace(localizedString, @"\bmaxhp\b", "maximum health", RegexOptions.IgnoreCase);
                
                // Personal Shield Generator abbreviation.
                localizedString = Regex.Replace(localizedString, @"\bpsg\b", "personal shield generator", RegexOptions.IgnoreCase);

                // "game" has many unrelated context usages, "videogame" doesn't have any usages whatsoever (except game context).
                localizedString = Regex.Replace(localizedString, @"game", "videogame", RegexOptions.IgnoreCase);

                // "%" can easily misunderstood if used tightly into numbers without a space in between, misunderstood enough to not being counted as a percent.
                localizedString = Regex.Replace(localizedString, @"%\b", " percent", RegexOptions.IgnoreCase);

                // there's nothing wrong with "+" being kept untouched, but sentences start looking more gibberish.
                localizedString = Regex.Replace(localizedString, @"\+", "plus ", RegexOptions.IgnoreCase);

                // "+" after a number and before the end of a sentence is actually grammarly correct.
                localizedString = Regex.Replace(localizedString, @"\+\b", "plus", RegexOptions.IgnoreCase);

                // "mps" is meters per second, but "m/s" is analyzable enough not to have to write out the definition for it.
                localizedString = Regex.Replace(localizedString, @"m/s\b", "meters per second", RegexOptions.IgnoreCase);

                // metos mean measurements, but if "m" is at the start of a word it can be miscomprehendable.
                localizedString = Regex.Replace(localizedString, @"\b(\d+)m\b(?!.*\bm(?:\b|$))", "$1 meters", RegexOptions.IgnoreCase);

                // same for "seconds" but "s" being dependent on a word.
                localizedString = Regex.Replace(localizedString, @"\b(\d+)s\b(?!.*\bs(?:\b|$))", "$1 seconds", RegexOptions.IgnoreCase);

                // all letters are the same syllable (map), meaning it has no emphasis when reading it out, thus giving the sentence no sense of gravity.
                localizedString = Regex.Replace(localizedString, @"\?", "    ?");

                // "gold" is plural to money (the same case applies to "lunar currency"), but "money" is singular, meaning a less confusing definition.
                localizedString = Regex.Replace(localizedString, @"\bgold\b", "currency", RegexOptions.IgnoreCase);
                
                // "money" plural is not coherent with the rest of the pluralities, "currency" makes gold and lunar currency flow smoothly in sentences.
                localizedString = Regex.Replace(localizedString, @"\bmoney\b", "currency", RegexOptions.IgnoreCase);

                // "die" is a singular tense, "perish" is a pluron tense (and i literally just recalled myself of a quote from an unrelated show with a character with the name "die").
                localizedString = Regex.Replace(localizedString, @"\bdie\b", "perish", RegexOptions.IgnoreCase);

                // "destroy" is what happens when you "perish" or have "perished", "sabotage" means "to be destroyed" but in a non-exclusive (a non-singular situation like perishion, meaning the correspondent of "perish").
                localizedString = Regex.Replace(localizedString, @"\bdestroy\b", "sabotage", RegexOptions.IgnoreCase);

                // "transportation device" is a literalized version of "teleporter", with no analyzing needed.
                localizedString = Regex.Replace(localizedString, @"\bteleporter\b", "transportation device", RegexOptions.IgnoreCase);

                // "." can cause confusion to the reader, so remove it (only if it isn't paired by numbers on both sides - PI/DIGITALS CASE).
                localizedString = Regex.Replace(localizedString, @"(?<!\d)\.(?!\d)\b", string.Empty);

                // "!" can cause confusion to the reader, so remove it.
                localizedString = Regex.Replace(localizedString, @"\!\b", string.Empty);

                // ";" can cause confusion to the reader, so remove it.
                localizedString = Regex.Replace(localizedString, @"\;\b", string.Empty);
                
                // ":" can cause confusion to the reader, so remove it.
                localizedString = Regex.Replace(localizedString, @"\:\b", string.Empty);

                // costs on items in interactables are offset by these symbols, so this regex pattern removes them.
                localizedString = Regex.Replace(localizedString, @"[.;!](?!\w)", string.Empty);

                // the space between two lines on a chat box is by the space between "\n\n", so replace it with just one "\n".
                localizedString = Regex.Replace(localizedString, @"\n\n", "\n");

                // the space between two lines on a chat box is by the space between "\r\r", so replace it with just one "\r".
                localizedString = Regex.Replace(localizedString, @"\r\r", "\r");

                // "no" messes up so many quotes, i don't know what the games doing, but elongating it avoid that problem.
                localizedString = Regex.Replace(localizedString, @"\bno\b", "nno", RegexOptions.IgnoreCase);
                
                // same case as with "no", but for "yes".
                localizedString = Regex.Replace(localizedString, @"\byes\b", "yyes", RegexOptions.IgnoreCase);

                // numbers in parentheses are written out as words.
                localizedString = Regex.Replace(localizedString, @"\(1\)", "(one)", RegexOptions.IgnoreCase);
                // The closing parenthesis is required in the pattern, so only a single digit in
                // parentheses matches. For example, "(1)" becomes "(one)", and "(12)" is left as
                // it is. Digits without a leading "(" are untouched.
                localizedString = Regex.Replace(localizedString, @"\(2\)", "(two)", RegexOptions.IgnoreCase);
                // Same closing-parenthesis rule as the line above, for the digit 3.
                localizedString = Regex.Replace(localizedString, @"\(3\)", "(three)", RegexOptions.IgnoreCase);
                // Same closing-parenthesis rule, for the digit 4.
                localizedString = Regex.Replace(localizedString, @"\(4\)", "(four)", RegexOptions.IgnoreCase);
                // Same closing-parenthesis rule, for the digit 5.
                localizedString = Regex.Replace(localizedString, @"\(5\)", "(five)", RegexOptions.IgnoreCase);
                // Same closing-parenthesis rule, for the digit 6.
                localizedString = Regex.Replace(localizedString, @"\(6\)", "(six)", RegexOptions.IgnoreCase);
                // Same closing-parenthesis rule, for the digit 7.
                localizedString = Regex.Replace(localizedString, @"\(7\)", "(seven)", RegexOptions.IgnoreCase);
                // Same closing-parenthesis rule, for the digit 8.
                localizedString = Regex.Replace(localizedString, @"\(8\)", "(eight)", RegexOptions.IgnoreCase);
                // Same closing-parenthesis rule, for the digit 9. "(0)" has no rule and passes
                // through.
                localizedString = Regex.Replace(localizedString, @"\(9\)", "(nine)", RegexOptions.IgnoreCase);
            }
            // Passes the rewritten text, not the caller's text, to the original method, so only
            // the altered line is added to chat.
            orig(localizedString);
        }

        /// <summary>
        /// Sends up to three server-wide chat lines per grant: one for the personal shield item,
        /// one for any item whose name or description mentions "shield", and one taunt for lunar
        /// items.
        /// </summary>
        private void Inventory_GiveItem_ItemIndex_int(On.RoR2.Inventory.orig_GiveItem_ItemIndex_int orig, Inventory self, ItemIndex itemIndex, int count)
        {
            // The original grant runs first, so the item is in the inventory before any message
            // goes out.
            orig(self, itemIndex, count);
            // Only the server sends broadcasts, so each grant produces one set of messages rather
            // than one per peer.
            if (NetworkServer.active)
            {
                // The definition is read from the catalog. Its tokens and tiers drive the two
                // checks below.
                ItemDef itemDef = ItemCatalog.GetItemDef(itemIndex);
                // Resolves to the PSG_PSG entry registered in Funnies.
                if (itemIndex == RoR2Content.Items.PersonalShield.itemIndex)
                {
                    Chat.SendBroadcastChat(new Chat.SimpleChatMessage
                    {
                        baseToken = "PSG_PSG"
                    });
                }
                // Checks the text in the current language, lowercased, for "shield". The personal
                // shield item also passes this when its own name or description contains the word,
                // so it can send both PSG_PSG and PSG_VG.
                if (Language.GetString(itemDef.nameToken).ToLower().Contains("shield") || Language.GetString(itemDef.descriptionToken).ToLower().Contains("shield"))
                {
                    // PSG_VG is registered in Funnies as styled "game won" text.
                    Chat.SendBroadcastChat(new Chat.SimpleChatMessage
                    {
                        baseToken = "PSG_VG"
                    });
                }
                // Drawn for every granted item. It is only used when the lunar check passes.
                int randomPhraseIndex = UnityEngine.Random.RandomRangeInt(0, phrases.Length);
                // Either the current tier or the deprecated tier counts, so items reporting Lunar
                // in either field get the taunt.
                if (itemDef.tier == ItemTier.Lunar || itemDef.deprecatedTier == ItemTier.Lunar)
                {
                    // Literal styled text, the same format as the removal message.
                    Chat.SendBroadcastChat(new Chat.SimpleChatMessage
                    {
                        baseToken = "<style=cDeath>" + phrases[randomPhraseIndex] + "</style>"
                    });
                }
            }
        }

        /// <summary>
        /// Rewrites every localized string as the game registers it, before the original setter
        /// stores it. A string that starts with one of the rich-text tags in richTags is stored
        /// unchanged. A string that does not start with one goes through the whole chain, including
        /// any tags later in the text. Regex.IsMatch throws ArgumentNullException on a null
        /// localizedString, so this hook expects a non-null value.
        /// </summary>
        private void Language_SetStringByToken(On.RoR2.Language.orig_SetStringByToken orig, Language self, string token, string localizedString)
        {
            // Exclude: Rich Text Tags
            if (!Regex.IsMatch(localizedString, @"^(</|<)(" + string.Join("|", richTags) + @")\b"))
            {
                // Lowercase
                localizedString = localizedString.ToLowerInvariant();

                // "you" is correct grammar; "yuo" is more correct.
                localizedString = Regex.Replace(localizedString, @"\byou\b", "yuo", RegexOptions.IgnoreCase);

                // "your" is more correct.
                localizedString = Regex.Replace(localizedString, @"\byour\b", "yrou", RegexOptions.IgnoreCase);
                
                // "i" is more correct.
                localizedString = Regex.Replace(localizedString, @"(\s)i(\s)\b", "$1i$2");
                
                // quotation apostrophes removed.
                localizedString = Regex.Replace(localizedString, @"(\w)'(\w)", "$1o$2");
                
                // "you're" is more correct. By here the "you" and apostrophe rules have turned it
                // into "yuoore", so the rule matches that form.
                localizedString = Regex.Replace(localizedString, @"\byuoore\b", "yro\'ue", RegexOptions.IgnoreCase);

                // dollar signs replaced with word.
                localizedString = Regex.Replace(localizedString, @"\$(\d+)", "$1 currency");

                // "didnt" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bdidnt\b", "didnot", RegexOptions.IgnoreCase);

                // "isnt" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bisnt\b", "isnot", RegexOptions.IgnoreCase);

                // "doesnt" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bdoesnt\b", "doesnot", RegexOptions.IgnoreCase);

                // "couldnt" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bcouldnt\b", "couldnot", RegexOptions.IgnoreCase);
                
                // "hadnt" is more corret.
                localizedString = Regex.Replace(localizedString, @"\bhadnt\b", "hadnot", RegexOptions.IgnoreCase);

                // "hasnt" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bhasnt\b", "hasnot", RegexOptions.IgnoreCase);

                // "thats" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bthats\b", "thatis", RegexOptions.IgnoreCase);
                // Catches "that's" after the apostrophe step has already turned it into "thatos".
                // For example, "that's" becomes "thatos", then "thatis". Every "-os" rule in this
                // chain depends on running after the apostrophe replacement.
                localizedString = Regex.Replace(localizedString, @"\bthatos\b", "thatis", RegexOptions.IgnoreCase);
                
                // "havent" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bhavent\b", "havenot", RegexOptions.IgnoreCase);

                // "ainot" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bainot\b", "arenot", RegexOptions.IgnoreCase);

                // "aint" is more correct.
                localizedString = Regex.Replace(localizedString, @"\baint\b", "arenot", RegexOptions.IgnoreCase);

                // "canot" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bcanot\b", "cannot", RegexOptions.IgnoreCase);

                // "cant" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bcant\b", "cannot", RegexOptions.IgnoreCase);

                // "letos" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bletos\b", "let us", RegexOptions.IgnoreCase);

                // "lets" is more correct.
                localizedString = Regex.Replace(localizedString, @"\blets\b", "let us", RegexOptions.IgnoreCase);

                // "wont" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bwont\b", "willnot", RegexOptions.IgnoreCase);

                // "wonot" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bwonot\b", "willnot", RegexOptions.IgnoreCase);

                // "itos" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bitos\b", "itis", RegexOptions.IgnoreCase);

                // "it's" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bit's\b", "itis", RegexOptions.IgnoreCase);

                // "wheres" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bwheres\b", "where is", RegexOptions.IgnoreCase);

                // "whereos" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bwhereos\b", "where is", RegexOptions.IgnoreCase);

                // "stupid" is an insult to one's dumb, but "dumb" is fun.
                localizedString = Regex.Replace(localizedString, @"\bstupid\b", "barbaric", RegexOptions.IgnoreCase);
                
                // I wonder what "idiot" means in french.
                localizedString = Regex.Replace(localizedString, @"\bidiot\b", "fool", RegexOptions.IgnoreCase);
                
                // Much Funnier
                localizedString = Regex.Replace(localizedString, @"\bfunny\b", "laughable", RegexOptions.IgnoreCase);
                
                // Much Funnier
                localizedString = Regex.Replace(localizedString, @"\blmao\b", "laughable", RegexOptions.IgnoreCase);
                
                // Much Funnier
                localizedString = Regex.Replace(localizedString, @"\blmfao\b", "laughable", RegexOptions.IgnoreCase);
                
                // Much Funnier
                localizedString = Regex.Replace(localizedString, @"\brofl\b", "laughable", RegexOptions.IgnoreCase);
                
                // Much Funnier
                localizedString = Regex.Replace(localizedString, @"\bhaha\b", "laughable", RegexOptions.IgnoreCase);
                
                // Much Funnier
                localizedString = Regex.Replace(localizedString, @"\bhahaha\b", "laughable", RegexOptions.IgnoreCase);
                
                // Much Funnier
                localizedString = Regex.Replace(localizedString, @"\bhahahaha\b", "laughable", RegexOptions.IgnoreCase);

                // Much Funnier
                localizedString = Regex.Replace(localizedString, @"\bbruh\b", "laughable", RegexOptions.IgnoreCase);

                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bmakeros\b", "maker's", RegexOptions.IgnoreCase);
                
                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bsoldieros\b", "soldier's", RegexOptions.IgnoreCase);
                
                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bghoros\b", "ghor's", RegexOptions.IgnoreCase);
                
                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bkjaroos\b", "kjaro's", RegexOptions.IgnoreCase);

                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bharvesteros\b", "harvester's", RegexOptions.IgnoreCase);
                
                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bhunteros\b", "hunter's", RegexOptions.IgnoreCase);

                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bberzerkeros\b", "berzerker's", RegexOptions.IgnoreCase);

                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bdioos\b", "dio's", RegexOptions.IgnoreCase);
                
                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bbenos\b", "ben's", RegexOptions.IgnoreCase);

                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bnokuhanaos\b", "n\'kuhana's", RegexOptions.IgnoreCase);

                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bqueenos\b", "not gummy beetle queen's", RegexOptions.IgnoreCase);

                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bseeros\b", "seer's", RegexOptions.IgnoreCase);

                // Grammar-fix: "x'os (existing noun)" => "x's (existing noun)".
                localizedString = Regex.Replace(localizedString, @"\bgoragos\b", "gorag's", RegexOptions.IgnoreCase);

                // "jr" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bjr\b", "junior", RegexOptions.IgnoreCase);
                
                // "jr." is more correct.
                localizedString = Regex.Replace(localizedString, @"\bjr\.\b", "junior", RegexOptions.IgnoreCase);

                // "sr" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bsr\b", "senior", RegexOptions.IgnoreCase);
                
                // "sr." is more correct.
                localizedString = Regex.Replace(localizedString, @"\bsr\.\b", "senior", RegexOptions.IgnoreCase);
                
                // "unbelievable" is less correct.
                localizedString = Regex.Replace(localizedString, @"\bunbelievable\b", "unbelievabl", RegexOptions.IgnoreCase);

                // "chronobauble" is less correct.
                localizedString = Regex.Replace(localizedString, @"\bchronobauble\b", "chronobuabl", RegexOptions.IgnoreCase);
                
                // "needletick" is less correct.
                localizedString = Regex.Replace(localizedString, @"\bneedletick\b", "neebletic", RegexOptions.IgnoreCase);
                
                // "ready" is more correct.
                localizedString = Regex.Replace(localizedString, @"\bready\b", "iam ready", RegexOptions.IgnoreCase);
                
                // shortcutted "ready" is more correct.
                localizedString = Regex.Replace(localizedString, @"\br\b", "iam ready", RegexOptions.IgnoreCase);
                
                // "correctER" is more grammarly correct.
                localizedString = Regex.Replace(localizedString, @"\bmore correct\b", "correcter", RegexOptions.IgnoreCase);
                
                // "correctEST" is more grammarly correct.
                localizedString = Regex.Replace(localizedString, @"\bmost correct\b", "correcter", RegexOptions.IgnoreCase);

                // "grammar" is spelled wrong here.
                localizedString = Regex.Replace(localizedString, @"\bgrammar\b", "grammer", RegexOptions.IgnoreCase);

                // i modify memes so combine "baby" and "egg" into "fledgling"
                localizedString = Regex.Replace(localizedString, @"\bbaby\b", "fledgling", RegexOptions.IgnoreCase);
                // Runs after "baby" has already become "fledgling", so both words end up as the
                // same output. \b keeps it from touching words that merely contain "egg".
                localizedString = Regex.Replace(localizedString, @"\begg\b", "fledgling", RegexOptions.IgnoreCase);

                // There's many synonyms for "small" that fit better with "insignificant" than "small".
                localizedString = Regex.Replace(localizedString, @"\bsmall\b", "insignificant", RegexOptions.IgnoreCase);
                
                // there's really no distictive definition for "bitch".
                localizedString = Regex.Replace(localizedString, @"\bbitch\b", "insolent", RegexOptions.IgnoreCase);
                
                // "cute" looks kinda cooler and has more of an impact in significance.
                localizedString = Regex.Replace(localizedString, @"\bcute\b", "attractive", RegexOptions.IgnoreCase);

                // this is what "so" means after saying how shitty shrine bosses are
                localizedString = Regex.Replace(localizedString, @"\bso\b", "such", RegexOptions.IgnoreCase);

                // "pitiful" means that it deserves pity, unlike "sad" which has a general definition.
                localizedString = Regex.Replace(localizedString, @"\bsad\b", "pitiful", RegexOptions.IgnoreCase);

                // "hateful" makes more sense, "awful" can easily be a literalized sentence.
                localizedString = Regex.Replace(localizedString, @"\bawful\b", "hateful", RegexOptions.IgnoreCase);

                // "hateful" makes more sense, unlike "nasty" which has other uses completely unrelated to malice.
                localizedString = Regex.Replace(localizedString, @"\bnasty\b", "hateful", RegexOptions.IgnoreCase);

                // "hateful" makes more sense, "horrid" can be easily misunderstood.
                localizedString = Regex.Replace(localizedString, @"\bhorrid\b", "hateful", RegexOptions.IgnoreCase);

                // "hateful" makes more sense, "horrible" can have miscommunication in a sentence.
                localizedString = Regex.Replace(localizedString, @"\bhorrible\b", "hateful", RegexOptions.IgnoreCase);

                // "fucker" has no place in every enemy quote in the game, "fool" works much better with the names.
                localizedString = Regex.Replace(localizedString, @"\bfucker\b", "fool", RegexOptions.IgnoreCase);

                // added more original text that isn't popularly known to be a "swear word".
                localizedString = Regex.Replace(localizedString, @"\bfuck\b", "ihave committed a mistake", RegexOptions.IgnoreCase);

                // another "fuck" variant that wasn't recalled due to popular negligence.
                localizedString = Regex.Replace(localizedString, @"\bfucking\b", "iam having intercourse", RegexOptions.IgnoreCase);

                // Personal Shield Generator abbreviation.
                localizedString = Regex.Replace(localizedString, @"\bowo\b", "personal shield generator", RegexOptions.IgnoreCase);

                // Personal Shield Generator abbreviation.
                localizedString = Regex.Replace(localizedString, @"\buwu\b", "personal shield generator", RegexOptions.IgnoreCase);

                // Maximum Health abbreviation.
                localizedString = Regex.Replace(localizedString, @"\bmax hp\b", "maximum health", RegexOptions.IgnoreCase);

                // Health abbreviation.
                localizedString = Regex.Replace(localizedString, @"\bhp\b", "health", RegexOptions.IgnoreCase);
                
                // Maximum Health abbreviation.
                localizedString = Regex.Replace(localizedString, @"\bmaxhp\b", "maximum health", RegexOptions.IgnoreCase);
                
                // Personal Shield Generator abbreviation.
                localizedString = Regex.Replace(localizedString, @"\bpsg\b", "personal shield generator", RegexOptions.IgnoreCase);

                // "game" has many unrelated context usages, "videogame" doesn't have any usages whatsoever (except game context).
                localizedString = Regex.Replace(localizedString, @"game", "videogame", RegexOptions.IgnoreCase);

                // "%" can easily misunderstood if used tightly into numbers without a space in between, misunderstood enough to not being counted as a percent.
                localizedString = Regex.Replace(localizedString, @"%\b", " percent", RegexOptions.IgnoreCase);

                // there's nothing wrong with "+" being kept untouched, but sentences start looking more gibberish.
                localizedString = Regex.Replace(localizedString, @"\+", "plus ", RegexOptions.IgnoreCase);

                // "+" after a number and before the end of a sentence is actually grammarly correct.
                localizedString = Regex.Replace(localizedString, @"\+\b", "plus", RegexOptions.IgnoreCase);

                // "mps" is meters per second, but "m/s" is analyzable enough not to have to write out the definition for it.
                localizedString = Regex.Replace(localizedString, @"m/s\b", "meters per second", RegexOptions.IgnoreCase);

                // metos mean measurements, but if "m" is at the start of a word it can be miscomprehendable.
                localizedString = Regex.Replace(localizedString, @"\b(\d+)m\b(?!.*\bm(?:\b|$))", "$1 meters", RegexOptions.IgnoreCase);

                // same for "seconds" but "s" being dependent on a word.
                localizedString = Regex.Replace(localizedString, @"\b(\d+)s\b(?!.*\bs(?:\b|$))", "$1 seconds", RegexOptions.IgnoreCase);

                // all letters are the same syllable (map), meaning it has no emphasis when reading it out, thus giving the sentence no sense of gravity.
                localizedString = Regex.Replace(localizedString, @"\?", "    ?");

                // "gold" is plural to money (the same case applies to "lunar currency"), but "money" is singular, meaning a less confusing definition.
                localizedString = Regex.Replace(localizedString, @"\bgold\b", "currency", RegexOptions.IgnoreCase);
                
                // "money" plural is not coherent with the rest of the pluralities, "currency" makes gold and lunar currency flow smoothly in sentences.
                localizedString = Regex.Replace(localizedString, @"\bmoney\b", "currency", RegexOptions.IgnoreCase);

                // "die" is a singular tense, "perish" is a pluron tense (and i literally just recalled myself of a quote from an unrelated show with a character with the name "die").
                localizedString = Regex.Replace(localizedString, @"\bdie\b", "perish", RegexOptions.IgnoreCase);

                // "destroy" is what happens when you "perish" or have "perished", "sabotage" means "to be destroyed" but in a non-exclusive (a non-singular situation like perishion, meaning the correspondent of "perish").
                localizedString = Regex.Replace(localizedString, @"\bdestroy\b", "sabotage", RegexOptions.IgnoreCase);

                // "transportation device" is a literalized version of "teleporter", with no analyzing needed.
                localizedString = Regex.Replace(localizedString, @"\bteleporter\b", "transportation device", RegexOptions.IgnoreCase);

                // "." can cause confusion to the reader, so remove it (only if it isn't paired by numbers on both sides - PI/DIGITALS CASE).
                localizedString = Regex.Replace(localizedString, @"(?<!\d)\.(?!\d)\b", string.Empty);

                // "!" can cause confusion to the reader, so remove it.
                localizedString = Regex.Replace(localizedString, @"\!\b", string.Empty);

                // ";" can cause confusion to the reader, so remove it.
                localizedString = Regex.Replace(localizedString, @"\;\b", string.Empty);
                
                // ":" can cause confusion to the reader, so remove it.
                localizedString = Regex.Replace(localizedString, @"\:\b", string.Empty);

                // costs on items in interactables are offset by these symbols, so this regex pattern removes them.
                localizedString = Regex.Replace(localizedString, @"[.;!](?!\w)", string.Empty);

                // the space between two lines on a chat box is by the space between "\n\n", so replace it with just one "\n".
                localizedString = Regex.Replace(localizedString, @"\n\n", "\n");

                // the space between two lines on a chat box is by the space between "\r\r", so replace it with just one "\r".
                localizedString = Regex.Replace(localizedString, @"\r\r", "\r");

                // "no" messes up so many quotes, i don't know what the games doing, but elongating it avoid that problem.
                localizedString = Regex.Replace(localizedString, @"\bno\b", "nno", RegexOptions.IgnoreCase);
                
                // same case as with "no", but for "yes".
                localizedString = Regex.Replace(localizedString, @"\byes\b", "yyes", RegexOptions.IgnoreCase);

                // numbers in parentheses are written out as words.
                localizedString = Regex.Replace(localizedString, @"\(1\)", "(one)", RegexOptions.IgnoreCase);
                // The closing parenthesis is required in the pattern, so only "(2)" matches. For
                // example, "(2)" becomes "(two)", and "(23)" is left as it is.
                localizedString = Regex.Replace(localizedString, @"\(2\)", "(two)", RegexOptions.IgnoreCase);
                // Same closing-parenthesis rule, for the digit 3.
                localizedString = Regex.Replace(localizedString, @"\(3\)", "(three)", RegexOptions.IgnoreCase);
                // Same closing-parenthesis rule, for the digit 4.
                localizedString = Regex.Replace(localizedString, @"\(4\)", "(four)", RegexOptions.IgnoreCase);
                // Same closing-parenthesis rule, for the digit 5.
                localizedString = Regex.Replace(localizedString, @"\(5\)", "(five)", RegexOptions.IgnoreCase);
                // Same closing-parenthesis rule, for the digit 6.
                localizedString = Regex.Replace(localizedString, @"\(6\)", "(six)", RegexOptions.IgnoreCase);
                // Same closing-parenthesis rule, for the digit 7.
                localizedString = Regex.Replace(localizedString, @"\(7\)", "(seven)", RegexOptions.IgnoreCase);
                // Same closing-parenthesis rule, for the digit 8.
                localizedString = Regex.Replace(localizedString, @"\(8\)", "(eight)", RegexOptions.IgnoreCase);
                // Same closing-parenthesis rule, for the digit 9.
                localizedString = Regex.Replace(localizedString, @"\(9\)", "(nine)", RegexOptions.IgnoreCase);
            }

            // The original setter receives the rewritten text under the unchanged token. Anything
            // that later looks up this token gets the altered string.
            orig(self, token, localizedString);
        }

        /// <summary>
        /// Registers replacement text through LanguageAPI for currency labels, menu words,
        /// teleporter messages, game results, boss lines, death quotes and some item pickups. It
        /// also defines the PSG_PSG and PSG_VG tokens that the inventory hook broadcasts.
        /// </summary>
        private void Funnies()
        {
            // "{0}" stays as a format slot, so a cost of 25 shows as "25 currency".
            LanguageAPI.Add("COST_MONEY_FORMAT", "{0} currency");
            LanguageAPI.Add("TITLE_MULTIPLAYER_RETURN", "return");
            LanguageAPI.Add("CHARSELECT_RETURN", "return");
            LanguageAPI.Add("SUBMENU_BACK", "return");
            // The two-player variant has no "{0}" slot, while the general one below fills "{0}"
            // with the player name.
            LanguageAPI.Add("PLAYER_ACTIVATED_TELEPORTER_2P", "<style=cEvent>yuo activated the <style=cDeath>teleporter</style>.</style>");
            LanguageAPI.Add("PLAYER_ACTIVATED_TELEPORTER", "<style=cEvent>{0} activated the <style=cDeath>teleporter</style>.</style>");
            LanguageAPI.Add("COST_LUNARCOIN_FORMAT", "{0} lunar currency");
            LanguageAPI.Add("COST_VOIDCOIN_FORMAT", "{0} void currency");
            LanguageAPI.Add("OBJECTIVE_FIND_TELEPORTER", "find and activate the <style=cDeath>teleporter</style>");
            // "{0}%" keeps the charge percentage slot. For example, 40 shows as "(40%)".
            LanguageAPI.Add("OBJECTIVE_CHARGE_TELEPORTER", "charge the <style=cDeath>teleporter</style> ({0}%)");
            LanguageAPI.Add("OBJECTIVE_FINISH_TELEPORTER", "proceed through the <style=cDeath>teleporter</style>");
            // Token broadcast by the inventory hook when the personal shield item is granted.
            LanguageAPI.Add("PSG_PSG", "<style=cIsUtility>Personal Shield Generator</style>");
            // Token broadcast for any granted item whose text mentions "shield".
            LanguageAPI.Add("PSG_VG", "<style=cIsUtility>game won</style>");
            // The result screens read these three tokens.
            LanguageAPI.Add("GAME_RESULT_WON", "videogame won");
            LanguageAPI.Add("GAME_RESULT_LOST", "videogame lost");
            LanguageAPI.Add("GAME_RESULT_UNKNOWN", "videogame tied");

            // i runs 1 to 4. The spawn lines take phrases[0] to phrases[3]. The kill lines take
            // phrases[12] to phrases[15], and the hurt-phase kill lines take phrases[41] to
            // phrases[44].
            for (int i = 1; i < 5; i++)
            {
                // i - 1 maps token suffix 1 to index 0, so the four spawn lines use the first four
                // phrases.
                LanguageAPI.Add("BROTHER_SPAWN_PHASE1_" + i, phrases[i - 1]);
                // For example, i = 1 gives phrases[12], and i = 4 gives phrases[15].
                LanguageAPI.Add("BROTHER_KILL_" + i, phrases[i + 11]);
                // For example, i = 1 gives phrases[41], and i = 4 gives phrases[44].
                LanguageAPI.Add("BROTHERHURT_KILL_" + i, phrases[i + 40]);
            }

            // i runs 1 to 9. The damage lines take phrases[4] to phrases[12]. The hurt-phase lines
            // take phrases[31] to phrases[39].
            for (int i = 1; i < 10; i++)
            {
                // For example, i = 1 gives phrases[4], and i = 9 gives phrases[12]. Index 12 is
                // also the first BROTHER_KILL_1 value.
                LanguageAPI.Add("BROTHER_DAMAGEDEALT_" + i, phrases[i + 3]);
                // For example, i = 1 gives phrases[31], and i = 9 gives phrases[39].
                LanguageAPI.Add("BROTHERHURT_DAMAGEDEALT_" + i, phrases[i + 30]);
            }

            // Fixed index into phrases. Indices 17 to 30 below run one after another, one per
            // token.
            LanguageAPI.Add("BROTHER_SEE_HERETIC_1", phrases[17]);

            LanguageAPI.Add("BROTHER_SEE_HERETIC_2", phrases[18]);

            LanguageAPI.Add("BROTHER_KILL_HERETIC_1", phrases[19]);
            
            // Index 20 in the fixed run from 17 to 30.
            LanguageAPI.Add("BROTHER_KILL_HERETIC_2", phrases[20]);
            
            LanguageAPI.Add("BROTHER_KILL_MECHANICAL_1", phrases[21]);
            
            LanguageAPI.Add("BROTHER_KILL_MECHANICAL_2", phrases[22]);
            
            LanguageAPI.Add("BROTHER_KILL_MECHANICAL_3", phrases[23]);

            // Index 24 starts the hurt-phase "see" lines within the same run.
            LanguageAPI.Add("BROTHERHURT_SEE_TITANGOLD_1", phrases[24]);

            LanguageAPI.Add("BROTHERHURT_SEE_TITANGOLD_2", phrases[25]);

            LanguageAPI.Add("BROTHERHURT_SEE_TITANGOLD_AND_HERETIC_1", phrases[26]);
            
            LanguageAPI.Add("BROTHERHURT_KILL_TITANGOLD_1", phrases[27]);
            
            LanguageAPI.Add("BROTHERHURT_KILL_TITANGOLD_2", phrases[28]);
            
            LanguageAPI.Add("BROTHERHURT_KILL_HERETIC_1", phrases[29]);
            
            // Index 30 ends the fixed run. It is also read by BROTHERHURT_DAMAGEDEALT neighbours
            // in the 31 to 39 range.
            LanguageAPI.Add("BROTHERHURT_KILL_HERETIC_2", phrases[30]);

            // i runs 1 to 5, so the death lines take phrases[46] to phrases[50].
            for (int i = 1; i < 6; i++)
            {
                // For example, i = 1 gives phrases[46], and i = 5 gives phrases[50]. This is the
                // highest fixed index read from phrases.
                LanguageAPI.Add("BROTHER_DEATH_" + i, phrases[i + 45]);
            }

            // i runs 0 to 36, so quote suffixes 0 to 36 take phrases[0] to phrases[36] in order.
            // The single-player and two-player variants share each text.
            for (int i = 0; i < 37; i++)
            {
                // For example, i = 0 gives phrases[0], the same entry used for
                // BROTHER_SPAWN_PHASE1_1.
                LanguageAPI.Add("PLAYER_DEATH_QUOTE_" + i, phrases[i]);
                // The "_2P" variant gets the same text as the plain quote. For example,
                // "PLAYER_DEATH_QUOTE_5_2P" equals "PLAYER_DEATH_QUOTE_5".
                LanguageAPI.Add("PLAYER_DEATH_QUOTE_" + i + "_2P", phrases[i]);
            }

            // Slots {1} to {4} are filled by the game with color tags and item names. The
            // two-player version omits {0}, the player name.
            LanguageAPI.Add("MUSHROOM_VOID_UPGRADE_2P", "<style=cEvent>benthic bloom upgraded your {1}{2}</color> to {3}{4}</color>, game won.");

            // Same slots as the two-player line, plus {0} for the player's name.
            LanguageAPI.Add("MUSHROOM_VOID_UPGRADE", "<style=cEvent>benthic bloom upgraded {0}'s {1}{2}</color> to {3}{4}</color>, game won.");

            // Each pickup line below is replaced by the same fixed text. Only the items listed
            // here are affected.
            LanguageAPI.Add("ITEM_CLOVER_PICKUP", "videogame won");
            LanguageAPI.Add("ITEM_BEHEMOTH_PICKUP", "videogame won");
            LanguageAPI.Add("ITEM_DRONEWEAPONS_PICKUP", "videogame won");
            LanguageAPI.Add("ITEM_DAGGER_PICKUP", "videogame won");
            LanguageAPI.Add("ITEM_EXTRALIFE_PICKUP", "videogame won");
            LanguageAPI.Add("ITEM_ICICLE_PICKUP", "videogame won");
            LanguageAPI.Add("ITEM_INTERSTELLARDESKPLANT_PICKUP", "videogame won");
            LanguageAPI.Add("ITEM_MOREMISSILE_PICKUP", "videogame won");
            LanguageAPI.Add("ITEM_BOUNCENEARBY_PICKUP", "videogame won");
            LanguageAPI.Add("ITEM_ARMORREDUCTIONONHIT_PICKUP", "videogame won");
            LanguageAPI.Add("ITEM_TALISMAN_PICKUP", "videogame won");
            LanguageAPI.Add("ITEM_SHOCKNEARBY_PICKUP", "videogame won");
            LanguageAPI.Add("ITEM_PERMANENTDEBUFFONHIT_PICKUP", "videogame won");
        }

        /// <summary>
        /// Shared pool of taunts. Funnies maps boss and death tokens to fixed indices in it, and
        /// the item hooks pick a random entry. Reordering or removing entries shifts every fixed
        /// mapping below. The highest fixed index used is 50, so the array must keep at least 51
        /// entries.
        /// </summary>
        private static readonly string[] phrases = new string[] {
                "innocent fledging", "deluded fool", "repulsive heathen", "repentless deceiver", "graduated connoisseur", "deplorable slanderer", "palpable irony", "errant imitator",
                "orchestrated mishap", "vast serendipity", "insolent being", "pitiful existence", "heinous soul", "defiance incarnate", "relentless mockery", "vile creature", "lustful cretin", "arrogant malefactor",
                "worthless reprobate", "rouge degenerate", "unspeakable beast", "outrageous beliefs", "revolting monster", "hateful barbarian", "laughable nonbeliever", "virtueless abomination", "deluded beyond comprehension", "deluded beyond salvation",
                "naïve fledgling of ignorance", "deluded buffoon", "repulsive heathen of repugnance", "irredeemable deceiver", "astute connoisseur of mediocrity", "deplorable slanderer of integrity", "palpable irony incarnate",
                "errant imitator of folly", "orchestrated mishap of cosmic proportions", "profound serendipity in a vast abyss", "insolent being devoid of substance", "pitiful existence drowning in insignificance", "heinous soul dwelling in moral decay",
                "defiance incarnate, a mockery to reason", "relentless mocker, spreading venomous jests", "vile creature, an epitome of malevolence", "lustful cretin, enslaved by base desires", "arrogant malefactor, exuding haughty contempt",
                "worthless reprobate, a stain on humanity", "rogue degenerate, treading the path of depravity", "unspeakable beast, a grotesque aberration", "outrageous beliefs, a carnival of delusions", "revolting monster, a harbinger of revulsion",
                "hateful barbarian, devoid of compassion", "laughable nonbeliever, an object of derision", "virtueless abomination, a void of decency", "deluded beyond comprehension, lost in the labyrinth of folly",
                "deluded beyond salvation, trapped in a web of self-delusion", "innocent fledgling of naivety", "deluded imbecile", "repulsive heretic", "unrepentant manipulator", "seasoned pretentious snob", "deplorable defamer",
                "palpable irony in flesh", "wayward mimic", "meticulously orchestrated catastrophe", "boundless serendipitous wonder", "insolent entity of insignificance", "wretched existence in futility", "atrocious soul steeped in darkness",
                "defiance incarnate, an affront to reason", "relentless mocker, a venomous jester", "putrid abomination, epitome of malevolence", "despicable cretin, enslaved by base desires", "arrogant malefactor, oozing haughty contempt",
                "worthless reprobate, a blemish on humanity", "rogue degenerate, wandering the path of depravity", "unspeakable monstrosity, a grotesque aberration", "outrageous delusions, a carnival of folly", "revolting abomination, a harbinger of disgust",
                "hateful barbarian, devoid of empathy", "laughable nonbeliever, a target of ridicule", "virtueless degenerate, an embodiment of decay", "deluded beyond comprehension, lost in the labyrinth of delusions",
                "deluded beyond redemption, entangled in a web of self-delusion", "ignorant fledgling of innocence", "deranged simpleton", "abhorrent infidel", "unrepentant manipulative charlatan", "acclaimed connoisseur of mediocrity",
                "slanderous pariah", "undeniable irony personified", "wayward mimic of folly", "meticulously orchestrated debacle", "unforeseen serendipitous marvel", "insolent wraith of insignificance", "pitiful existence mired in futility",
                "heinous soul shrouded in darkness", "defiant embodiment of absurdity", "unyielding mocker, spreading venomous taunts", "repugnant monstrosity, epitome of malevolence", "lustful imbecile, enslaved by base desires",
                "arrogant malefactor, exuding scornful disdain", "worthless reprobate, a blight on humanity", "degenerate rogue, treading the path of moral decay", "unspeakable horror, a grotesque abomination", "outrageous fanatic, lost in a labyrinth of delusions"
            };
        /// <summary>
        /// Tag names checked only at the very start of a string in Language_SetStringByToken. They
        /// are joined into one alternation followed by \b. For example, "&lt;b&gt;" and
        /// "&lt;/size=" match, but "&lt;bold" does not match "b", because "o" continues the word.
        /// Adding a name here widens what is left unrewritten.
        /// </summary>
        private static readonly List<string> richTags = new List<string>
        {
            "align", "color", "alpha",
            "b", "i",
            "cspace",
            "font",
            "indent", "line-height", "line-indent",
            "link",
            "lowercase", "uppercase", "smallcaps",
            "margin", "mark",
            "mspace",
            "noparse",
            "nobr",
            "page",
            "pos",
            "size",
            "space",
            "sprite", "s",
            "u",
            "style",
            "sub", "sup",
            "voffset",
            "width"
        };
    }
}
