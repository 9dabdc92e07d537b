using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a stat's fraction as the fill of its image.
/// </summary>
public class StatBar : MonoBehaviour
{
	public Image image;
}
