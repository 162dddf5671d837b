/*
 * Exposes a text label and close button for other code to use.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIAchievementText : MonoBehaviour
{
    public Text text;
    public Button closeBtn;
}
