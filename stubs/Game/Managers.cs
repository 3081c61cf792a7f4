// Stand-in for the card game's behaviour base classes and singletons, with the plain views the parts call.
using UnityEngine;

namespace DiskCardGame
{
    public class ManagedBehaviour : MonoBehaviour { }

    public class Singleton<T> : ManagedBehaviour where T : ManagedBehaviour
    {
        private static T instance;

        /// <summary>The one live instance; made on first use, as the game's scene would hold it.</summary>
        public static T Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<T>(); // one the scene holds already, such as the first act's kind
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    Battle.Managers.Add(instance.gameObject);
                }
                return instance;
            }
        }
    }

    /// <summary>The stand-in's own handle for the host and tests: a new battle on a fresh board.</summary>
    public static class Battle
    {
        internal static readonly System.Collections.Generic.List<GameObject> Managers = new System.Collections.Generic.List<GameObject>();

        public static void New()
        {
            // A battle is a scene of its own: loading it drops the running routines.
            UnityEngine.SceneManagement.SceneManager.LoadScene("Battle");
            ClearTable();
            foreach (var go in Managers) Object.Destroy(go);
            Managers.Clear();
            Managers.Add(new GameObject("ResourcesManager").AddComponent<Part1ResourcesManager>().gameObject);
            Singleton<BoardManager>.Instance.Initialize();
        }

        /// <summary>The last battle's cards leave the table with it: the board, the hand, the opponent's queue and plan.</summary>
        internal static void ClearTable()
        {
            var hand = Singleton<PlayerHand>.Instance.CardsInHand;
            foreach (var card in System.Linq.Enumerable.Concat(Singleton<BoardManager>.Instance.CardsOnBoard, hand))
                Object.Destroy(card.gameObject);
            hand.Clear();
            Singleton<TurnManager>.Instance.Opponent.ClearBattle();
        }
    }

    public partial class ProgressionData
    {
        public static ProgressionData Data { get; } = new ProgressionData();
        public System.Collections.Generic.List<Ability> learnedAbilities = new System.Collections.Generic.List<Ability>();

        public static void LearnAbility(Ability ability)
        {
            if (!Data.learnedAbilities.Contains(ability)) Data.learnedAbilities.Add(ability);
        }
        public static bool LearnedAbility(Ability ability) => Data.learnedAbilities.Contains(ability);
    }
}
