using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Job 1: DoRatting's settings fetch at launch, served as file:// URLs from a temporary folder.</summary>
public class SettingsTests : Play
{
    readonly string folder = Directory.CreateTempSubdirectory().FullName;

    string Plist(string name, string entries)
    {
        string path = Path.Combine(folder, name);
        File.WriteAllText(path, "<plist>\n<dict>\n" + entries + "</dict>\n</plist>\n");
        return new Uri(path).AbsoluteUri;
    }

    static string Entry(string key, string value) => "<key>" + key + "</key>\n<string>" + value + "</string>\n";

    /// <summary>
    /// The map holds the sbr given by the test pointing at settingsUrl, plus 53 pointing at a plist
    /// whose only entry is CB 3.
    /// </summary>
    string Map(string sbr, string settingsUrl) => Plist("map.plist", Entry(sbr, settingsUrl)
        + Entry("53", Plist("53.plist", "<key>CB</key>\n<integer>3</integer>\n")));

    string Settings => Plist("settings.plist", "<key>CB</key>\n<integer>1</integer>\n<key>videoAdCounter</key>\n<integer>7</integer>\n"
        + Entry("Rate_text", "Rate us"));

    [Fact]
    public void TheSettingsOfThisAppsSbrGoToPlayerPrefsWithFallbacksAndDidSBRFinish()
    {
        Launch(Map("1", Settings));

        Assert.Equal(1, PlayerPrefs.GetInt(SharedPreferences.CB));
        Assert.Equal(7, PlayerPrefs.GetInt(SharedPreferences.videoAdCounter));
        Assert.Equal("Rate us", PlayerPrefs.GetString(SharedPreferences.SBR_text));
        // AL, rateCounter and UnityAds_ID are absent from settings.plist, so these values are the
        // fallbacks.
        Assert.Equal(1, PlayerPrefs.GetInt(SharedPreferences.AL));
        Assert.Equal(99, PlayerPrefs.GetInt(SharedPreferences.rateCounter));
        Assert.Equal("unity-ads-game-id", PlayerPrefs.GetString(SharedPreferences.UnityAds_ID));
        Assert.Equal(1, PlayerPrefs.GetInt(SharedPreferences.didSBRFinish));
    }

    [Fact]
    public void AnUnknownSbrTakesTheSettingsOf53()
    {
        Launch(Map("2", Settings));

        Assert.Equal(3, PlayerPrefs.GetInt(SharedPreferences.CB));
    }

    [Fact]
    public void FailedUrlsMoveToTheSecondAndThirdThenToTheDefaults()
    {
        string missing = new Uri(Path.Combine(folder, "missing.plist")).AbsoluteUri;
        // The two failing URLs are passed over, and the third still supplies videoAdCounter 7.
        Launch(missing, missing, Map("1", Settings));
        Assert.Equal(7, PlayerPrefs.GetInt(SharedPreferences.videoAdCounter));

        PlayerPrefs.DeleteAll();
        Launch(missing, missing, missing);
        Assert.Contains("All SBR URLs are WRONG", Output);
        // When all three URLs fail, the defaults apply: rateCounter is 9 here, against 99 after a
        // successful fetch, and didSBRFinish stays 0.
        Assert.Equal(9, PlayerPrefs.GetInt(SharedPreferences.rateCounter));
        Assert.Equal(2, PlayerPrefs.GetInt(SharedPreferences.CB));
        Assert.Equal(0, PlayerPrefs.GetInt(SharedPreferences.didSBRFinish));
    }
}
