// Stand-in for the StartApp ad SDK: no ad can be had here, so no exit ad is ever shown and the
// back key is left to the game.
using System;

namespace StartApp {
    public static class StartAppWrapper {
        public static void loadAd() => Console.WriteLine("StartApp: ad loaded");

        /// <summary>False: no exit ad was shown.</summary>
        public static bool onBackPressed(string gameObjectName) => false;
    }
}
