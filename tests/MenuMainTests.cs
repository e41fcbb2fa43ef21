/*
 * Drives MenuMain the way Program does, by method names sent through the stub's SendMessage plus
 * direct calls to its store callbacks, then checks what the stub engine recorded. xUnit builds a
 * new instance for each test, so each one starts with a new MenuMain, empty PlayerPrefs and a
 * Start already sent. Objects found by name, AudioListener.volume, Application state and Physics
 * are static in the stub and are not reset between tests.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuMainTests
{
    MenuMain menu = new MenuMain();

    public MenuMainTests()
    {
        PlayerPrefs.DeleteAll();
        Send("Start");
    }

    /// <summary>
    /// Names are delivered in the order given; a name with no matching method is only logged by the
    /// stub.
    /// </summary>
    void Send(params string[] methods)
    {
        foreach (string method in methods)
        {
            menu.SendMessage(method);
        }
    }

    /// <summary>
    /// In the stub, child i of an object is the object named by its name plus "/" plus i, so
    /// At("StoreUI", 4, 3, 0, 0) walks to the object named "StoreUI/4/3/0/0".
    /// </summary>
    static GameObject At(string name, params int[] path)
    {
        Transform t = GameObject.Find(name).transform;
        foreach (int i in path)
        {
            t = t.GetChild(i);
        }
        return t.gameObject;
    }

    static string Label(string name, params int[] path) { return At(name, path).GetComponent<Text>().text; }

    [Fact]
    public void StartShowsOnlyTheMainScreen()
    {
        Assert.True(At("MenuUI").activeSelf);
        // Child objects begin inactive in the stub, so these checks pass unless something showed
        // them.
        Assert.False(At("SettingsUI").activeSelf || At("StoreUI").activeSelf || At("SettingsUI", 7).activeSelf);
        Assert.True(PlayerPrefs.HasKey("Muted"));
    }

    [Fact]
    public void ButtonsAndEscapeMoveBetweenScreens()
    {
        Send("Settings");
        Assert.True(At("SettingsUI").activeSelf);
        Send("Back", "Store");
        Assert.False(At("SettingsUI").activeSelf);
        Assert.True(At("StoreUI").activeSelf);
        // A key press is simulated by setting keyDown only around one Update and then clearing it,
        // the same way Program does.
        Input.keyDown = KeyCode.Escape;
        Send("Update");
        Input.keyDown = KeyCode.None;
        Assert.False(At("StoreUI").activeSelf);
    }

    [Fact]
    public void OnOffMutesThenUnmutes()
    {
        Send("OnOff", "Update");
        Assert.Equal("OFF", Label("SettingsUI", 3, 0, 0));
        Assert.Equal(0f, AudioListener.volume);
        Send("OnOff", "Update");
        Assert.Equal("ON", Label("SettingsUI", 3, 0, 0));
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void StartGameLoadsLevelTwo()
    {
        Send("StartGame");
        Assert.Equal("Loading...", Label("MenuUI", 2, 1, 0));
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void PurchaseAddsCashAndShowsAdsFreeBadge()
    {
        Send("Update");
        Assert.False(At("StoreUI", 5).activeSelf);
        menu.HandlePurchase(new Sdkbox.Product { name = "500.000 Cash" });
        menu.HandlePurchase(new Sdkbox.Product { name = "Unknown" });
        Assert.Equal(904000, PlayerPrefs.GetInt("Cash"));
        Send("Update");
        Assert.True(At("StoreUI", 5).activeSelf);
    }

    [Fact]
    public void RestoreShowsPanelOnlyOnSuccess()
    {
        menu.RestoredSucessful(false, "");
        Assert.False(At("SettingsUI", 8).activeSelf);
        menu.OnRestored(new Sdkbox.Product());
        Assert.Equal(1, PlayerPrefs.GetInt("AF"));
        menu.RestoredSucessful(true, "");
        Assert.True(At("SettingsUI", 8).activeSelf);
    }

    [Fact]
    public void InitProductsWritesPricesInTheirSlots()
    {
        // Each price is expected as the currency code, a space and the price, and in a slot chosen
        // by product name rather than by array order.
        menu.InitProducts(new[] { new Sdkbox.Product { name = "1.000.000 Cash", currencyCode = "EUR", price = "9" }, new Sdkbox.Product { name = "Remove Ads", currencyCode = "USD", price = "1" } });
        Assert.Equal("EUR 9", Label("StoreUI", 4, 3, 0, 0));
        Assert.Equal("USD 1", Label("StoreUI", 4, 0, 0, 0));
    }

    [Fact]
    public void ResetKeepsProgressOnCancelAndDeletesItOnOk()
    {
        PlayerPrefs.SetInt("Cash", 5);
        Send("Reset");
        Assert.True(At("SettingsUI", 7).activeSelf);
        Send("OnCancel");
        Assert.False(At("SettingsUI", 7).activeSelf);
        Assert.Equal(5, PlayerPrefs.GetInt("Cash"));
        Send("OnOk");
        Assert.False(PlayerPrefs.HasKey("Cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("CC"));
        // Application.loadedLevel is static, so this value is whatever the last LoadLevel call in
        // the run set.
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void CheatsWorkOnlyForCheaters()
    {
        Send("Restore", "Store");
        // Both keys are 0 when missing, so their sum being 0 means neither Restore nor Store set
        // them.
        Assert.Equal(0, PlayerPrefs.GetInt("Cash") + PlayerPrefs.GetInt("GM"));
        PlayerPrefs.SetInt("Cheater", 1);
        Send("Restore", "Store");
        Assert.Equal(100000, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("GM"));
        // The stub keys each pair by its argument order, so only the calls (16, 10) and (16, 21)
        // are matched here, not (10, 16).
        Assert.True(Physics.GetIgnoreLayerCollision(16, 10) && Physics.GetIgnoreLayerCollision(16, 21));
        menu.ToggleGodMode();
        Assert.False(Physics.GetIgnoreLayerCollision(16, 10) || Physics.GetIgnoreLayerCollision(16, 21));
    }

    [Fact]
    public void ClickQuitAndTimeInSeconds()
    {
        // Quit in the stub only clears Application.isPlaying, the same flag that ends Program's
        // loop.
        Send("Click", "Quit");
        Assert.True(menu.GetComponent<AudioSource>().isPlaying);
        Assert.False(Application.isPlaying);
        // Seconds since midnight are read before and after the call, so the result must fall
        // between the two reads.
        int before = (int)DateTime.Now.TimeOfDay.TotalSeconds;
        Assert.InRange(menu.TimeInSeconds(), before, (int)DateTime.Now.TimeOfDay.TotalSeconds);
    }
}
