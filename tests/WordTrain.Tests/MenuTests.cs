/*
 * Checks the menu scenes through the player: the language choice and when it is saved, the play
 * counter and banner, the save file round trip, the remove-ads purchase, the notification button
 * and the background scaling. Game.Start gives each test a fresh data folder, and the save file
 * sits in that folder.
 */
using System.Reflection;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

public class MenuTests
{
    /// <summary>
    /// Names the language toggles that are on, in this fixed order, so a single chosen language
    /// gives a single name.
    /// </summary>
    static string Toggles() => string.Join(" ", new[] { "Swedish", "English", "Dutch", "Danish", "Norwegian" }
        .Where(l => GameObject.Find(l).GetComponent<Toggle>().isOn));

    static string SavePath => Path.Combine(Application.persistentDataPath, "gameInfo.dat");

    [Fact]
    public void TheChosenLanguageIsSavedAtOnceAndStartsTheNextRun()
    {
        Game.Start();
        Player.Do("click Settings");
        // A new run starts on language 0, shown as Swedish.
        Assert.Equal("Swedish", Toggles());

        Player.Do("click SetEnglish");
        Assert.Equal("English", Toggles());
        Assert.Equal(1, PersistData.Load().LangID);

        // With the file gone, clicking the language that is already chosen writes nothing, so
        // choosing it again does not save.
        File.Delete(SavePath);
        Player.Do("click SetEnglish");
        Assert.False(File.Exists(SavePath));
        Player.Do("click SetDanish");
        Assert.StartsWith("== Start ==", Player.Do("click MainMenu"));

        // The in-memory language is reset, so the 3 that follows must come from the file Loading
        // reads.
        WordSettings.currentSelectLanguage = 0;
        Player.Do("load Loading");
        Assert.Equal(3, WordSettings.currentSelectLanguage);
        Player.Do("click Settings");
        Assert.Equal("Danish", Toggles());
        Player.Do("click MainMenu");
        Player.Do("click PraceticePlay");
        // The Danish choice carries into practice as the flag sprite named dk.
        Assert.Equal("dk", GameObject.Find("Flag").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void EachMenuStartCountsAPlayAndTheBannerShowsAfterFivePlaysWithAdsOn()
    {
        Game.Start("Start");
        // A fresh folder has no save file, and the language defaults to 0.
        Assert.Null(PersistData.Load());
        Assert.Equal(0, WordSettings.currentSelectLanguage);

        PersistData.langID = 2;
        PersistData.score = 42;
        PersistData.Save();
        Player.Do("load Loading");
        // Loading counts play 1, and each later load of Start adds one. The banner stays hidden at
        // counts 1 to 6 and is shown once the sixth reload brings the count to 7, while language
        // and score survive every save.
        for (int plays = 1; plays <= 6; plays++)
        {
            var saved = PersistData.Load();
            Assert.Equal((plays, 2, 42), (saved.numberOfPlayedTime, saved.LangID, saved.Score));
            Assert.Equal("hidden", Device.Lines["banner"]);
            Player.Do("load Start");
        }
        Assert.StartsWith("shown", Device.Lines["banner"]);

        GoogleMobileAdsScript.bannerView.Hide();
        PersistData.showAds = 0;
        PersistData.Save();
        // With ads turned off in the saved record, the next start keeps the banner hidden.
        Player.Do("load Start");
        Assert.Equal("hidden", Device.Lines["banner"]);
    }

    [Fact]
    public void TheSavedRecordLoadsBackAndAFileOfAnotherLengthIsNoSave()
    {
        Game.Start("Start");
        PersistData.score = 7; PersistData.langID = 4; PersistData.showAds = 0; PersistData.playedTime = 9; PersistData.Level = 3;
        PersistData.Save();

        var saved = PersistData.Load();

        Assert.Equal((7, 4, 0, 9, 3), (saved.Score, saved.LangID, saved.ShowAds, saved.numberOfPlayedTime, saved.Level));
        // A 16-byte file differs in length from a saved record, so Load treats it as no save and
        // returns null.
        File.WriteAllBytes(SavePath, new byte[16]);
        Assert.Null(PersistData.Load());
    }

    /// <summary>
    /// A billing service whose every purchase succeeds, standing in for a paid store.
    /// </summary>
    class PaidBilling : IBillingService
    {
        public bool Purchase(string itemId, out string failure)
        {
            failure = null;
            return true;
        }
    }

    [Fact]
    public void RemovingAdsFailsWhileTheStoreIsUnpaidAndTurnsThemOffOncePaid()
    {
        Game.Start(saved: true);
        Player.Do("click Settings");

        var screen = Player.Do("click RemoveAdsClicked");

        // The default billing service refuses the purchase, so no item is granted and ads stay on
        // in the save.
        Assert.Contains("label: Purchase failed: billing is not available on this device", screen);
        Assert.Equal(0, StoreInventory.GetItemBalance(GameAssets.NO_ADS_LTVG.ItemId));
        Assert.Equal(1, PersistData.Load().ShowAds);

        var unpaid = SoomlaStore.Billing;
        try
        {
            SoomlaStore.Billing = new PaidBilling();
            GoogleMobileAdsScript.bannerView.Show();
            Player.Do("click RemoveAdsClicked");
            Assert.Equal(0, PersistData.Load().ShowAds);
            Assert.Equal("hidden", Device.Lines["banner"]);
            Assert.Equal(1, StoreInventory.GetItemBalance(GameAssets.NO_ADS_LTVG.ItemId));
        }
        finally
        {
            SoomlaStore.Billing = unpaid;
            var balances = (Dictionary<string, int>)typeof(StoreInventory).GetField("balances", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            balances.Remove(GameAssets.NO_ADS_LTVG.ItemId);
        }
    }

    [Fact]
    public void TheNotificationButtonReachesTheDevice()
    {
        Game.Start("Notification");

        Player.Do("gui Send Notification in 5 seconds");

        Assert.Equal("com.zeljkosassets.notifications.Notifier.sendNotification(Test Name, Test Title, Test Label, 5)", Device.Lines["device"]);
    }

    [Fact]
    public void TheBackgroundIsScaledToTheCameraView()
    {
        Game.Start();

        var scale = GameObject.Find("Background").transform.localScale;

        // The camera shows 2 × orthographic size 5 = 10 world units in height and 10 × 1080 / 1920
        // = 5.625 in width, and the one-unit background sprite is scaled to fill that view.
        Assert.Equal(10f * 1080 / 1920, scale.x, 4);
        Assert.Equal(10f, scale.y, 4);
    }
}
