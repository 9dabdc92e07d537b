/*
 * Each frame, writes one counter value into the Text component on the same object. Start finds the
 * scene's MenuManager and GameManager. When a GameManager exists, crystals and xp come from it;
 * otherwise they come from MenuManager.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LANRIDOR
{
    public class CounterUpdater : MonoBehaviour
    {
        public CounterType counterType;
        MenuManager mm;
        GameManager gm;
        bool isGame = false;
        Text text;

        void Start()
        {
            mm = FindObjectOfType<MenuManager>();
            gm = FindObjectOfType<GameManager>();
            if (gm != null) isGame = true;
            text = GetComponent<Text>();
        }

        void Update()
        {
            // Scores always reads GameManager, so this type needs one in the scene.
            if (counterType == CounterType.Scores)
                text.text = gm.scores.ToString();
            else if (counterType == CounterType.Crystals)
                text.text = isGame ? gm.crystals.ToString() : mm.crystals.ToString();
            else if (counterType == CounterType.Xp)
                text.text = isGame ? gm.xp.ToString() : mm.xp.ToString();
        }
    }
}
