/*
 * Checks the menu scene: its loading screen, ads, offers and music at start, the about, settings
 * and quality dialogs, link buttons, level selection and its locks, rewarded and bought unlocks
 * with restore, and the saved volume sliders. Each test begins on the menu that GameTest's
 * constructor has loaded and run for 6 s from a cleared save, issues MenuHandler or SoundManager
 * commands through Do, and asserts on objects found by name, PlayerPrefs values and lines in the
 * captured log, so ClearLog comes before any check that something was not logged.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// A level button's first child shows while that level is locked.
    /// </summary>
    static bool Locked(int level) => Find("Level" + level).transform.GetChild(0).gameObject.activeSelf;

    [Fact]
    public void Start_LoadsThenShowsMenuWithAdsOffersAndMusic()
    {
        // Reloads the menu the constructor already showed, so the loading screen is timed afresh:
        // shown after 1 s, gone after 5.1 s.
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        Do("wait 1");
        Assert.True(Active("Loading"));
        Do("wait 4.1");
        Assert.False(Active("Loading"));
        Assert.Contains("Ad shown: banner", Log);
        Assert.Contains("Ad shown: interstitial, place 1", Log);
        Assert.Equal("Privacy1", Find("PrivacyButton").GetComponent<Image>().sprite.name);
        Assert.Equal(Menu.aboutUs_text, Menu.aboutUs_Text_UI.text);
        Assert.All(Menu.aboutUsDialoug_InteractiveButtons, button => Assert.False(button.activeSelf));
        Assert.True(Active("RemoveAdsButton") && Active("UnlockGameButton") && Menu.unlockAllButton.activeSelf);
        Assert.True(Music.isPlaying);
        Assert.Equal("MenuMusic", Music.clip.name);
        Assert.Equal(0.5f, Music.volume);
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void Start_HidesOffersAlreadyBought()
    {
        PlayerPrefs.SetInt("RemoveAds", 1);
        PlayerPrefs.SetInt("UnlockGame", 1);
        PlayerPrefs.SetInt("unlockLevel", 5);
        // Cleared after the constructor's first menu, so the reloaded menu with RemoveAds set must
        // log no ad at all and, at unlockLevel 5, hide the rewarded and unlock-all buttons.
        ClearLog();
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        Do("wait 6");
        Assert.False(Active("RemoveAdsButton") || Active("UnlockGameButton"));
        Assert.False(Menu.unlockAllButton.activeSelf || Menu.rewardedAdsButton.activeSelf);
        Assert.DoesNotContain("Ad shown", Log);
    }

    [Fact]
    public void AboutUsAndSettingsDialogs_OpenAndClose()
    {
        Do("MenuHandler aboutUsDialoug true");
        Assert.True(Active("AboutUs"));
        Do("MenuHandler aboutUsDialoug false", "MenuHandler settingsDialoug true");
        Assert.False(Active("AboutUs"));
        Assert.True(Active("Settings"));
        Do("MenuHandler settingsDialoug false");
        Assert.False(Active("Settings"));
    }

    [Theory]
    [InlineData(1, 1, 0, "LowOn")]
    [InlineData(2, 3, 0, "MediumOn")]
    [InlineData(3, 5, 2, "HighOn")]
    public void Quality_SetsLevelAntialiasingAndPressedButton(int button, int level, int antiAliasing, string sprite)
    {
        Do("MenuHandler changeQuality_Settings " + button);
        Assert.Equal(level, QualitySettings.GetQualityLevel());
        Assert.Equal(antiAliasing, QualitySettings.antiAliasing);
        var sprites = new[] { Menu.lowButton, Menu.mediumButton, Menu.highButton }.Select(image => image.sprite.name);
        // Exactly one of the three quality buttons has a sprite ending in "On", and it is the
        // pressed one; button 3 also sets quality 5 and antialiasing 2.
        Assert.Equal(new[] { sprite }, sprites.Where(name => name.EndsWith("On")));
    }

    [Fact]
    public void Links_OpenTheirUrls_RateAndMoreAppsLogEvents()
    {
        Do("MenuHandler privacyButton_Click", "MenuHandler rateUSButton", "MenuHandler moreAppsButton", "MenuHandler visitFacebook",
            "MenuHandler visitYoutube", "MenuHandler visitTwitter", "MenuHandler visitGooglePlus");
        // Seven link commands must open seven URLs; five are checked by value, and rate and more
        // apps also log an analytics event each.
        Assert.Equal(7, Regex.Matches(Log, "Open URL: ").Count);
        foreach (string link in new[] { Menu.privacyLinks[1], Menu.fb_Link, Menu.youTube_Link, Menu.twitterLink, Menu.gPlus_Link })
            Assert.Contains("Open URL: " + link, Log);
        Assert.Contains("Analytics: User Rated", Log);
        Assert.Contains("Analytics: More Apps", Log);
    }

    [Fact]
    public void LevelSelection_ShowsUnlockedLevels_EscapeGoesBackThenAsksExitAd()
    {
        Do("MenuHandler playButton");
        Assert.True(Active("LevelSelection") && !Active("MainMenu"));
        // On a cleared save only level 1 is unlocked.
        Assert.False(Locked(1));
        Assert.True(Locked(2));
        ClearLog();
        Do("key Escape");
        Assert.True(Active("MainMenu") && !Active("LevelSelection"));
        Assert.Contains("Ad shown: interstitial, place 1", Log);
        Do("key Escape");
        // Escape from level selection returns to the main menu with an interstitial; a second
        // Escape there asks for the exit ad.
        Assert.Contains("Ad shown: exit interstitial", Log);
    }

    [Fact]
    public void PlayLevel_UnlockedLoadsGameplay_LockedDoesNothing()
    {
        Do("MenuHandler playButton", "MenuHandler PlayLevel 2");
        // A locked level leaves the menu scene loaded; an unlocked one saves Selected_level, shows
        // ad place 5 and loads scene 2.
        Assert.Equal(1, Scene);
        Do("MenuHandler PlayLevel 1");
        Assert.Equal(1, PlayerPrefs.GetInt("Selected_level"));
        Assert.Contains("Ad shown: interstitial, place 5", Log);
        Assert.Equal(2, Scene);
        Assert.True(Active("GameplayHandler"));
    }

    [Fact]
    public void RewardedVideo_UnlocksOneMoreLevel_LastLevelRemovesOffers()
    {
        Do("MenuHandler playButton", "MenuHandler showRewardedAd");
        // A rewarded video raises unlockLevel by one, 1 to 2; from 4 it reaches 5, the last level,
        // and both offer buttons disappear.
        Assert.Equal(2, PlayerPrefs.GetInt("unlockLevel"));
        Assert.False(Locked(2));
        Assert.True(Locked(3) && Active("RewardedAdsButton"));
        PlayerPrefs.SetInt("unlockLevel", 4);
        Do("MenuHandler showRewardedAd");
        Assert.False(Locked(5) || Active("RewardedAdsButton") || Active("UnlockAllButton"));
    }

    [Fact]
    public void Purchases_Unpaid_ReachTheStoreAndFail()
    {
        Do("MenuHandler RemoveAdsButtonPressed", "MenuHandler unlockAllCarsButtonPressed", "MenuHandler unlockAllGameButtonPressed",
            "MenuHandler RestoreButtonClick", "MenuHandler playButton", "MenuHandler unlockAllLevelButtonPressed");
        // With nothing in Bought, each of the four purchases logs "not paid" and no flag is saved;
        // GetInt gives 0 for the missing keys, so the sum must be 0.
        Assert.Equal(4, Regex.Matches(Log, "Store: purchase .* not paid").Count);
        Assert.Contains("Store: restore", Log);
        Assert.Contains("Remove Ads InApp Canceled", Log);
        Assert.Contains("Unlock All(Levels) InApp Canceled", Log);
        Assert.True(Locked(2) && Active("UnlockAllButton"));
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds") + PlayerPrefs.GetInt("UnlockAllcars") + PlayerPrefs.GetInt("UnlockGame"));
    }

    [Fact]
    public void Purchases_Bought_TakeEffect_AndRestoreBringsThemBack()
    {
        // The SKU order matters: product 0 removes ads and product 1 unlocks levels up to 5;
        // products 2 and 3 are added together before both presses.
        string[] products = GSSInAppPurchases.instance.SKUS.Select(sku => sku.ID).ToArray();
        GSSInAppPurchases.Bought.Add(products[0]);
        Do("MenuHandler RemoveAdsButtonPressed");
        Assert.False(Active("RemoveAdsButton"));
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        GSSInAppPurchases.Bought.Add(products[1]);
        Do("MenuHandler playButton", "MenuHandler unlockAllLevelButtonPressed");
        Assert.Equal(5, PlayerPrefs.GetInt("unlockLevel"));
        Assert.False(Locked(5) || Active("UnlockAllButton"));
        GSSInAppPurchases.Bought.Add(products[2]);
        GSSInAppPurchases.Bought.Add(products[3]);
        Do("MenuHandler unlockAllCarsButtonPressed", "MenuHandler unlockAllGameButtonPressed");
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockAllcars"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockGame"));
        Assert.False(Menu.unlockGameButton.activeSelf);
        ClearLog();
        Do("MenuHandler backButton");
        // RemoveAds is bought, so leaving level selection shows no ad.
        Assert.DoesNotContain("Ad shown", Log);

        PlayerPrefs.DeleteAll();
        Do("MenuHandler RestoreButtonClick");
        // After the saves are wiped, restore must write back every bought flag and unlockLevel 5.
        Assert.Equal(new[] { 1, 1, 1, 5 }, new[] { "RemoveAds", "UnlockAllcars", "UnlockGame", "unlockLevel" }.Select(key => PlayerPrefs.GetInt(key)));
    }

    [Fact]
    public void Sound_SlidersSetAndSaveVolumes_ReadBackAtNextMenuStart()
    {
        Do("SoundManager set_AudioListinerVolume 0.3", "SoundManager set_AudioListinerMusic 0.2");
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(0.2f, Music.volume);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("savedVolume"));
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("savedMusicVolume"));
        Play(1);
        Do("GameplayHandler home", "wait 0.1");
        // Volumes saved by the sliders are read back into them when the menu starts again, 0.1 s
        // after returning home.
        Assert.Equal(0.3f, Menu.volumeSilder_ref.value);
        Assert.Equal(0.2f, Menu.musicSilder_ref.value);
        Assert.Equal(0.2f, Music.volume);
        // Exactly one SoundManager root exists after the round trip, so returning to the menu must
        // not add a second one.
        Assert.Single(UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects(), root => root.name == "SoundManager");
    }
}
