// Example host: stands in for the mod loader and the game. It loads the plug-in as the loader
// does, then reads one game event a line from standard input until the input ends.
using PersonalShieldGenerator;
using RoR2;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;

// Marks this peer as the host before the plug-in loads; the tests show that item grants are
// announced in chat only while this is true.
NetworkServer.active = true;
// Attaching the plug-in component is the whole load step, and AddComponent runs its Awake at once.
new GameObject().AddComponent<Main>();
var inventory = new GameObject().AddComponent<Inventory>();
// Starts the echo position at the current end of the chat log, so lines logged while loading are
// not printed; the loop at the end of each event prints only lines added after this.
int chatShown = Chat.log.Count;

string? line;
while ((line = Console.ReadLine()) != null)
{
    // Splitting into at most two parts keeps the spaces in the argument: "chat Hi there" gives
    // "chat" and "Hi there". An empty line gives "" and lands in the default branch.
    string[] parts = line.Split(' ', 2);
    string argument = parts.Length > 1 ? parts[1] : "";
    switch (parts[0])
    {
        case "string":
            string[] tokenAndText = argument.Split(' ', 2);
            // The token is the first word and the rest is its text, or "" if there is none. The
            // echo reads the text back through GetString, so it shows it after the plug-in's
            // hooks, and a LanguageAPI entry for the token wins over it.
            Language.currentLanguage.SetStringByToken(tokenAndText[0], tokenAndText.Length > 1 ? tokenAndText[1] : "");
            Console.WriteLine(tokenAndText[0] + " = " + Language.GetString(tokenAndText[0]));
            break;
        case "show":
            Console.WriteLine(argument + " = " + Language.GetString(argument));
            break;
        case "chat":
            Chat.AddMessage(argument);
            break;
        case "give":
        case "remove":
            // Names match exactly and case-sensitively, as in "give PersonalShield".
            ItemIndex itemIndex = ItemCatalog.FindItemIndex(argument);
            if (itemIndex == ItemIndex.None)
            {
                Console.WriteLine("no item named " + argument);
            }
            else if (parts[0] == "give")
            {
                inventory.GiveItem(itemIndex, 1);
            }
            else
            {
                inventory.RemoveItem(itemIndex, 1);
            }
            break;
        case "hud":
            // The labels are made children before the HUD is added, because the HUD's Awake runs
            // inside AddComponent. For example, "hud $|Money Left" makes two labels.
            var hudObject = new GameObject();
            var labels = argument.Split('|').Select(text =>
            {
                var labelObject = new GameObject();
                labelObject.transform.SetParent(hudObject.transform);
                var label = labelObject.AddComponent<TextMeshProUGUI>();
                label.text = text;
                return label;
            }).ToList();
            hudObject.AddComponent<RoR2.UI.HUD>();
            foreach (var label in labels)
            {
                // Invariant formatting prints the size with a dot, as 19.73.
                Console.WriteLine(FormattableString.Invariant($"hud: {label.fontSize} {label.text}"));
            }
            break;
        default:
            Console.WriteLine("unknown event: " + line);
            break;
    }
    // Echoes every chat line this event added, including lines the plug-in's hooks post on give or
    // remove.
    for (; chatShown < Chat.log.Count; chatShown++)
    {
        Console.WriteLine("chat: " + Chat.log[chatShown]);
    }
}
