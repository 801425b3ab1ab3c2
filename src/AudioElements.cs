/*
 * Serializable struct grouping a scrollbar, bar image, text, volume value and mute flag.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct AudioElements
{
    public string name;
    public Scrollbar ScrBar;
    public Image ImgBar;
    public Text TextPorocVol;
    public float Volium;
    public bool Mute;
}
