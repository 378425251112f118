/*
 * In Awake, reads an int from PlayerPrefs under the key ImeObjekta and switches GmTarget objects
 * on or off by that value. SaveGM and OnOff write the value for the next load. OnOff toggles one
 * given object and stores 1 or 2. The next Awake maps 1 to showing only GmTarget[0] and 2 to
 * showing only GmTarget[1].
 */
using UnityEngine;
using System;

[Serializable]
public class SetActiveObject : MonoBehaviour
{
    public String ImeObjekta;
    public GameObject[] GmTarget;
    /// <summary>
    /// Starts false on each load whatever was saved, so the first OnOff call turns gm on and stores
    /// 1.
    /// </summary>
    private Boolean isOn;

    public SetActiveObject()
    {
        this.ImeObjekta = "neki go";
    }

    public virtual void Awake()
    {
        // A missing key reads as 0, which matches no case and changes nothing. Cases 1 to 3 index
        // three GmTarget entries, cases 11 and 112 need five, and cases 357 and 77 need one. A
        // null entry is skipped, but a shorter array throws.
        switch (PlayerPrefs.GetInt(this.ImeObjekta))
        {
            case 1:
                if (this.GmTarget[0] != null)
                    this.GmTarget[0].SetActive(true);

                if (this.GmTarget[1] != null)
                    this.GmTarget[1].SetActive(false);

                if (this.GmTarget[2] != null)
                    this.GmTarget[2].SetActive(false);
                break;

            case 2:
                if (this.GmTarget[0] != null)
                    this.GmTarget[0].SetActive(false);

                if (this.GmTarget[1] != null)
                    this.GmTarget[1].SetActive(true);

                if (this.GmTarget[2] != null)
                    this.GmTarget[2].SetActive(false);
                break;

            case 3:
                if (this.GmTarget[0] != null)
                    this.GmTarget[0].SetActive(false);

                if (this.GmTarget[1] != null)
                    this.GmTarget[1].SetActive(false);

                if (this.GmTarget[2] != null)
                    this.GmTarget[2].SetActive(true);
                break;
            case 11:
                if (this.GmTarget[4] != null)
                    this.GmTarget[4].SetActive(true);

                break;
            case 112:
                if (this.GmTarget[4] != null)
                    this.GmTarget[4].SetActive(false);
                Debug.Log(PlayerPrefs.GetInt(this.ImeObjekta));
                break;
            case 357:
                if (GmTarget[0] != null)
                    GmTarget[0].SetActive(true);
                break;
            case 77:
                if (GmTarget[0] != null)
                    GmTarget[0].SetActive(false);
                Debug.Log(PlayerPrefs.GetInt(this.ImeObjekta));
                break;
        }
    }

    public virtual void SaveGM(Int32 broj)
    {
        PlayerPrefs.SetInt(this.ImeObjekta, broj);
    }

    public virtual void OnOff(GameObject gm)
    {
        if (isOn == false)
        {
            isOn = true;
            gm.SetActive(true);
            PlayerPrefs.SetInt(this.ImeObjekta, 1);
        }
        else
        {
            isOn = false;
            gm.SetActive(false);
            PlayerPrefs.SetInt(this.ImeObjekta, 2);
        }
    }
}
