// Stand-in for the game's generated hook assembly (namespaces On.RoR2 and On.RoR2.UI): for each
// hooked method, the orig_ and hook_ delegates and the event that attaches a handler. The handler
// attached last runs first; each handler's orig calls the next, and the innermost orig is the
// game method's own body.
using System;

namespace On.RoR2
{
    /// <summary>
    /// A hooked method rebuilds its chain from the handlers attached at the moment of each call.
    /// The generated hook assembly instead installs a detour on the method when a handler is added.
    /// </summary>
    internal static class HookChain
    {
        internal static TOrig Build<THook, TOrig>(THook handlers, TOrig body, Func<THook, TOrig, TOrig> wrap) where THook : Delegate
        {
            if (handlers != null)
            {
                foreach (THook handler in handlers.GetInvocationList())
                {
                    body = wrap(handler, body);
                }
            }
            return body;
        }
    }

    public static class Language
    {
        public delegate void orig_SetStringByToken(global::RoR2.Language self, string token, string localizedString);
        public delegate void hook_SetStringByToken(orig_SetStringByToken orig, global::RoR2.Language self, string token, string localizedString);

        public static event hook_SetStringByToken SetStringByToken;

        internal static orig_SetStringByToken Chain(orig_SetStringByToken body)
        {
            return HookChain.Build(SetStringByToken, body, (hook, orig) => (self, token, localizedString) => hook(orig, self, token, localizedString));
        }
    }

    public static class Inventory
    {
        public delegate void orig_GiveItem_ItemIndex_int(global::RoR2.Inventory self, global::RoR2.ItemIndex itemIndex, int count);
        public delegate void hook_GiveItem_ItemIndex_int(orig_GiveItem_ItemIndex_int orig, global::RoR2.Inventory self, global::RoR2.ItemIndex itemIndex, int count);
        public delegate void orig_RemoveItem_ItemIndex_int(global::RoR2.Inventory self, global::RoR2.ItemIndex itemIndex, int count);
        public delegate void hook_RemoveItem_ItemIndex_int(orig_RemoveItem_ItemIndex_int orig, global::RoR2.Inventory self, global::RoR2.ItemIndex itemIndex, int count);

        public static event hook_GiveItem_ItemIndex_int GiveItem_ItemIndex_int;
        public static event hook_RemoveItem_ItemIndex_int RemoveItem_ItemIndex_int;

        internal static orig_GiveItem_ItemIndex_int GiveItemChain(orig_GiveItem_ItemIndex_int body)
        {
            return HookChain.Build(GiveItem_ItemIndex_int, body, (hook, orig) => (self, itemIndex, count) => hook(orig, self, itemIndex, count));
        }

        internal static orig_RemoveItem_ItemIndex_int RemoveItemChain(orig_RemoveItem_ItemIndex_int body)
        {
            return HookChain.Build(RemoveItem_ItemIndex_int, body, (hook, orig) => (self, itemIndex, count) => hook(orig, self, itemIndex, count));
        }
    }

    public static class Chat
    {
        public delegate void orig_AddMessage_string(string message);
        public delegate void hook_AddMessage_string(orig_AddMessage_string orig, string message);

        public static event hook_AddMessage_string AddMessage_string;

        internal static orig_AddMessage_string Chain(orig_AddMessage_string body)
        {
            return HookChain.Build(AddMessage_string, body, (hook, orig) => message => hook(orig, message));
        }
    }
}

namespace On.RoR2.UI
{
    public static class HUD
    {
        public delegate void orig_Awake(global::RoR2.UI.HUD self);
        public delegate void hook_Awake(orig_Awake orig, global::RoR2.UI.HUD self);

        public static event hook_Awake Awake;

        internal static orig_Awake Chain(orig_Awake body)
        {
            return HookChain.Build(Awake, body, (hook, orig) => self => hook(orig, self));
        }
    }
}
