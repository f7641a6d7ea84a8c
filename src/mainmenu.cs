/*
 * Main menu. Start sets up the ad networks, fetches and shows an interstitial, and on Android
 * builds a native exit dialog through a Java singleton. Update handles clicks by raycasting from
 * the main camera and matching the collider name: play loads scene 2, and other names open links,
 * the feedback mail or the exit dialog. The Android back button shows an ad, then the exit dialog.
 */
using UnityEngine;
using System.Collections;

public class mainmenu : MonoBehaviour
{

    Ray ray;
    RaycastHit hit;

    public GameObject dialogexit;

    public static bool ads=false;
    public GameObject fb;
    public GameObject exit;
    public GameObject play;
    public GameObject moreapps;


    public GameObject yes;
    public GameObject no;

    private AndroidJavaClass exitClass = null;
    private AndroidJavaObject exitClassObject = null;


    // Use this for initialization
    void Start()
    {
        AdNetworkID_Android.LoadAdNetworks();
        HeyzapAds.start(AdNetworkID_Android.HEYZAP_PUBLISHER_ID, 0);
        // The "default" placement is fetched before it is shown.
        HZInterstitialAd.fetch("default");

        //show interstital add on start
        HZInterstitialAd.show("default");

        //special block for displaying exit game
        if (Application.platform == RuntimePlatform.Android)
        {

            exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");
            exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
            exitClassObject.Call("CreateExitDialog");
        }

    }


    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
        {
            AdMob.showInterstitial();
            // exitClassObject is only assigned on Android, and the platform check above limits
            // this call to Android.
            exitClassObject.Call("ShowExitDialog");
         
        }

        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit) && Input.GetMouseButtonDown(0))
        {
            Debug.Log(hit.collider.name);

            if (hit.collider.name == "play")
            {
                Application.LoadLevel(2);
            }

            // Matches either by collider name or by reference to the assigned moreapps object.
            if (hit.collider.name == "moreapps" || hit.collider.gameObject == moreapps)
            {

                AdNetwork.moreAppsLink();
            }

            if (hit.collider.name == "feedback")
            {
                AdNetwork.SendFeedbackMail();


            }

            if (hit.collider.name == "exit")
            {
                exitClassObject.Call("ShowExitDialog");
              
            }
        }


    }

    /// <summary>
    /// Waits 0.2 seconds of scaled time, then sets the sprite tint back to white; gob must have a
    /// SpriteRenderer.
    /// </summary>
    IEnumerator changecolor(GameObject gob)
    {

        yield return new WaitForSeconds(0.2f);
        gob.GetComponent<SpriteRenderer>().color = Color.white;
    }

}
