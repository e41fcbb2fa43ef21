/*
 * Drives a Unity game's main menu. It switches between the menu, settings and store panels and
 * keeps settings and purchases in PlayerPrefs. Start finds the panels and text elements by name
 * and by child position, so the scene hierarchy's order must match those indices. Update polls
 * every frame: it applies the "Muted" key to global volume, sends Escape to Back, and shows the
 * congratulation panel whenever "AF" exists. Purchase, restore and product-list callbacks write
 * PlayerPrefs or fill the store labels by product name, and Car is a plain data holder.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using AppodealAds.Unity.Api;

public class MenuMain : MonoBehaviour
{
    private GameObject mUI;
    private GameObject sUI;
    private GameObject stUI;
    private GameObject resetUI;
    public Text start;
    public Text st;
    public Text s;

    private AudioSource click;
	bool debugMode = true;

	GameObject Congratz,restoredUI;

    /// <summary>
    /// Chooses by product name. Every branch sets "AF" to 1, and a name not listed still adds
    /// 404000 to "Cash".
    /// </summary>
    public void HandlePurchase(Sdkbox.Product product)
    {
        switch (product.name) 
        {
            case "Remove Ads":
                PlayerPrefs.SetInt("AF", 1);
                break;
            case "100.000 Cash":
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 100000);
                PlayerPrefs.SetInt("AF", 1);
                break;
            case "500.000 Cash":
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 500000);
                PlayerPrefs.SetInt("AF", 1);
                break;
            case "1.000.000 Cash":
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 1000000);
                PlayerPrefs.SetInt("AF", 1);
                break;
            default:
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 404000);
                PlayerPrefs.SetInt("AF", 1);
                break;
        }
    }

    private void Start()
    {
        if(!PlayerPrefs.HasKey("Muted")) {
            PlayerPrefs.SetInt("Muted", 0);
        }

        mUI = GameObject.Find ("MenuUI");
        sUI = GameObject.Find ("SettingsUI");
		stUI = GameObject.Find ("StoreUI");
        // Child indices are positional, so reordering the children under SettingsUI or StoreUI
        // breaks these lookups.
        resetUI = sUI.transform.GetChild(7).gameObject;
		// The panels are found before they are deactivated because GameObject.Find does not return
		// inactive objects.
		mUI.SetActive (true);
		sUI.SetActive (false);
		stUI.SetActive (false);
        resetUI.SetActive(false);

        start = mUI.transform.GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>();
        st = mUI.transform.GetChild(2).GetChild(2).GetChild(0).GetComponent<Text>();
        s = mUI.transform.GetChild(2).GetChild(3).GetChild(0).GetComponent<Text>();

        // Replaces the field's initial value, so debugMode is true only in development builds.
        debugMode = Debug.isDebugBuild;

        click = GetComponent<AudioSource>();

		Congratz = stUI.transform.GetChild(5).gameObject;

        restoredUI = sUI.transform.GetChild(8).gameObject;
    }

    private void Update() 
    {

		// This is reapplied every frame, so a change made by OnOff takes effect on the next frame.
		if (PlayerPrefs.GetInt ("Muted") == 1) 
        {
			AudioListener.volume = 0f;
		} 
        else 
        {
			AudioListener.volume = 1f;
		}

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Back();
		}

		// Only the key's presence is tested, so any stored "AF" value shows the panel.
		if (PlayerPrefs.HasKey ("AF")) 
        {
			Congratz.SetActive (true);
		}
        else
        {
			Congratz.SetActive (false);
		}
    }

    public void StartGame()
    {
        start.text = "Loading...";

		Application.LoadLevel(2);
    }
		
    public void Settings()
    {
		mUI.SetActive (false);
		sUI.SetActive (true);
    }

    public void Store()
    {
		mUI.SetActive(false);
		stUI.SetActive (true);

        // Each store visit by a profile with a "Cheater" key flips GM, so successive visits turn
        // it on and off in turn.
        if (PlayerPrefs.HasKey("Cheater"))
		{
			ToggleGodMode();
		}

        Debug.Log(PlayerPrefs.GetInt("GM"));
    }

    public void Back()
    {
        sUI.SetActive(false);
		stUI.SetActive (false);
        mUI.SetActive(true);
        resetUI.SetActive(false);
    }

    /// <summary>
    /// Flips between 0 and 1. The ON/OFF label is updated only here, not in Start.
    /// </summary>
    public void OnOff()
    {
        if(PlayerPrefs.GetInt("Muted") == 0) 
        {
            PlayerPrefs.SetInt("Muted", 1);
            sUI.transform.GetChild(3).GetChild(0).GetChild(0).GetComponent<Text>().text = "OFF";
        } 
        else 
        {
            PlayerPrefs.SetInt("Muted", 0);
            sUI.transform.GetChild(3).GetChild(0).GetChild(0).GetComponent<Text>().text = "ON";
        }
    }

    public void OnRestored(Sdkbox.Product p)
    {
        PlayerPrefs.SetInt("AF", 1);
    }

    public void RestoredSucessful(bool success, string s)
    {
        if(success)
        {
            restoredUI.SetActive(true);
        }
    }

    public void Reset()
    {
        resetUI.SetActive(true);
    }

	/// <summary>
	/// Adds 100000 cash only in development builds or when a "Cheater" key exists. Otherwise it
	/// does nothing.
	/// </summary>
	public void Restore()
	{
		if (debugMode || PlayerPrefs.HasKey ("Cheater"))
		{
			PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 100000);
		}
	}

	/// <summary>
	/// j picks the store row for each product name. An unknown name uses row 0, the same as "Remove
	/// Ads", so whichever of them comes later overwrites that price label.
	/// </summary>
	public void InitProducts(Sdkbox.Product[] products) 
	{
		int j;

		foreach(var product in products) 
		{
			switch (product.name) 
			{
			case "Remove Ads":
				j = 0;
				break;
			case "100.000 Cash":
				j = 1;
				break;
			case "500.000 Cash":
				j = 2;
				break;
			case "1.000.000 Cash":
				j = 3;
				break;
			default:
				j = 0;
				break;
			}

			stUI.transform.GetChild(4).GetChild(j).GetChild(0).GetChild(0).GetComponent<Text> ().text = product.currencyCode + " " + product.price;
		}
	}

    /// <summary>
    /// Clears every key, including Muted, GM and AF, then sets "CC" before loading the scene at
    /// build index 0.
    /// </summary>
    public void OnOk()
    {
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("CC", 1);

		Application.LoadLevel (0);
    }

    public void OnCancel()
    {
        resetUI.SetActive(false);
        Appodeal.show(128);
    }

    public void Quit()
    {
		Application.Quit();
    }

    /// <summary>
    /// When GM is 0 or missing, collisions between layer 16 and four other layers are ignored and 1
    /// is stored; any other value re-enables them and stores 0. The physics setting lasts only for
    /// the running session, while GM stays saved.
    /// </summary>
    public void ToggleGodMode()
    {
        if (PlayerPrefs.GetInt("GM") == 0)
        {
            Physics.IgnoreLayerCollision(16, 10, true);
            Physics.IgnoreLayerCollision(16, 11, true);
			Physics.IgnoreLayerCollision(16, 18, true);
			Physics.IgnoreLayerCollision(16, 21, true);

            PlayerPrefs.SetInt("GM", 1);
        }
        else
        {
			Physics.IgnoreLayerCollision(16, 10, false);
			Physics.IgnoreLayerCollision(16, 11, false);
			Physics.IgnoreLayerCollision(16, 18, false);
			Physics.IgnoreLayerCollision(16, 21, false);

            PlayerPrefs.SetInt("GM", 0);
        }
    }

    /// <summary>
    /// Returns seconds since local midnight, in the range 0 to 86399. For example, 13:05:09 gives
    /// 46800 + 300 + 9 = 47109.
    /// </summary>
    public int TimeInSeconds()
    {
        DateTime now = DateTime.Now;
        return now.Hour*3600 + now.Minute*60 + now.Second;
    }

    public void Click()
    {
        click.Play();
    }
}

class Car 
{
	public int price;
	public string description;
	public string name;
    public bool unlocked;
	public string maxUpgrades;

	public float s;
	public float t;
	public float h;

    /// <summary>
    /// The integer arguments A, B and C are stored in the float fields s, t and h, and MU is kept
    /// as a string.
    /// </summary>
    public Car(string Name, int Price, string Description, string MU, int A, int B, int C)
    {
        price = Price;
        description = Description;
        name = Name;
        maxUpgrades = MU;
        s = A;
        t = B;
        h = C;
    }
}
