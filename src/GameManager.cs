/*
 * Runs one play session: Start fills a pool of inactive enemies for each of the eight prefabs in
 * enemy, spawns one, and in tournament mode shows a random target and both team badges. UI and
 * game events then call in to spawn pooled enemies, end the run, pay to continue, pause, resume or
 * reload. Saved progress lives in PlayerPrefs: the beginner counter, coins, the tournament value
 * IntState raised by each result, and an ad counter advanced on game over. The gameOn flag marks
 * live play, so that an application pause opens the pause panel only during active play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

    public GameObject ResultDisp;
	public GameObject[] enemy;
    /// <summary>
    /// One pool per enemy prefab: enemylist1 holds copies of enemy[0], and so on up to enemylist8
    /// for enemy[7]. Start fills each with poolAmount inactive instances.
    /// </summary>
    private List<GameObject> enemylist1;
    private List<GameObject> enemylist2;
    private List<GameObject> enemylist3;
    private List<GameObject> enemylist4;
    private List<GameObject> enemylist5;
    private List<GameObject> enemylist6;
    private List<GameObject> enemylist7;
    private List<GameObject> enemylist8;
	
	/// <summary>
	/// Coin price of continuing after a game over. It starts at 10 in Start and doubles after each
	/// paid continue, so 10, 20, 40.
	/// </summary>
	private int demand;

    public GameObject blade;
    public GameObject Gameover;
    public Text coin;
    public Text high;
    public Text coindemand;
    public GameObject ResumeObject;

    /// <summary>
    /// True while play is live. GameOver and Pause clear it, Resume and both continue paths set it,
    /// and OnApplicationPause reads it.
    /// </summary>
    private bool gameOn;
    public AudioClip clash;
    public AudioClip die;

    public Material[] mat;
    public Renderer render;
    public GameObject lowbalance;

    AdmofiUIManager ads;
    public GameObject nad;
    public GameObject bonus;

    public Text TargetText;
    public int TargetCount;
    public GameObject TargetShow;

    public GameObject GoButton;
    public GameObject RestartButton;
    public GameObject HomeButton;

    public Sprite[] resultSprite;

    /// <summary>
    /// Last enemy type number passed to InstantiateEnemy, stored even when that number matches no
    /// pool.
    /// </summary>
    public int sendData;

    public GameObject overOb;
    public Image oppteam;
    public Image MyTeam;
    public Sprite[] teamlist;

    public Text playerScore;
    public Text opponentScore;
    public GameObject Status;
    public GameObject[] tt;
    public Text StatusText;
    public Text targetalltime;
    /// <summary>
    /// Instances per enemy type. If every instance of a type is already active, InstantiateEnemy
    /// spawns nothing for that type.
    /// </summary>
    public int poolAmount = 2;

    void Start()
	{

        // Requires an object tagged AD. With none, the lookup returns null and the GetComponent
        // call throws.
        ads =
          GameObject.FindGameObjectWithTag("AD").GetComponent<AdmofiUIManager>();

        QualitySettings.SetQualityLevel(0, true);
        // Each block below fills one pool with poolAmount inactive copies, so enemy must hold at
        // least eight prefabs.
        enemylist1 = new List<GameObject>();
        for (int i=0; i<poolAmount;i++)
        {
            GameObject obj = Instantiate(enemy[0]);
            obj.SetActive(false);
            enemylist1.Add(obj);
        }
        enemylist2 = new List<GameObject>();
        for (int i = 0; i < poolAmount; i++)
        {
            GameObject obj = Instantiate(enemy[1]);
            obj.SetActive(false);
            enemylist2.Add(obj);
        }
        enemylist3 = new List<GameObject>();
        for (int i = 0; i < poolAmount; i++)
        {
            GameObject obj = Instantiate(enemy[2]);
            obj.SetActive(false);
            enemylist3.Add(obj);
        }
        enemylist4 = new List<GameObject>();
        for (int i = 0; i < poolAmount; i++)
        {
            GameObject obj = Instantiate(enemy[3]);
            obj.SetActive(false);
            enemylist4.Add(obj);
        }
        enemylist5 = new List<GameObject>();
        for (int i = 0; i < poolAmount; i++)
        {
            GameObject obj = Instantiate(enemy[4]);
            obj.SetActive(false);
            enemylist5.Add(obj);
        }
        enemylist6 = new List<GameObject>();
        for (int i = 0; i < poolAmount; i++)
        {
            GameObject obj = Instantiate(enemy[5]);
            obj.SetActive(false);
            enemylist6.Add(obj);
        }
        enemylist7 = new List<GameObject>();
        for (int i = 0; i < poolAmount; i++)
        {
            GameObject obj = Instantiate(enemy[6]);
            obj.SetActive(false);
            enemylist7.Add(obj);
        }
        enemylist8 = new List<GameObject>();
        for (int i = 0; i < poolAmount; i++)
        {
            GameObject obj = Instantiate(enemy[7]);
            obj.SetActive(false);
            enemylist8.Add(obj);
        }

        // The first 20 starts spawn only type 1 and bump the Beginner counter. After that,
        // Random.Range(1, 9) picks a type from 1 to 8, because the int upper bound is exclusive.
        if (PlayerPrefs.GetInt("Beginner") < 20)
        {
            PlayerPrefs.SetInt("Beginner", PlayerPrefs.GetInt("Beginner") + 1);
            InstantiateEnemy(1);
        }
        else
        {
            InstantiateEnemy(Random.Range(1, 9));
        }
            gameOn = true;
        demand = 10;
        // Integer Random.Range(0, 5) yields 0 to 4, so mat needs at least five materials. The same
        // pick is repeated on each continue.
        render.material = mat[Random.Range(0, 5)];

        // A Tour value of 1 marks tournament mode: the result panel opens over the game with a
        // fresh target and team badges indexed by the saved team numbers.
        if (PlayerPrefs.GetInt("Tour") == 1)
        {
            ResultDisp.SetActive(true);
            overOb.SetActive(true);
            ResultTarget();
            oppteam.overrideSprite = teamlist[PlayerPrefs.GetInt("OppTeam")];
            MyTeam.overrideSprite = teamlist[PlayerPrefs.GetInt("MyTeam")];
        }
    }

    public void GoPLay()
    {
        ResultDisp.SetActive(false);
    }

    /// <summary>
    /// Picks a target from IntState up to IntState + 19, since the int upper bound is exclusive.
    /// With IntState 30, the target falls in 30 to 49. The same value fills three labels.
    /// </summary>
    public void ResultTarget()
    {
        TargetCount = Random.Range(PlayerPrefs.GetInt("IntState"), PlayerPrefs.GetInt("IntState") + 20);
        TargetText.text = ""+TargetCount;
        opponentScore.text = "" + TargetCount;
        targetalltime.text = "" + TargetCount;
    }
    public void Restart()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
    /// <summary>
    /// Win, Loss and Draw share one layout: they show the result panel and status text, hide tt[0],
    /// tt[1], the game over panel and the Go button, and show Restart and Home. They differ only in
    /// text and in how much IntState rises: 3, 1 or 2.
    /// </summary>
    public void Win()
    {
        ResultDisp.SetActive(true);
        // IntState grows only while below 600, so it can top out at 602, for example 599 plus 3
        // for a win.
        if (PlayerPrefs.GetInt("IntState") < 600)
        {
            PlayerPrefs.SetInt("IntState", PlayerPrefs.GetInt("IntState") + 3);
        }
        Status.SetActive(true);
        tt[0].SetActive(false);
        tt[1].SetActive(false);
        StatusText.text = "YOU WIN!";
        GoButton.SetActive(false);
        RestartButton.SetActive(true);
        HomeButton.SetActive(true);
        Gameover.SetActive(false);
    }
    public void Loss()
    {
        ResultDisp.SetActive(true);
        if (PlayerPrefs.GetInt("IntState") < 600)
        {
            PlayerPrefs.SetInt("IntState", PlayerPrefs.GetInt("IntState") + 1);
        }
        Status.SetActive(true);
        tt[0].SetActive(false);
        tt[1].SetActive(false);
        StatusText.text = "YOU LOSE!";
        GoButton.SetActive(false);
        RestartButton.SetActive(true);
        HomeButton.SetActive(true);
        Gameover.SetActive(false);
    }
    public void Draw()
    {
        ResultDisp.SetActive(true);
        if (PlayerPrefs.GetInt("IntState") < 600)
        {
            PlayerPrefs.SetInt("IntState", PlayerPrefs.GetInt("IntState") + 2);
        }
        Status.SetActive(true);
        tt[0].SetActive(false);
        tt[1].SetActive(false);
        StatusText.text = "DRAW!";
        GoButton.SetActive(false);
        RestartButton.SetActive(true);
        HomeButton.SetActive(true);
        Gameover.SetActive(false);
    }
	/// <summary>
	/// Activates the first inactive pooled enemy of type n (1 to 8) at x = 0, with a fixed or
	/// random height per type. Values outside 1 to 8 spawn nothing.
	/// </summary>
	public void InstantiateEnemy(int n)
	{
        sendData = n;
        switch (n) {
		case 1:
                for(int i=0;i< enemylist1.Count; i++)
                {
                    if (!enemylist1[i].activeInHierarchy)
                    {
                        enemylist1[i].transform.position = new Vector2(0, Random.Range(1.3f, 3f));
                        enemylist1[i].SetActive(true);
                        break;
                    }
                }
			break;
		case 2:
                for (int i = 0; i < enemylist2.Count; i++)
                {
                    if (!enemylist2[i].activeInHierarchy)
                    {
                        enemylist2[i].transform.position = new Vector2(0, 2.5f);
                        enemylist2[i].SetActive(true);
                        break;
                    }
                }
            break;
		case 3:
                for (int i = 0; i < enemylist3.Count; i++)
                {
                    if (!enemylist3[i].activeInHierarchy)
                    {
                        enemylist3[i].transform.position = new Vector2(0, 2.5f);
                        enemylist3[i].SetActive(true);
                        break;
                    }
                }
            break;
		case 4:
                for (int i = 0; i < enemylist4.Count; i++)
                {
                    if (!enemylist4[i].activeInHierarchy)
                    {
                        enemylist4[i].transform.position = new Vector2(0, Random.Range(1.3f, 3f));
                        enemylist4[i].SetActive(true);
                        break;
                    }
                }
                break;
		case 5:
                for (int i = 0; i < enemylist5.Count; i++)
                {
                    if (!enemylist5[i].activeInHierarchy)
                    {
                        enemylist5[i].transform.position = new Vector2(0, Random.Range(2f, 2.5f));
                        enemylist5[i].SetActive(true);
                        break;
                    }
                }
                break;
		case 6:
                for (int i = 0; i < enemylist6.Count; i++)
                {
                    if (!enemylist6[i].activeInHierarchy)
                    {
                        enemylist6[i].transform.position = new Vector2(0, Random.Range(2f, 2.5f));
                        enemylist6[i].SetActive(true);
                        break;
                    }
                }
                break;
		case 7:
                for (int i = 0; i < enemylist7.Count; i++)
                {
                    if (!enemylist7[i].activeInHierarchy)
                    {
                        enemylist7[i].transform.position = new Vector2(0, Random.Range(1.3f, 2.5f));
                        enemylist7[i].SetActive(true);
                        break;
                    }
                }
                break;
		case 8:
                for (int i = 0; i < enemylist1.Count; i++)
                {
                    if (!enemylist8[i].activeInHierarchy)
                    {
                        enemylist8[i].transform.position = new Vector2(0,2.5f);
                        enemylist8[i].SetActive(true);
                        break;
                    }
                }
                break;
		default:
			break;
		}
	}
    public void Sound()
    {
        GetComponent<AudioSource>().PlayOneShot(clash);
    }

    /// <summary>
    /// Ends the run: plays the death sound and clears gameOn so an app pause won't open the pause
    /// panel. It then fills the game over panel with saved coins, best score and the current
    /// continue price, and starts the ad countdown.
    /// </summary>
    public void GameOver()
    {
        GetComponent<AudioSource>().PlayOneShot(die);
		gameOn = false;
		coin.text = "" + PlayerPrefs.GetInt("coins");
        high.text = "" + PlayerPrefs.GetInt("HighestScore");
        coindemand.text = "" + demand;
        Gameover.SetActive(true);
        StartCoroutine(count());
    }

    /// <summary>
    /// Waits 0.3 s of real time, which Time.timeScale does not slow, then counts game overs in ADE.
    /// When ADE reaches 4 it resets to 0 and shows an interstitial, so starting from 0 the fourth
    /// game over shows one.
    /// </summary>
    IEnumerator count()
    {
        float waitTime = Time.realtimeSinceStartup + 0.3f;
        while (Time.realtimeSinceStartup < waitTime)
        {
            yield return 0;
        }
        PlayerPrefs.SetInt("ADE", PlayerPrefs.GetInt("ADE") + 1);
        if(PlayerPrefs.GetInt("ADE")==4)
        {
            PlayerPrefs.SetInt("ADE", 0);
            ads.AdShowInterstial();
        }
    }
    /// <summary>
    /// When the app is sent to the background during live play, this pauses the game. Nothing
    /// happens on return, so Resume must be called to continue.
    /// </summary>
    void OnApplicationPause(bool p)
    {
        if(p)
        {
            if(gameOn)
            {
                Pause();
            }
        }
    }

    public void Home()
    {
        Application.LoadLevel("Menu");
    }

    /// <summary>
    /// Freezes scaled time by setting Time.timeScale to 0. Resume restores it to 1.
    /// </summary>
    public void Pause()
    {
        ResumeObject.SetActive(true);
        Time.timeScale = 0;
        gameOn = false;
    }

    public void Resume()
    {
        Time.timeScale = 1;
        ResumeObject.SetActive(false);
        gameOn = true;
    }
    
    /// <summary>
    /// In tournament mode, continues in place without charging coins: it resets the blade via
    /// ResetData_Wicket and picks a new material. Otherwise it reloads the current scene.
    /// </summary>
    public void NoButton()
    {
        if (PlayerPrefs.GetInt("Tour") == 1)
        {
            blade.transform.position = new Vector2(0, -2.5f);
            blade.SetActive(true);
            blade.GetComponent<Blade>().ResetData_Wicket();
            GameObject.FindGameObjectWithTag("BG").GetComponent<BGMOVE>().offset = 0.5f;
            render.material = mat[Random.Range(0, 5)];
            Gameover.SetActive(false);
            gameOn = true;
        }
        else
        {
            Application.LoadLevel(Application.loadedLevel);
        }
    }

    public void VideoButton()
    {
        ads.AdShowIncentivise();
    }


    /// <summary>
    /// Charges the current demand and doubles it before continuing. With 25 coins and a demand of
    /// 10, coins become 15 and the next continue costs 20. Too few coins opens the low balance
    /// panel instead.
    /// </summary>
    public void ninjacoinpay()
    {
        if (PlayerPrefs.GetInt("coins") >= demand)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - demand);
            demand = demand * 2;
            gameRestart();
        }
        else
        {
            LowBalance();
        }
    }

    /// <summary>
    /// Continues without reloading the scene. Needs an object tagged BG that has a BGMOVE
    /// component.
    /// </summary>
    public void gameRestart()
    {
		blade.transform.position = new Vector2(0, -2.5f);
        blade.SetActive(true);
		blade.GetComponent<Blade>().ResetData ();
        GameObject.FindGameObjectWithTag("BG").GetComponent<BGMOVE>().offset = 0.5f;
        render.material = mat[Random.Range(0, 5)];
        Gameover.SetActive(false);
		gameOn = true;
    }
    private void LowBalance()
    {
        lowbalance.SetActive(true);
    }
    public void NoAds()
    {
        nad.SetActive(true);
    }

    /// <summary>
    /// Adds 2 coins to the saved balance, then calls CoinsSet on the blade's Blade component and
    /// shows the bonus panel.
    /// </summary>
    public void GiveCoins()
    {
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 2);
        blade.GetComponent<Blade>().CoinsSet();
        bonus.SetActive(true);
    }
}
