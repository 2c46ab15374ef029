/*
 * Inspector settings for the hero view: the background sprite and the min and max idle animation
 * intervals.
 */
using UnityEngine;

public class CardHeroSetting : MonoBehaviour
{
    public Sprite BackgroundImage;
    public float IdleAnimIntervalMin = 1.0f;
    public float IdleAnimIntervalMax = 3.0f;
}
