/*
 * Drives the menu scene, where main_ holds three panels: 0 is the main panel, 1 is the level list,
 * and 2 is shown by quitpanel and weapons. Start unlocks level buttons up to the saved "lvl" and
 * opens the level list when gamecontroller.nextlevel has set "levelsmenu". Panels switch through
 * button handlers or through the isplay, isback and isweapon flags that Update polls.
 * levelselection stores the chosen level in the static currentlevel and loads scene 2, whose
 * gamecontroller reads it.
 */
using UnityEngine;
using UnityEngine.UI;

public class mainmenu : MonoBehaviour {

	public GameObject[] main_;


	public GameObject gunselection;
	public GameObject main;
	
	public bool isplay;
	public bool isback;
	public bool isweapon;
	
	/// <summary>
	/// Static so it outlives the scene load; it holds a 1-based level number.
	/// </summary>
	public static int currentlevel;
	/// <summary>
	/// Copied into gamecontroller.totalEne_ when the gameplay scene starts.
	/// </summary>
	public static int totalEnmy_;

	public GameObject levels;
	public GameObject loading;

	public GameObject networkerror;

	public static mainmenu instance;
	void Awake(){
		
	}

	
	// Use this for initialization
	void Start ()
	{
		if (PlayerPrefs.GetInt ("removeads") == 0) {
			AdsManager.Instance.nativeaddLarge ();
		}

		instance = this;
		// home() loads this scene without resetting timeScale, so a paused game would otherwise
		// arrive here frozen.
		Time.timeScale = 1;
		isplay = false;
		isback = false;
		isweapon = false;
		gunselection.SetActive (false);
		if (PlayerPrefs.GetInt ("levelsmenu") == 1) {
			main_[1].SetActive (true);
			main_[0].SetActive (false);
			main_[2].SetActive (false);
			// The flag is used up here, so a later normal start shows the default panels.
			PlayerPrefs.SetInt ("levelsmenu", 0);
		}
		  
		// The bound is inclusive: with lvl 3, children 0 to 3 unlock; with no saved "lvl", GetInt
		// returns 0 and only child 0 unlocks.
		for (int i = 0; i <= PlayerPrefs.GetInt ("lvl"); i++)
		{
			levels.transform.GetChild (i).GetComponent<Button>().interactable = true;
		}
		
	}

	public void quitpanel()
	{
		if (PlayerPrefs.GetInt ("removeads") == 0) {
			AdsManager.Instance.LevelQuittt ();
		}
		main_ [2].SetActive (true);
	}
	public void Networkclose()
	{
		
		networkerror.SetActive (false);
	}


	// Update is called once per frame
	void Update () 
	{	
		// Each handler clears its own flag, so it runs once for each time the flag is set.
		if(isplay)
		{
			play();
		}
		if(isback)
		{
			back();
		}
		if(isweapon)
		{
			weapons();	
		} 
		
	}

	public void yes()
	{
		Application.Quit();
	}
	public void no()
	{
		main_[2].SetActive(false);	
	}
	
	public void gunpanel()
	{
		if (PlayerPrefs.GetInt ("removeads") == 0) {
			AdsManager.Instance.Nativealargedestroy ();
		}
		gunselection.SetActive(true);
		main.SetActive(false);
	}
	
	/// <summary>
	/// Shows panel 1 and hides all the others.
	/// </summary>
	public void play()
	{
		for (int i = 0; i < main_.Length; i++)
		{
			if (i == 1)
			{
				if(!main_[i].activeSelf)
				{
					main_[i].SetActive(true);
				}
			}
			else
			{
				main_[i].SetActive(false);	
			}
		}
		isplay = false;
	}
	
	public void weapons()
	{
		for (int i = 0; i < main_.Length; i++)
		{
			if (i == 2)
			{
				if(!main_[i].activeSelf)
				{
					main_[i].SetActive(true);
				}
			}
			else
			{
				main_[i].SetActive(false);	
			}
		}
		isweapon = false;
	}
	
	/// <summary>
	/// Shows panel 0; the ad calls fire only if that panel was hidden.
	/// </summary>
	public void back()
	{
		for (int i = 0; i < main_.Length; i++)
		{
			if (i == 0)
			{
				if(!main_[i].activeSelf)
				{
					if (PlayerPrefs.GetInt ("removeads") == 0) {
						AdsManager.Instance.BackPressads ();
						AdsManager.Instance.nativeaddLarge ();
					}
					main_[i].SetActive(true);
				}
			}
			else
			{
				main_[i].SetActive(false);	
			}
		}
		isback = false;
	}
	
	public void levelselection(int levelnum)
	{
		// Shown before the scene load starts.
		loading.SetActive (true);
		if (PlayerPrefs.GetInt ("removeads") == 0) {
			AdsManager.Instance.ShowInterstitial ();
			AdsManager.Instance.nativeaddLarge ();
		}
		// Set before the load so the gameplay scene can read the level.
		currentlevel = levelnum;
		Application.LoadLevel(2);
	}

	public void fnc_totalEnemy(int totalEnemy){

		totalEnmy_ = totalEnemy;


	}

	public void rateUs()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.shooteroperation");
	}
	public void Gifad1()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.marksmangame");
	}
	public void Gifad2()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.armorgame");
	}
}
