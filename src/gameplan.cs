/*
 * Runs one timed driving level. Awake picks the player vehicle and steering mode from saved
 * preferences. Start then activates the chosen level's root object, moves the vehicle to that
 * level's spawn point, sets the countdown and starts a one-second tick. Update draws the countdown
 * as m:ss, recolors it as it runs low and opens the fail panel at zero. Trigger callbacks on this
 * object's collider track the completion and brake zones and remove target markers when touched.
 * Completion, failure and pause each hide the controls, set timeScale to 0 and may show an
 * interstitial ad.
 */
using UnityEngine;
using UnityEngine.UI;
public class gameplan : MonoBehaviour
{
    public GameObject lvlcomp;
    public GameObject lvlfail;
    public GameObject PausePanel;
    public GameObject controls;

    public GameObject buttonleft;
    public GameObject buttonright;
    /// <summary>
    /// Spawn points indexed by level minus one, so level 1 uses element 0 and level 30 uses element
    /// 29; Start reads up to index 29.
    /// </summary>
    public Transform[] Positiontransform;

    GameObject player;
    public Transform targetposition;
    /// <summary>
    /// Public static, so other code can read these zone flags without a reference to this
    /// component; the trigger callbacks below write them.
    /// </summary>
    public static bool compBox = false;
    public static bool brakezone;
    public GameObject playercam;

    /// <summary>
    /// These references are replaced one second after Start by delay(), which looks the markers up
    /// by name.
    /// </summary>
    public GameObject Target1;
    public GameObject Target2;
    public GameObject Target3;
    public GameObject Target4;
    public GameObject Target5;

    /// <summary>
    /// Root objects for the thirty levels; Start activates only the one that matches the saved
    /// "level" value.
    /// </summary>
    public GameObject level1;
    public GameObject level2;
    public GameObject level3;
    public GameObject level4;
    public GameObject level5;
    public GameObject level6;
    public GameObject level7;
    public GameObject level8;
    public GameObject level9;
    public GameObject level10;

    public GameObject level11;
    public GameObject level12;
    public GameObject level13;
    public GameObject level14;
    public GameObject level15;
    public GameObject level16;
    public GameObject level17;
    public GameObject level18;
    public GameObject level19;
    public GameObject level20;

    public GameObject level21;
    public GameObject level22;
    public GameObject level23;
    public GameObject level24;
    public GameObject level25;
    public GameObject level26;
    public GameObject level27;
    public GameObject level28;
    public GameObject level29;
    public GameObject level30;

    public Text timertext;
    /// <summary>
    /// Countdown in whole seconds. Start overwrites it for levels 1 to 30; any other level keeps
    /// the Inspector value.
    /// </summary>
    public int starttime;
    

    void Awake()
    {
        // The flag is static, so it keeps its value across scene loads unless it is cleared here.
        compBox = false;
        // Only values 1, 2 and 3 assign a vehicle. The control block below dereferences player, so
        // the scene must contain the matching "BusN" object. Each branch also resets timeScale,
        // which the pause, complete and fail panels set to 0.
        if (PlayerPrefs.GetInt("Bus") == 1)
        {
            Time.timeScale = 1;
            player = GameObject.Find("Bus1");
        }
        if (PlayerPrefs.GetInt("Bus") == 2)
        {
            Time.timeScale = 1;
            player = GameObject.Find("Bus2");
        }
        if (PlayerPrefs.GetInt("Bus") == 3)
        {
            Time.timeScale = 1;
            player = GameObject.Find("Bus3");
        }

        // A missing "control" key reads as 0, so the default is steering-wheel control with the
        // arrow buttons hidden; a value of 2 or more shows the buttons instead.
        if (PlayerPrefs.GetInt("control") <= 1)
        {
            buttonleft.GetComponent<Image>().enabled = false;
            buttonright.GetComponent<Image>().enabled = false;
            player.GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
        }
        if (PlayerPrefs.GetInt("control") >= 2)
        {
            buttonleft.GetComponent<Image>().enabled = true;
            buttonright.GetComponent<Image>().enabled = true;
            player.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        }
    }

    void Start()
    {
        PlayerPrefs.SetInt("selectionopen", 0);
        print("Player Prefs Value : " + PlayerPrefs.GetInt("level"));
        print("I'm start");
        // Target lookup is deferred one second; until then the Inspector references are used.
        Invoke("delay", 1f);
        // The tiers set 90 seconds for levels 1 to 10, 80 for 11 to 20 and 70 for 21 to 30. Level
        // N activates levelN and spawns at Positiontransform[N - 1]. For example, level 12 gets 80
        // seconds at index 11.
        if (PlayerPrefs.GetInt("level") == 1)
        {
            print("Now im Showing level 1");
            starttime = 90;
            level1.SetActive(true);
            targetposition = Positiontransform[0];
            reenable();

        }
        if (PlayerPrefs.GetInt("level") == 2)
        {
            print("Now im Showing level 2");
            targetposition = Positiontransform[1];
            starttime = 90;
            level2.SetActive(true);
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 3)
        {
            print("Now im Showing level 3");
            starttime = 90;
            level3.SetActive(true);
            targetposition = Positiontransform[2];
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 4)
        {
            print("Now im Showing level 4");
            starttime = 90;
            level4.SetActive(true);
            targetposition = Positiontransform[3];
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 5)
        {
            print("Now im Showing level 5");
            starttime = 90;
            level5.SetActive(true);
            targetposition = Positiontransform[4];
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 6)
        {
            print("Now im Showing level 6");
            starttime = 90;
            level6.SetActive(true);
            targetposition = Positiontransform[5];
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 7)
        {
            print("Now im Showing level 7");
            starttime = 90;
            level7.SetActive(true);
            targetposition = Positiontransform[6];
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 8)
        {
            print("Now im Showing level 8");
            starttime = 90;
            level8.SetActive(true);
            targetposition = Positiontransform[7];
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 9)
        {
            print("Now im Showing level 9");
            starttime = 90;
            level9.SetActive(true);
            targetposition = Positiontransform[8];
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 10)
        {
            print("Now im Showing level 10");
            starttime = 90;
            level10.SetActive(true);
            targetposition = Positiontransform[9];
            reenable();
        }



        if (PlayerPrefs.GetInt("level") == 11)
        {
            print("Now im Showing level 11");
            starttime = 80;
            level11.SetActive(true);
            targetposition = Positiontransform[10];
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 12)
        {
            print("Now im Showing level 12");
            targetposition = Positiontransform[11];
            starttime = 80;
            level12.SetActive(true);
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 13)
        {
            print("Now im Showing level 13");
            starttime = 80;
            level13.SetActive(true);
            targetposition = Positiontransform[12];
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 14)
        {
            print("Now im Showing level 14");
            starttime = 80;
            level14.SetActive(true);
            targetposition = Positiontransform[13];
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 15)
        {
            print("Now im Showing level 15");
            starttime = 80;
            level15.SetActive(true);
            targetposition = Positiontransform[14];
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 16)
        {
            print("Now im Showing level 16");
            starttime = 80;
            level16.SetActive(true);
            targetposition = Positiontransform[15];
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 17)
        {
            print("Now im Showing level 17");
            starttime = 80;
            level17.SetActive(true);
            targetposition = Positiontransform[16];
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 18)
        {
            print("Now im Showing level 18");
            starttime = 80;
            level18.SetActive(true);
            targetposition = Positiontransform[17];
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 19)
        {
            print("Now im Showing level 19");
            starttime = 80;
            level19.SetActive(true);
            targetposition = Positiontransform[18];
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 20)
        {
            print("Now im Showing level 20");
            starttime = 80;
            level20.SetActive(true);
            targetposition = Positiontransform[19];
            reenable();
        }

        if (PlayerPrefs.GetInt("level") == 21)
        {
            print("Now im Showing level 21");
            starttime = 70;
            level21.SetActive(true);
            targetposition = Positiontransform[20];
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 22)
        {
            print("Now im Showing level 22");
            targetposition = Positiontransform[21];
            starttime = 70;
            level22.SetActive(true);
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 23)
        {
            print("Now im Showing level 23");
            starttime = 70;
            level23.SetActive(true);
            targetposition = Positiontransform[22];
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 24)
        {
            print("Now im Showing level 24");
            starttime = 70;
            level24.SetActive(true);
            targetposition = Positiontransform[23];
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 25)
        {
            print("Now im Showing level 25");
            starttime = 70;
            level25.SetActive(true);
            targetposition = Positiontransform[24];
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 26)
        {
            print("Now im Showing level 26");
            starttime = 70;
            level26.SetActive(true);
            targetposition = Positiontransform[25];
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 27)
        {
            print("Now im Showing level 27");
            starttime = 70;
            level27.SetActive(true);
            targetposition = Positiontransform[26];
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 28)
        {
            print("Now im Showing level 28");
            starttime = 70;
            level28.SetActive(true);
            targetposition = Positiontransform[27];
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 29)
        {
            print("Now im Showing level 29");
            starttime = 70;
            level29.SetActive(true);
            targetposition = Positiontransform[28];
            reenable();
        }
        if (PlayerPrefs.GetInt("level") == 30)
        {
            print("Now im Showing level 30");
            starttime = 70;
            level30.SetActive(true);
            targetposition = Positiontransform[29];
            reenable();
        }



        // Awake has already chosen player, so the camera can follow it from the first frame.
        playercam.GetComponent<RCCCarCamera>().playerCar = player.transform;
        // Ticks dec once per second, starting after one second. Invoke scheduling uses scaled
        // time, so the countdown stops while timeScale is 0.
        InvokeRepeating("dec", 1, 1);

    }

    void Update()
    {
        print(PlayerPrefs.GetInt("level"));
        // Integer division and remainder split the seconds. For example, 65 gives minutes "1" and
        // seconds "5", and because 5 is below 10 the text becomes "1:05"; 75 gives "1:15".
        string minutes = (starttime / 60).ToString();
        string seconds = (starttime % 60).ToString("0");
        if (starttime % 60 < 10)
        {
            timertext.text = minutes + ":0" + seconds;
        }
        else
        {
            timertext.text = minutes + ":" + seconds;
        }
        // Red at 20 seconds or less and blue from 21 to 50. Above 50 the color is not set here and
        // stays as it was.
        if (starttime <= 20)
        {
            timertext.color = Color.red;
        }
        if (starttime <= 50 && starttime > 20)
        {
            timertext.color = Color.blue;
        }
        // The fail panel opens once; Update keeps running behind it while timeScale is 0.
        if (starttime <= 0 && !lvlfail.activeSelf)
        {
            levelfail();
        }
    }
    void OnTriggerStay(Collider other)
    {
        // Each physics step inside a "comp" trigger schedules levelcomp three seconds later, so
        // the level completes only after the vehicle stays in the zone.
        if (other.gameObject.tag == "comp")
        {
            Invoke("levelcomp", 3);
            compBox = true;
        }
        if (other.gameObject.tag == "BrakeZone")
        {
            // Set while inside the zone; OnTriggerEnter clears it again.
            brakezone = true;
        }


    }
    void OnTriggerEnter(Collider other)
    {
        // Entering a completion zone cancels any pending levelcomp call and clears the flag, so
        // the three-second wait begins with the stay callbacks that follow.
        if (other.gameObject.tag == "comp")
        {
            CancelInvoke("levelcomp");
            compBox = false;
        }
        if (other.gameObject.tag == "BrakeZone")
        {
            brakezone = false;
        }

        // Matches by the touched object's name but destroys the stored field. After delay() has
        // run, both refer to the object found under that name.
        if (other.gameObject.name == "Target1")
        {
            Destroy(Target1);
        }
        if (other.gameObject.name == "Target2")
        {
            Destroy(Target2);
        }
        if (other.gameObject.name == "Target3")
        {
            Destroy(Target3);
        }
        if (other.gameObject.name == "Target4")
        {
            Destroy(Target4);
        }
        if (other.gameObject.name == "Target5")
        {
            Destroy(Target5);
        }




    }

    void levelcomp()
    {

        int level = PlayerPrefs.GetInt("level");
        // Unlocks the next level under a capitalized key, separate from the lowercase "level" key.
        // For example, finishing level 7 writes "Level8" = 1.
        PlayerPrefs.SetInt("Level" + (level + 1), 1);
        lvlcomp.SetActive(true);
        controls.SetActive(false);
        // Freezing time also stops the countdown, because dec runs through InvokeRepeating.
        Time.timeScale = 0;
        showAd();
    }
    void levelfail()
    {
        lvlfail.SetActive(true);
        controls.SetActive(false);
        Time.timeScale = 0;
        showAd();
    }
    /// <summary>
    /// Pause also resets "selectionopen" to 0, the same value Start writes.
    /// </summary>
    public void Pause()
    {
        PausePanel.SetActive(true);
        controls.SetActive(false);
        Time.timeScale = 0;
        PlayerPrefs.SetInt("selectionopen", 0);
        showAd();
    }
    public void resume()
    {
        PausePanel.SetActive(false);
        controls.SetActive(true);
        Time.timeScale = 1;
    }
    /// <summary>
    /// Restores timeScale before leaving, because the completion panel froze it. It also sets
    /// "selectionopen" to 1, whereas Start and Pause set it to 0.
    /// </summary>
    public void next()
    {
        lvlcomp.SetActive(false);
        controls.SetActive(true);
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
        PlayerPrefs.SetInt("selectionopen", 1);
    }
    public void restart()
    {
        // Reloads the current scene by index; timeScale is reset because the fail and pause panels
        // set it to 0.
        Application.LoadLevel(Application.loadedLevel);
        Time.timeScale = 1;
    }
    public void mainmenu()
    {
        Application.LoadLevel("MainMenu");
    }
    void dec()
    {
        // Clamps at 0, so the timer shows "0:00" and Update's zero check can open the fail panel.
        if (starttime > 0)
        {
            starttime--;
        }
    }
    void delay()
    {
        Target1 = GameObject.Find("Target1");
        Target2 = GameObject.Find("Target2");
        Target3 = GameObject.Find("Target3");
        Target4 = GameObject.Find("Target4");
        Target5 = GameObject.Find("Target5");
    }

    void reenable()
    {
        // Places the vehicle at the level's spawn point using that point's rotation and position.
        player.transform.rotation = targetposition.transform.rotation;
        player.transform.position = targetposition.transform.position;
    }

    public void showAd()
    {
        // The integer overload excludes the upper bound, so ran is 0, 1 or 2. Only 2 passes the
        // check, so about one call in three shows an interstitial.
        int ran = Random.Range(0, 3);
        print("random sayi bu geldi : " + ran);
        if (ran > 1)
        {
            AdsManager.Instance.ShowInterstitial();
        }

    }
}
