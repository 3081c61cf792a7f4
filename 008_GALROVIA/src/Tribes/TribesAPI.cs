/*
 * Registers six custom tribes and tags a set of base-game cards with them, plus one built-in tribe
 * on Hodag. Init creates each tribe through TribeManager and keeps the returned values in the
 * static fields. It then looks up cards by name in CardManager.BaseGameCards and appends tribes to
 * their tribes lists in place. The card edits read those fields, so tribe registration has to come
 * first within Init. A card that is not found is skipped, and each add is preceded by a Contains
 * check, so these steps never give a card the same tribe twice.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace GALROVIA.Tribes
{
    public static class TribesAPI
    {
        /// <summary>
        /// Tribe values returned by TribeManager.Add. Until Init runs they hold the enum's default
        /// value, so read them only after Init.
        /// </summary>
        public static Tribe Feline;
        public static Tribe Plant;
        public static Tribe Crustacean;
        public static Tribe Magic;
        public static Tribe Water;
        public static Tribe Mollusca;

        /// <summary>
        /// Called from the Tribes plugin's Awake before its Harmony patches are applied.
        /// </summary>
        public static void Init()
        {
            // Each tribe is registered under the "GALROVIA" GUID with an icon loaded from the
            // named PNG using point filtering, which keeps pixel-art edges sharp instead of
            // blurred.
            Feline = TribeManager.Add("GALROVIA", "Feline", TextureHelper.GetImageAsTexture("GalroVia_Feline.png", FilterMode.Point), true, null);
            Plant = TribeManager.Add("GALROVIA", "Plant", TextureHelper.GetImageAsTexture("GalroVia_Plant.png", FilterMode.Point), true, null);
            Crustacean = TribeManager.Add("GALROVIA", "Crustacean", TextureHelper.GetImageAsTexture("GalroVia_Crustacean.png", FilterMode.Point), true, null);
            Magic = TribeManager.Add("GALROVIA", "Magic", TextureHelper.GetImageAsTexture("GalroVia_Magic.png", FilterMode.Point), true, null);
            Water = TribeManager.Add("GALROVIA", "Water", TextureHelper.GetImageAsTexture("GalroVia_Water.png", FilterMode.Point), true, null);
            Mollusca = TribeManager.Add("GALROVIA", "Mollusca", TextureHelper.GetImageAsTexture("GalroVia_Mollusca.png", FilterMode.Point), true, null);

            //Adding Cat
            var cat = CardManager.BaseGameCards.CardByName("Cat");
            // A null result means no base-game card by that name was found, and the card is
            // skipped rather than throwing on its tribes list.
            if (cat != null)
            {
                // The tribes list is appended to, never replaced, so without this Contains check
                // Feline would be added a second time if it were already present.
                if (!cat.tribes.Contains(Feline))
                {
                    cat.tribes.Add(Feline);
                }
            }

            //Adding DeadTree, Stump, Tree, Tree_Hologram and Tree_SnowCovered
            var deadTree = CardManager.BaseGameCards.CardByName("DeadTree");
            // Each of the five tree-like cards gets the Plant tribe by the same find, check and
            // append steps.
            if (deadTree != null)
            {
                if (!deadTree.tribes.Contains(Plant))
                {
                    deadTree.tribes.Add(Plant);
                }
            }

            var stump = CardManager.BaseGameCards.CardByName("Stump");
            if (stump != null)
            {
                if (!stump.tribes.Contains(Plant))
                {
                    stump.tribes.Add(Plant);
                }
            }

            var tree = CardManager.BaseGameCards.CardByName("Tree");
            if (tree != null)
            {
                if (!tree.tribes.Contains(Plant))
                {
                    tree.tribes.Add(Plant);
                }
            }

            var treeHolo = CardManager.BaseGameCards.CardByName("Tree_Hologram");
            if (treeHolo != null)
            {
                if (!treeHolo.tribes.Contains(Plant))
                {
                    treeHolo.tribes.Add(Plant);
                }
            }

            var treeSnow = CardManager.BaseGameCards.CardByName("Tree_SnowCovered");
            if (treeSnow != null)
            {
                if (!treeSnow.tribes.Contains(Plant))
                {
                    treeSnow.tribes.Add(Plant);
                }
            }

            //Adding BaitBucket, Bullfrog, Otter, SquidBell and SquidCards
            var baitBucket = CardManager.BaseGameCards.CardByName("BaitBucket");
            // Water cards start here. SquidBell, SquidCards and Kraken also get Mollusca, so they
            // count toward both tribes.
            if (baitBucket != null)
            {
                if (!baitBucket.tribes.Contains(Water))
                {
                    baitBucket.tribes.Add(Water);
                }
            }

            var bullfrog = CardManager.BaseGameCards.CardByName("Bullfrog");
            if (bullfrog != null)
            {
                if (!bullfrog.tribes.Contains(Water))
                {
                    bullfrog.tribes.Add(Water);
                }
            }

            var otter = CardManager.BaseGameCards.CardByName("Otter");
            if (otter != null)
            {
                if (!otter.tribes.Contains(Water))
                {
                    otter.tribes.Add(Water);
                }
            }

            var squidbell = CardManager.BaseGameCards.CardByName("SquidBell");
            if (squidbell != null)
            {
                if (!squidbell.tribes.Contains(Water))
                {
                    squidbell.tribes.Add(Water);
                }
                // Water and Mollusca are checked separately, so a card already in one tribe still
                // receives the other.
                if (!squidbell.tribes.Contains(Mollusca))
                {
                    squidbell.tribes.Add(Mollusca);
                }
            }

            var squidcards = CardManager.BaseGameCards.CardByName("SquidCards");
            if (squidcards != null)
            {
                if (!squidcards.tribes.Contains(Water))
                {
                    squidcards.tribes.Add(Water);
                }
                if (!squidcards.tribes.Contains(Mollusca))
                {
                    squidcards.tribes.Add(Mollusca);
                }
            }

            var squidbell2 = CardManager.BaseGameCards.CardByName("SquidBell");
            if (squidbell2 != null)
            {
                if (!squidbell2.tribes.Contains(Water))
                {
                    squidbell2.tribes.Add(Water);
                }
                if (!squidbell2.tribes.Contains(Mollusca))
                {
                    squidbell2.tribes.Add(Mollusca);
                }
            }

            //Adding Tadpole, Kraken and Shark
            var tadpole = CardManager.BaseGameCards.CardByName("Tadpole");
            // Tadpole gets Water alone, since Mollusca is given here only to the squid cards and
            // Kraken.
            if (tadpole != null)
            {
                if (!tadpole.tribes.Contains(Water))
                {
                    tadpole.tribes.Add(Water);
                }
            }

            var kraken = CardManager.BaseGameCards.CardByName("Kraken");
            if (kraken != null)
            {
                if (!kraken.tribes.Contains(Water))
                {
                    kraken.tribes.Add(Water);
                }
                if (!kraken.tribes.Contains(Mollusca))
                {
                    kraken.tribes.Add(Mollusca);
                }
            }

            // Shark, like Tadpole, gets only Water.
            var shark = CardManager.BaseGameCards.CardByName("Shark");
            if (shark != null)
            {
                if (!shark.tribes.Contains(Water))
                {
                    shark.tribes.Add(Water);
                }
            }

            //Adding Hodag
            var hodag = CardManager.BaseGameCards.CardByName("Hodag");
            // Hodag receives the game's built-in Hooved tribe rather than one of the custom tribes
            // registered above.
            if (hodag != null)
            {
                if (!hodag.tribes.Contains(Tribe.Hooved))
                {
                    hodag.tribes.Add(Tribe.Hooved);
                }
            }
        }
    }
}
