/*
 * Runs the menus and in-game panels for the whole session. Start seeds first-run prefs, applies
 * the saved sound choice and publishes itself as instanse; two seconds later, delayfirstload keeps
 * it across scene loads and opens the menu scene. Play stores the level number in LevelManager and
 * loads one of two environment scenes. pause, gamestop and levelcomplete stop time with
 * Time.timeScale = 0, while resume, restart, menu and loadnextlevel set it back to 1. next and
 * previous page through the level cards and lock each one against the saved levelno.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class guimanager : MonoBehaviour {


    public Image splash;
    /// <summary>
    /// Set in Start, so GuiInstance returns null until this object has started.
    /// </summary>
    public static guimanager instanse;
    private ThidPersonExampleController player;
    public GameObject gameoverpanel, pausepanel, mainpanel, companel, mappanel, levelpanel;
    public GameObject lockimage, playimage, soundon, soundoff, settingpanel, gameplaypanel, loadingscreen, mapbutton;
    public GameObject[] levels;
    public GameObject[] objectives;
    public Sprite[] seasons;
    /// <summary>
    /// Limits the ad in gamestop and levelcomplete to one in total, since this object survives
    /// scene loads.
    /// </summary>
    private bool adonce;

    public Text remainingkills;

    public Material[] birdMaterial;
    public Texture[] birdbase,birdfeathure;


    public static guimanager GuiInstance
    {
        get
        {
            return instanse;
        }
    }


    // Use this for initialization
    void Start () {

        // First run only: start at level 1 with sound on.
        if (!PlayerPrefs.HasKey("levelno"))
        {
            PlayerPrefs.SetInt("levelno", 1);
            PlayerPrefs.SetInt("sound", 1);
        }

        if(PlayerPrefs.GetInt("sound") == 1)
        {
            Soundon();
        }
        else
        {
            Soundoff();

        }

        Invoke("delayfirstload",2);

        instanse = this;
        player = FindObjectOfType<ThidPersonExampleController>();
        mapbutton.SetActive(false);

    }
	
	// Update is called once per frame
	void Update () {
	
	}


    public void setting()
    {

        if (settingpanel.activeSelf)
        {
            settingpanel.SetActive(false);
        }
        else
        {
            settingpanel.SetActive(true);

        }
    }


    public void gameover()
    {
        
        gameplaypanel.SetActive(false);
        // Invoke uses scaled time. timeScale is still 1 here, so play continues for 3 seconds
        // before the panel appears. This runs on every physics step, so only one is queued.
        if (!IsInvoking("gamestop"))
        Invoke("gamestop", 3f);
        
    }


    /// <summary>
    /// Setting timeScale to 0 freezes scaled time until resume, restart or menu set it back.
    /// </summary>
    void gamestop()
    {

		if (!adonce) {
			Adsapi.Instance.HeyZapShowInterstitial();
			adonce = true;

		}
        Time.timeScale = 0;
        gameoverpanel.SetActive(true);

    }


    public void pause()
    {
		
		Adsapi.Instance.HeyZapShowInterstitial();
        gameplaypanel.SetActive(false);
        Time.timeScale = 0;
        pausepanel.SetActive(true);

    }


    public void resume()
    {
        gameplaypanel.SetActive(true);
        Time.timeScale = 1;
        pausepanel.SetActive(false);
        companel.SetActive(false);


    }

    public void menu()
    {
        mapbutton.SetActive(false);
        mainpanel.SetActive(true);
        mappanel.SetActive(false);
        gameplaypanel.SetActive(false);
        pausepanel.SetActive(false);
        gameoverpanel.SetActive(false);
        SceneManager.LoadScene("menu");
        // LoadScene completes on the next frame, so this line still runs and the new scene starts
        // unpaused.
        Time.timeScale = 1f;
    }

    public void restart()
    {

        Time.timeScale = 1;
       
        gameoverpanel.SetActive(false);
        pausepanel.SetActive(false);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

    }

    public void freeDownload(string url)
    {

        Application.OpenURL(url);

    }

    public void levelselection()
    {

        mainpanel.SetActive(false);
        levelpanel.SetActive(true);
    }

    public void back()
    {
        if (levelpanel.activeSelf)
        {
            levelpanel.SetActive(false);
            mainpanel.SetActive(true);

        }


    }

    /// <summary>
    /// Numbers up to 3 load the first environment and 4 to 6 the second. Above 6, no scene loads,
    /// but the panels still switch.
    /// </summary>
    public void Play(int lvl)
    {

       LevelManager.levelno = lvl;
     
        mapbutton.SetActive(true);
        loadingscreen.SetActive(true);
        levelpanel.SetActive(false);
        companel.SetActive(false);
        if (lvl <= 3)
        {
            SceneManager.LoadScene("environment 1");

        }else if(lvl <= 6 && lvl > 3)
        {
            SceneManager.LoadScene("environment 2");
        }
        mainpanel.SetActive(false);
    }

    public void More()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games+Studio");
    }

    public void Rateus()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplegamesstudio.ultimate.eagle.simulator3d");
    }

    public void Exit()
    {
        Application.Quit();
    }

    void delayfirstload()
    {
        // DontDestroyOnLoad on a component keeps its whole root object, so these panels and this
        // manager outlive the menu scene load.
        DontDestroyOnLoad(this);

        SceneManager.LoadScene("menu");

        // Fades the splash out over 2 scaled seconds and lets clicks pass through it at once.
        splash.CrossFadeAlpha(0, 2f,false);
        splash.raycastTarget = false;
        Adsapi.Instance.HeyZapShowInterstitial();
    }



    public void levelcomplete()
    {
        if (!adonce)
        {
			Adsapi.Instance.HeyZapShowInterstitial();
            adonce = true;

        }
        Time.timeScale = 0;
        gameplaypanel.SetActive(false);
        // The next button is hidden on level 6, the highest number Play maps to a scene.
        companel.transform.FindChild("next").gameObject.SetActive(LevelManager.levelno != 6);
        companel.SetActive(true);

        
        
    }


    public void mapbtn()
    {

        if (mappanel.activeSelf)
        {
            mappanel.SetActive(false);

        }
        else
        {
            mappanel.SetActive(true);
        }
    }

    /// <summary>
    /// Play picks the scene from the number that the level's completion already moved on.
    /// </summary>
    public void loadnextlevel()
    {
        Time.timeScale = 1;
        companel.SetActive(false);



        print(LevelManager.levelno);
        Play(LevelManager.levelno);
        

    }

    /// <summary>
    /// Card indexes 1 and 2 show the first season sprite, and 3 to 6 show the second. Index 0 and
    /// any other value keep the current sprite.
    /// </summary>
    void setseason(int i)
    {

        if(i>0 && i < 3)
        {
            levelpanel.GetComponent<Image>().sprite = seasons[0];
        }
        else if (i >= 3 && i <= 6)
        {
            levelpanel.GetComponent<Image>().sprite = seasons[1];
        }

    }
    /// <summary>
    /// Card i is playable when the saved levelno is above i. For example, a saved 3 unlocks indexes
    /// 0 to 2.
    /// </summary>
    void lockmech(int i)
    {

        if(PlayerPrefs.GetInt("levelno") > i)
        {

            lockimage.SetActive(false);
            playimage.SetActive(true);
            levels[i].GetComponentInChildren<Button>().interactable = true;
        }
        else
        {
            lockimage.SetActive(true);
            playimage.SetActive(false);
            levels[i].GetComponentInChildren<Button>().interactable = false;
        }

    }

    public void next()
    {
       
        // Only the first active card moves on: setting i past the end stops the loop, so one press
        // steps one card. The last card has no next.
        for(int i = 0; i < levels.Length - 1; i++)
        {

            if (levels[i].activeSelf)
            {

                levels[i].SetActive(false);
                levels[i + 1].SetActive(true);
                lockmech(i + 1);
                setseason(i + 1);
                i = levels.Length;
            }
        }


    }


    public void previous()
    {
        // Same scan from the top down, where i = 0 ends it; card 0 has no previous.
        for (int i = levels.Length - 1; i > 0; i--)
        {

            if (levels[i].activeSelf)
            {

                levels[i].SetActive(false);
                levels[i -1].SetActive(true);
                lockmech(i -1);
                setseason(i - 1);
                i = 0;
            }
        }
    }



    public void setObjective(int no,Sprite image)
    {
        objectives[no].GetComponent<Image>().sprite = image;
    }


    public void Soundon()
    {

        // The chosen button is tinted brown and the other white, and the choice is saved under
        // "sound".
        soundon.GetComponent<Image>().color = new Color32(125,83,28,255);
        soundoff.GetComponent<Image>().color = Color.white;
        PlayerPrefs.SetInt("sound", 1);



    }

    public void Soundoff()
    {

        soundon.GetComponent<Image>().color = Color.white;
        soundoff.GetComponent<Image>().color = new Color32(125, 83, 28, 255);
        PlayerPrefs.SetInt("sound", 0);

    }


    /// <summary>
    /// Each count is the level's target minus LevelManager's kill count for that animal, and
    /// targets of zero are left out. For example, rabbit 5 with 2 dead shows Rabbits 3.
    /// </summary>
    public void setobjtext(int rabbit,int duck,int boar,int chicken,int stag)
    {

        LevelManager levelmanager = FindObjectOfType<LevelManager>();


        // Cleared first because the later lines append with +=.
        remainingkills.text = null;

        if(rabbit > 0)
        remainingkills.text = "  Rabbits:\t"+(rabbit - levelmanager.rabbitdead);

        if (duck > 0)
            remainingkills.text += "\t  Ducks:\t" + (duck - levelmanager.duckdead);

        if (boar > 0)
            remainingkills.text += "\t  Boars:\t" + (boar - levelmanager.boardead);

        if (chicken > 0)
            remainingkills.text += "\t  Chicken:\t" + (chicken - levelmanager.chickendead);

        if (stag > 0)
            remainingkills.text += "\t  Stags:\t" + (stag - levelmanager.stagdead);
    }




    /// <summary>
    /// texid must be a valid index in both texture arrays. Material 0 gets the feather texture and
    /// material 1 the base.
    /// </summary>
    public void setColor(int texid)
    {

        birdMaterial[0].mainTexture = birdfeathure[texid];
        birdMaterial[1].mainTexture = birdbase[texid];


    }



}
