/*
 * Names the menu's counter kinds and holds crystal and xp counts.
 */
using UnityEngine;

namespace LANRIDOR
{
    public enum CounterType
    {
        Scores, Crystals, Xp
    }

    public class MenuManager : MonoBehaviour
    {
        public int crystals;
        public int xp;
    }
}
