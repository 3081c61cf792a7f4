// Stand-in for the modding library's slot modifications: each new one gets a fresh type, and setting it
// on a slot puts its behaviour on the slot (cleaning up the one it replaces).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using UnityEngine;

namespace InscryptionAPI.Slots
{
    public static partial class SlotModificationManager
    {
        public enum ModificationType { NoModification = 0 }

        public class Info
        {
            public ModificationType ModificationType { get; set; }
            public string Name { get; set; }
            public string ModGUID { get; set; }
            public Type SlotBehaviour { get; set; }
        }

        public static readonly List<Info> AllSlotModifications = new List<Info>();

        public static ModificationType New(string modGuid, string modificationName, Type behaviour, Texture2D slotTexture = null, Texture2D pixelSlotTexture = null)
        {
            // Types count up from 1 in the order they are added, and both textures are dropped, so
            // a slot never changes its look. The modding library draws these textures on the
            // modified slot.
            var type = (ModificationType)(AllSlotModifications.Count + 1);
            AllSlotModifications.Add(new Info { ModificationType = type, Name = modificationName, ModGUID = modGuid, SlotBehaviour = behaviour });
            return type;
        }
    }

    public abstract partial class SlotModificationBehaviour : TriggerReceiver
    {
        public CardSlot Slot => GetComponent<CardSlot>();
        public virtual IEnumerator Setup() { yield break; }
        public virtual IEnumerator Cleanup(SlotModificationManager.ModificationType replacement) { yield break; }
    }

    public static partial class SlotModificationExtensions
    {
        private static readonly Dictionary<CardSlot, SlotModificationManager.ModificationType> modifications = new Dictionary<CardSlot, SlotModificationManager.ModificationType>();

        public static SlotModificationManager.ModificationType GetSlotModification(this CardSlot slot) =>
            modifications.TryGetValue(slot, out var type) ? type : SlotModificationManager.ModificationType.NoModification;

        public static IEnumerator SetSlotModification(this CardSlot slot, SlotModificationManager.ModificationType modType)
        {
            var old = slot.GetComponent<SlotModificationBehaviour>();
            if (old != null)
            {
                yield return old.Cleanup(modType);
                UnityEngine.Object.Destroy(old);
            }
            modifications[slot] = modType;
            var info = SlotModificationManager.AllSlotModifications.FirstOrDefault(m => m.ModificationType == modType);
            if (info?.SlotBehaviour != null)
                yield return ((SlotModificationBehaviour)slot.gameObject.AddComponent(info.SlotBehaviour)).Setup();
        }
    }
}
