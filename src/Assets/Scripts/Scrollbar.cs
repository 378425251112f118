/*
 * On start, pushes the scroll view upward and restores the scrollbar position stored under the
 * ScrollBar key, default 0.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[Serializable]
public class Scrollbar : MonoBehaviour
{
    public UnityEngine.UI.Scrollbar ScrllBar;
    public ScrollRect ScrllRect;

    
    public virtual void Start()
    {
        ScrllRect.velocity = new Vector2(0, 1000);
        ScrllBar.value = PlayerPrefs.GetFloat("ScrollBar", 0);
    }
}
