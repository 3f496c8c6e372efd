/*
 * Runs a gun store screen that keeps ownership flags, gun selections and the point balance in
 * PlayerPrefs integer keys. Start and the paging methods hide a gun's buy button once that gun's
 * key reads 1, and Update redraws the balance every frame. The next and back methods move one gun
 * panel at a time along shotgun, ak47, m4 and sniper. Each buy method either deducts a fixed price
 * or shows a no-money panel, which image hides 1.2 seconds later. The mainback methods return to
 * the main menu and request an ad while removeads reads 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class storescreen : MonoBehaviour {

	public GameObject storescreened;
	 public GameObject shotgun;
	 public GameObject ak47;
	 public GameObject m4;
	 public GameObject sniper;
	 public GameObject buyyshotgun;
	 public GameObject buyak477;
	 public GameObject buym44;
	 public GameObject buysniperr;
	 public Text totalScore;
	 public GameObject mainmenu;
    public GameObject NetworkPanel;
    public GameObject noMoney;
    static  storescreen _instance;
    public static storescreen Instance;

    private void Start()
    {
        // Instance is only assigned here, so it stays null until this Start has run.
        Instance = this;
        // GetInt returns 0 for a key that was never saved, so a gun that has not been bought keeps
        // its buy button.
        if (PlayerPrefs.GetInt("shotgun") == 1)
        {
            buyyshotgun.SetActive(false);
        }
        if (PlayerPrefs.GetInt("ak47") == 1)
        {
            buyak477.SetActive(false);
        }
		if (PlayerPrefs.GetInt("m4") == 1)
		{
			buym44.SetActive(false);
		}
		if (PlayerPrefs.GetInt("sniper") == 1)
		{
			buysniperr.SetActive(false);
		}
        print(PlayerPrefs.GetInt("Gun2"));
    }
    void Update()
	{
		// The balance is re-read every frame, so a purchase shows the new total immediately.
		totalScore.text = PlayerPrefs.GetInt("totalpoints").ToString();
	}


	/// <summary>
	/// Opens the store with the sniper panel shown and the other three panels hidden.
	/// </summary>
	public void storedd()
	{
        sniper.SetActive(true);
        m4.SetActive(false);
        ak47.SetActive(false);
        storescreened.SetActive(true);
        shotgun.SetActive(false);
        if (PlayerPrefs.GetInt("shotgun") == 1)
        {
            buyyshotgun.SetActive(false);
            
        }
    }
	/// <summary>
	/// Each next method hides the current panel and shows the following one. It re-checks that
	/// gun's key so that an owned gun shows no buy button.
	/// </summary>
	public void next1()
	{
		shotgun.SetActive(false);
		ak47.SetActive(true);

        if (PlayerPrefs.GetInt("ak47") == 1)
        {
            buyak477.SetActive(false);
        }
    }
	public void next2()
	{
		ak47.SetActive(false);
		m4.SetActive(true);
        if (PlayerPrefs.GetInt("m4") == 1)
        {
            buym44.SetActive(false);
        }


    }
    public void next3()
	{
		m4.SetActive(false);
		sniper.SetActive(true);

        if (PlayerPrefs.GetInt("sniper") == 1)
        {
            buysniperr.SetActive(false);
        }
	}
	/// <summary>
	/// The back methods walk the same chain in reverse, applying the same ownership check to the
	/// panel they reveal.
	/// </summary>
	public void back2()
	{
	    shotgun.SetActive(true);
        if (PlayerPrefs.GetInt("shotgun") == 1)
        {
            buyyshotgun.SetActive(false);
        }
        ak47.SetActive(false);
      
    }
	public void back3()
	{
        ak47.SetActive(true);
        if (PlayerPrefs.GetInt("ak47") == 1)
        {
            buyak477.SetActive(false);
        }
        m4.SetActive(false);
    }
	public void back4()
	{
        m4.SetActive(true);
        if (PlayerPrefs.GetInt("m4") == 1)
        {
            buym44.SetActive(false);
        }
        sniper.SetActive(false);
    }
	/// <summary>
	/// All four mainback methods do the same thing. The ad is requested before the store is hidden.
	/// </summary>
	public void mainback1()
	{
        if (PlayerPrefs.GetInt("removeads") == 0)
        {
            AdsManager.Instance.nativeaddLarge();
        }
        storescreened.SetActive(false);
		mainmenu.SetActive(true);
    }
	public void mainback2()
	{
        if (PlayerPrefs.GetInt("removeads") == 0)
        {
            AdsManager.Instance.nativeaddLarge();
        }
        storescreened.SetActive(false);
		mainmenu.SetActive(true);
    }
	public void mainback3()
	{
        if (PlayerPrefs.GetInt("removeads") == 0)
        {
            AdsManager.Instance.nativeaddLarge();
        }
        storescreened.SetActive(false);
		mainmenu.SetActive(true);
    }
	public void mainback4()
	{
        if (PlayerPrefs.GetInt("removeads") == 0)
        {
            AdsManager.Instance.nativeaddLarge();
        }
        storescreened.SetActive(false);
		mainmenu.SetActive(true);
    }
	public void buyshotgun()
	{
		// For example, a balance of 16000 buys the shotgun and leaves 1000, while 14999 shows
		// noMoney instead.
		if(PlayerPrefs.GetInt("totalpoints") >= 15000)
		{
			buyyshotgun.SetActive(false);
			PlayerPrefs.SetInt("shotgun",1);
			PlayerPrefs.SetInt("totalpoints",PlayerPrefs.GetInt("totalpoints")-15000);
		}
		else
		{
			noMoney.SetActive(true);
			// Invoke looks up image by its name string, so renaming that method would stop the
			// panel from hiding.
			Invoke("image", 1.2f);
		}
	}
	public void buyak47()
	{
		// The other prices are 10000 for the ak47, 7500 for the m4 and 5000 for the sniper.
		if(PlayerPrefs.GetInt("totalpoints") >= 10000)
		{
			buyak477.SetActive(false);
			PlayerPrefs.SetInt("ak47",1);
			PlayerPrefs.SetInt("totalpoints",PlayerPrefs.GetInt("totalpoints")-10000);
		}
		else
		{
			noMoney.SetActive(true);
			Invoke("image", 1.2f);
		}
	}
	 
	public void buym4()
	{
		if(PlayerPrefs.GetInt("totalpoints") >= 7500)
		{
			buym44.SetActive(false);
			PlayerPrefs.SetInt("m4",1);
			PlayerPrefs.SetInt("totalpoints",PlayerPrefs.GetInt("totalpoints")-7500);
		}
		else
		{
			noMoney.SetActive(true);
			Invoke("image", 1.2f);
		}
	}
	 
	public void buysniper()
	{
		if(PlayerPrefs.GetInt("totalpoints") >= 5000)
		{
			buysniperr.SetActive(false);
			PlayerPrefs.SetInt("sniper",1);
			PlayerPrefs.SetInt("totalpoints",PlayerPrefs.GetInt("totalpoints")-5000);
		}
		else
		{
			noMoney.SetActive(true);
			Invoke("image", 1.2f);
		}
	}
	 
	
    public void selectshotgun()
    {
        // The selection keys Gun2 to Gun5 are only ever set to 1. Nothing in this class resets
        // them.
        PlayerPrefs.SetInt("Gun2", 1);
    }
    public void selectak47()
    {
        PlayerPrefs.SetInt("Gun3", 1);
    }
    public void selectm4()
    {
        PlayerPrefs.SetInt("Gun4", 1);
    }
    public void selectsniper()
    {
        PlayerPrefs.SetInt("Gun5", 1);
    }
	 
    public void closenetpanel()
    {
        NetworkPanel.SetActive(false);
    }
	public void rewardBtn()
    {
		AdsManager.Instance.Rewardedvideo();
	}
    public void image()
    {
        noMoney.SetActive(false);
    }
}
