/*
 * Tracks purchases as bits in one Bitmap, where eBit flags and eMusic values both use their
 * integer value as the bit index. The whole bitmap is saved as a 32-bit int, encrypted with Aes,
 * Base64 encoded and written to one PlayerPrefs key, followed at once by PlayerPrefs.Save. load
 * reverses those steps; with no stored key, the bitmap is left as it was constructed.
 */
using UnityEngine;

public class SavePaymentData
{
    public enum eBit
    {
        MixMode = 0,
        Sound002,
        Sound003,

        Max,
    }

    private Bitmap bitmap_ = new Bitmap();

    public void load()
    {
        if (PlayerPrefs.HasKey(SaveDataStrings.PaymentDataAes))
        {
            string aes = PlayerPrefs.GetString(SaveDataStrings.PaymentDataAes);
            byte[] data = System.Convert.FromBase64String(aes);
            byte[] decrypt = Aes.Decrypt(data);
            // Reads the first four bytes of the decrypted data as the int that saveAes wrote.
            int value = System.BitConverter.ToInt32(decrypt, 0);
            bitmap_.setValue(value);
        }
    }

    public bool isBuy(eBit bit)
    {
        return bitmap_.getFlg((int)bit);
    }

    public bool isBuy(eMusic music)
    {
        if (music == eMusic.Invalid ||
            music == eMusic.Max     ||
            music == eMusic.tutorial ||
            music == eMusic.Sound001)
        {
            // Invalid, Max, tutorial and the free song Sound001 always count as owned.
            return true;
        }
        // The song's enum integer is the bit index, in the same index space as eBit, so a song and
        // an eBit with the same value read the same bit.
        return bitmap_.getFlg((int)music);
    }

    public void saveBuy(eBit bit, bool bBuy)
    {
        bitmap_.setFlg((int)bit, bBuy);
        saveAes();
    }

    public void saveBuy(eMusic music, bool bBuy)
    {
        // eMuisic.ini以前の判定もみれるようにここで弾く。
        if (music == eMusic.Invalid ||
            music == eMusic.Max     ||
            music == eMusic.tutorial)
        {
            // Sound001 is not rejected here, so its bit can be set even though isBuy reports it as
            // owned regardless.
            Debug.LogWarning("Not Payment Item");
            return;
        }
        bitmap_.setFlg((int)music, bBuy);
        saveAes();
    }

    private void saveAes()
    {
        int value = bitmap_.getValue();
        byte[] data = System.BitConverter.GetBytes(value);
        byte[] encrypt = Aes.Encrypt(data);
        string base64 = System.Convert.ToBase64String(encrypt);
        PlayerPrefs.SetString(SaveDataStrings.PaymentDataAes, base64);
        // Writes to disk at once rather than waiting for Unity's own save.
        PlayerPrefs.Save();
    }
}
