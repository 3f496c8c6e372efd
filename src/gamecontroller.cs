/*
 * Runs one gameplay scene. Start places the player at the spawn point for the level held in the
 * menu's static mainmenu.currentlevel and activates that level's enemy group. Each frame, Update
 * polls the public iswin and isLevelFail flags, which other code sets, and switches the main_menu
 * panels (0 on a win, 2 on a fail, 1 on pause) while hiding the map. It also copies player health
 * and the kill count into the UI. Ad calls run only while PlayerPrefs "removeads" is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class gamecontroller : MonoBehaviour {

	public GameObject player;
	public GameObject[] playerPosition;

	public GameObject[] enemies;

	public GameObject[] main_menu;

	public bool iswin;
	public bool isLevelFail;


	public static gamecontroller instance;

	public Text killed_ene;
	public static int totalEne_;
	public Slider playerhealth;
	public GameObject map;
	// Use this for initialization
	void Start () 
	{
		// currentlevel keeps its static default of 0 when no level was chosen, so it falls back to
		// level 3.
		if(mainmenu.currentlevel == 0)
		{
			mainmenu.currentlevel = 3;
		}
		totalEne_ = mainmenu.totalEnmy_;

		if (PlayerPrefs.GetInt ("removeads") == 0) {
			AdsManager.Instance.Nativealargedestroy ();
		}

		instance = this;
		// Levels are 1-based, so level n spawns at playerPosition[n-1]; level 3 uses
		// playerPosition[2].
		player.transform.position = playerPosition[(mainmenu.currentlevel-1)].transform.position;
		// Level n activates enemies[n-1], following the same mapping; only levels 1 to 12 activate
		// a group.
		if (mainmenu.currentlevel == 1) 
		{
			enemies [0].SetActive (true);
		}
		if (mainmenu.currentlevel == 2) 
		{
			enemies [1].SetActive (true);
		}
		if (mainmenu.currentlevel == 3) 
		{
			enemies [2].SetActive (true);
		}
		if (mainmenu.currentlevel == 4) 
		{
			enemies [3].SetActive (true);
		}
		if (mainmenu.currentlevel == 5) 
		{
			enemies [4].SetActive (true);
		}
		if (mainmenu.currentlevel == 6) 
		{
			enemies [5].SetActive (true);
		}
		if (mainmenu.currentlevel == 7) 
		{
			enemies [6].SetActive (true);
		}
		if (mainmenu.currentlevel == 8) 
		{
			enemies [7].SetActive (true);
		}
		if (mainmenu.currentlevel == 9) 
		{
			enemies [8].SetActive (true);
		}
		if (mainmenu.currentlevel == 10) 
		{
			enemies [9].SetActive (true);
		}
		if (mainmenu.currentlevel == 11) 
		{
			enemies [10].SetActive (true);
		}
		if (mainmenu.currentlevel == 12) 
		{
			enemies [11].SetActive (true);
		}

		iswin = false;
		isLevelFail = false;
		// Time.timeScale carries over between scenes, and pause sets it to 0, so it is reset here.
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// win and fail clear their own flag, so their panel and ad calls run once for each time
		// the flag is set.
		if(isLevelFail)
		{
			fail ();
		}
		if(iswin)
		{
			win ();
			level_complete ();
		}
		// Scales hitPoints by 1/100, so 50 hit points gives a slider value of 0.5.
		playerhealth.value = FPSPlayer.instance.hitPoints / 100f;
		killed_ene.text = WeaponBehavior.t_kill.ToString ();	
	}

	/// <summary>
	/// Shows panel 0 only if it is not already active, which stops repeat ad calls, and hides every
	/// other panel along with the map.
	/// </summary>
	public void win()
	{
		for (int i = 0; i < main_menu.Length; i++)
		{
			if (i == 0)
			{
				if(!main_menu[i].activeSelf)
				{ 
					if (PlayerPrefs.GetInt ("removeads") == 0) {
						AdsManager.Instance.LevelCompleteee ();
						AdsManager.Instance.nativeaddLarge ();
					}
					main_menu[i].SetActive(true);
				}
			}
			else
			{
				main_menu[i].SetActive(false);	
				map.SetActive (false);
			}
		}
		iswin = false;
	}

	/// <summary>
	/// Works like win, but panel 2 is the one shown.
	/// </summary>
	public void fail()
	{
		for (int i = 0; i < main_menu.Length; i++)
		{
			if (i == 2)
			{
				if(!main_menu[i].activeSelf)
				{
					if (PlayerPrefs.GetInt ("removeads") == 0) {
						AdsManager.Instance.LevelFailleddd ();
						AdsManager.Instance.nativeaddLarge ();
					}
					main_menu[i].SetActive(true);
				}
			}
			else
			{
				main_menu[i].SetActive(false);	
				map.SetActive (false);
			}
		}
		isLevelFail = false;
	}

	/// <summary>
	/// Freezes the game by setting timeScale to 0; resume undoes this.
	/// </summary>
	public void pause()
	{

		if (PlayerPrefs.GetInt ("removeads") == 0) {
			AdsManager.Instance.LevelPauseddd ();
			AdsManager.Instance.nativeaddLarge ();
		}
		map.SetActive (false);
		Time.timeScale = 0;
		main_menu[1].SetActive(true);
	}

	public void resume()
	{
		

		if (PlayerPrefs.GetInt ("removeads") == 0) {
			AdsManager.Instance.Nativealargedestroy ();
		}
		map.SetActive (true);
		Time.timeScale = 1;
		main_menu[1].SetActive(false);
	}
	
	public void restart()
	{


		map.SetActive (true);
		Time.timeScale = 1;
		// Reloads the scene that is currently open.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void nextlevel()
	{
		// This flag tells mainmenu.Start to open the levels panel directly.
		PlayerPrefs.SetInt ("levelsmenu", 1);

		if (PlayerPrefs.GetInt ("removeads") == 0) {
			AdsManager.Instance.nativeaddLarge ();
		}

		Application.LoadLevel(1);	
	}
	
	public void home()
	{
		Application.LoadLevel(0);
	}

	/// <summary>
	/// Runs right after win. It only ever raises the saved "lvl", which mainmenu uses to unlock
	/// level buttons.
	/// </summary>
	public void level_complete()
	{
		if (mainmenu.currentlevel >= PlayerPrefs.GetInt ("lvl"))
		{
			PlayerPrefs.SetInt ("lvl", mainmenu.currentlevel);
		}
	}

}
