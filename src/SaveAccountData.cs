/*
 * Keeps the stored account credentials and a tweet counter both in memory and in PlayerPrefs. load
 * fills the in-memory copy from PlayerPrefs. Each save method updates the in-memory field and
 * writes the matching key together, so the getters return whatever was last saved or loaded. Key
 * names come from SaveDataStrings.
 */
using UnityEngine;

public class SaveAccountData
{
    public static int TweetMax = 99999;
    private int tweetNum_ = 0;

    AccessTokenResponse accessToken_ = new AccessTokenResponse();

    public void load()
    {
        string prefixName = string.Empty;

        prefixName = SaveDataStrings.AccountDataIDPrefixName;
        // A missing key reads back as an empty string.
        accessToken_.UserId = PlayerPrefs.GetString(prefixName);

        prefixName = SaveDataStrings.AccountDataScreenNamePrefixName;
        accessToken_.ScreenName = PlayerPrefs.GetString(prefixName);

        prefixName = SaveDataStrings.AccountDataTokenPrefixName;
        accessToken_.Token = PlayerPrefs.GetString(prefixName);

        prefixName = SaveDataStrings.AccountDataTokenSecretPrefixName;
        accessToken_.TokenSecret = PlayerPrefs.GetString(prefixName);

        prefixName = SaveDataStrings.AccountDataTweetNumPrefixName;
        // With no stored count the counter starts at 1, not 0; a stored value, even 0, is used as
        // it is.
        if (!PlayerPrefs.HasKey(prefixName))
        {
            tweetNum_ = 1;
        }
        else
        {
            tweetNum_ = PlayerPrefs.GetInt(prefixName);
        }
    }

    public void saveID(string id)
    {
        string prefixName = SaveDataStrings.AccountDataIDPrefixName;
        accessToken_.UserId = id;
        PlayerPrefs.SetString(prefixName, accessToken_.UserId);
    }

    public void saveScreenName(string screenName)
    {
        string prefixName = SaveDataStrings.AccountDataScreenNamePrefixName;
        accessToken_.ScreenName = screenName;
        PlayerPrefs.SetString(prefixName, accessToken_.ScreenName);
    }

    public void saveToken(string token)
    {
        string prefixName = SaveDataStrings.AccountDataTokenPrefixName;
        accessToken_.Token = token;
        PlayerPrefs.SetString(prefixName, accessToken_.Token);
    }

    public void saveSecretToken(string secretToken)
    {
        string prefixName = SaveDataStrings.AccountDataTokenSecretPrefixName;
        accessToken_.TokenSecret = secretToken;
        PlayerPrefs.SetString(prefixName, accessToken_.TokenSecret);
    }

    public void saveAccessToken(AccessTokenResponse accessToken)
    {
        // Copies all four fields of the given response into this object and into PlayerPrefs, each
        // under its own key, replacing the stored values.
        saveID(accessToken.UserId);
        saveScreenName(accessToken.ScreenName);
        saveToken(accessToken.Token);
        saveSecretToken(accessToken.TokenSecret);
    }

    public AccessTokenResponse getAccessToken()
    {
        return accessToken_;
    }

    public int getTweetNum()
    {
        return tweetNum_;
    }

    public void saveTweetNum(int num)
    {
        string prefixName = SaveDataStrings.AccountDataTweetNumPrefixName;
        // Updates the cached counter and its key together, so getTweetNum matches what was saved.
        tweetNum_ = num;
        PlayerPrefs.SetInt(prefixName, tweetNum_);
    }
}
