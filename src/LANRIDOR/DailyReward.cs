/*
 * On Start, copies the current day's sprite into the today image. GetCurrentDay always sets the
 * day to zero.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LANRIDOR
{
    public class DailyReward : MonoBehaviour
    {
        public Image[] dayImages;
        public Image todayImage;

        public int currentDay;

        void GetCurrentDay()
        {
            currentDay = 0;
        }

        void Start()
        {
            GetCurrentDay();
            todayImage.sprite = dayImages[currentDay].sprite;
        }
    }
}
