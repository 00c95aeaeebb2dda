/*
 * Opens market links built from the inspector fields publisherName and packageName. RateUs also
 * saves Rated as 1 and switches the MenuManager on the same object to status 12.
 */
using UnityEngine;

public class PlatformDefines : MonoBehaviour {


    public string packageName;
    public string publisherName;
    

    void Start () {
        Debug.Log("Android");
	}

    public void MoreGames()
    {

        Debug.Log("Android");
        Application.OpenURL("market://search?q=pub:"+publisherName);

    }

   

    public void RateUs()
    {

        Debug.Log("Android");
        Application.OpenURL("market://details?id="+packageName);
        PlayerPrefs.SetInt("Rated", 1);
        GetComponent<MenuManager>().SwitchStatus(12);
    }

}
