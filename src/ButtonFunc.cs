/*
 * Handles a UI button press by the name set on the button. onClick finds the object tagged
 * "Master" on every call. For "ShopBack" and "AdsBack" it removes that panel if it exists and
 * moves "Main Camera" to (0,0,-10). "AdsPlay" removes "Gift" and asks Master to play an ad. Any
 * other name only logs.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonFunc : MonoBehaviour
{
    /// <summary>
    /// Chooses the branch in onClick and must match a case label exactly, including letter case.
    /// </summary>
    public string buttonName;

    private static Dictionary<string, int> ju;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void onClick()
    {
        Debug.Log("onClick " + buttonName );

        GameObject masterObj = GameObject.FindGameObjectWithTag("Master");
        Master master = masterObj.GetComponent<Master>();

        switch (buttonName) {

        case "ShopBack":
            {
                GameObject obj = GameObject.Find("Shop");
                if (obj != null)
                {
                    Destroy(obj);
                }

                GameObject cObj = GameObject.Find("Main Camera");
                cObj.transform.position = new Vector3(0, 0, -10);

                // Only the shop exit shows the banner; leaving Ads skips it.
                master.showBanner(0);
                master.SEPlay("Click");
            }
            break;
        case "AdsBack":
            {
                GameObject obj = GameObject.Find("Ads");
                if (obj != null)
                {
                    Destroy(obj);
                }

                GameObject cObj = GameObject.Find("Main Camera");
                cObj.transform.position = new Vector3(0, 0, -10);

                master.SEPlay("Click");
            }
            break;

        case "AdsPlay":
            //動画広告再生
            {
                GameObject obj = GameObject.Find("Gift");
                Destroy(obj);
                master.SEPlay("Click");
                master.adsPlay();
            }
            break;

        default:
            break;
        }
    }
}
