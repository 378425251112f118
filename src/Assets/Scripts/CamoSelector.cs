/*
 * Keeps a sprite index in PlayerPrefs under the key ImePuske[brojPuske], written by SaveCamo, and
 * applies the stored sprite to this object's SpriteRenderer on Start.
 */
using UnityEngine;
using System;

[Serializable]
public class CamoSelector : MonoBehaviour
{
    public string[] ImePuske;
    public Int32 brojPuske;
    public Sprite[] sprites;
    private Int32 broj;

    public CamoSelector()
    {
        this.ImePuske = new String[] { String.Empty };
    }

    public virtual void Start()
    {
        if (PlayerPrefs.HasKey(this.ImePuske[this.brojPuske]))
        {
            this.broj = PlayerPrefs.GetInt(this.ImePuske[this.brojPuske]);
            // The stored int indexes sprites directly, so it must be below sprites.Length.
            this.GetComponent<SpriteRenderer>().sprite = this.sprites[this.broj];
        }
    }

    public virtual void SaveCamo(Int32 broj)
    {
        PlayerPrefs.SetInt(this.ImePuske[this.brojPuske], broj);
    }
}
