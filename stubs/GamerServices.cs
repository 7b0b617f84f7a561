// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices (Xbox LIVE sign-in, marketplace and
// trial services), which MonoGame does not have and no registry serves. It holds only the members
// the game calls. It is a billing stand-in: the game is always in trial mode (unpaid) unless a
// test's own code sets Guide.IsTrialMode; no gamer is ever signed in, and the Guide never shows.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public enum MessageBoxIcon { None, Error, Warning, Alert }

    public static class Guide
    {
        public static bool IsTrialMode { get; set; } = true;
        public static bool IsVisible { get { return false; } }
        public static void ShowMarketplace(PlayerIndex player) { }
        public static void ShowSignIn(int paneCount, bool onlineOnly) { }
        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            return null;
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get { return false; } }
    }

    public class SignedInGamer
    {
        public bool IsGuest { get { return false; } }
        public bool IsSignedInToLive { get { return false; } }
        public GamerPrivileges Privileges { get { return new GamerPrivileges(); } }
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamerCollection
    {
        public SignedInGamer this[PlayerIndex index] { get { return null; } }
    }
}
