/*
 * Offers static payment calls for request status, error code, receipt, purchase, restore, purchase
 * history and an alert dialog. Each public method only logs a warning and returns a fixed fallback
 * value. Callers therefore always see a failure-shaped result: false from requests, Error status,
 * Unknown error code, null strings and a history count of zero. The extern declarations bind to
 * native functions under the "__Internal" library name.
 */
using UnityEngine;
using System.Runtime.InteropServices;


public class CallPayment
{
    /// <summary>
    /// None is -1 so it sits below Unknown at 0; the members after Unknown count up from 1, giving
    /// ClientInvalid = 1 through SET_ERROE = 11.
    /// </summary>
    public enum eError
    {
        None = -1,
        Unknown = 0,
        ClientInvalid,
        PaymentCancelled,
        PaymentInvalid,
        PaymentNotAllowed,
        ReceiptInvalid,
        READ_PLAYSTORE,
        SETUP_NOT_COMPLETE,
        OLD_OS,
        NOT_AVAILABLE,
        REQUIEST_STATUS,
        SET_ERROE,
    };

    /// <summary>
    /// Wait is -1, then Complete = 0, Restore = 1, Error = 2, BUY_GOLD_COMPLETE = 3 and
    /// BUY_SKIP_COMPLETE = 4.
    /// </summary>
    public enum eRequestStatus
    {
        Wait = -1,
        Complete,
        Restore,
        Error,
        BUY_GOLD_COMPLETE,
        BUY_SKIP_COMPLETE,
    };

    /// <summary>
    /// "__Internal" tells Unity to resolve the symbol from code statically linked into the app
    /// binary, not from a separately loaded library.
    /// </summary>
    [DllImport("__Internal")]
    private static extern int Unity_getRequestStatus();

    [DllImport("__Internal")]
    private static extern int Unity_getErrorCode();

    [DllImport("__Internal")]
    private static extern string Unity_getReceipt();

    [DllImport("__Internal")]
    private static extern bool Unity_requestPayment(string productID);

    [DllImport("__Internal")]
    private static extern bool Unity_requestPaymentWithReceiptCheck(string productID, bool bSandbox);

    [DllImport("__Internal")]
    private static extern void Unity_requestRestore();

    [DllImport("__Internal")]
    private static extern int Unity_getPurchaseHistoryCount();

    [DllImport("__Internal")]
    private static extern string Unity_getPurchaseHistory(int index);

    [DllImport("__Internal")]
    private static extern void Unity_showAlertView(string title, string message, string buttonTitle, string cancelButton);

    /// <summary>
    /// Returns Unknown (0), not None (-1), so a caller comparing against None treats the result as
    /// an error.
    /// </summary>
    public static CallPayment.eError getErrorCode()
    {
        Debug.LogWarning("Invalid Platform Not Use NativeCode");
        return CallPayment.eError.Unknown;
    }

    /// <summary>
    /// Returns Error rather than Wait, so a caller polling until the status leaves Wait stops on
    /// the first call.
    /// </summary>
    public static CallPayment.eRequestStatus getRequestStatus()
    {
        Debug.LogWarning("Invalid Platform Not Use NativeCode");
        return CallPayment.eRequestStatus.Error;
    }

    public static bool requestPayment(string productID)
    {
        Debug.LogWarning("Invalid Platform Not Use NativeCode");
        return false;
    }

    /// <summary>
    /// 課金プロダクトのリクエスト
    /// </summary>
    public static bool requestPaymentWithReceiptCheck(string productID, bool bSandbox)
    {
        Debug.LogWarning("Invalid Platform Not Use NativeCode");
        return false;
    }

    public static bool requestRestore() 
    {
        Debug.LogWarning("Invalid Platform Not Use NativeCode");
        return false;
    }

    public static string getReceipt()
    {
        Debug.LogWarning("Invalid Platform Not Use NativeCode");
        return null;
    }

    /// <summary>
    /// A count of zero means a loop from 0 to count - 1 runs no times.
    /// </summary>
    public static int getPurchaseHistoryCount()
    {
        Debug.LogWarning("Invalid Platform Not Use NativeCode");
        return 0;
    }

    /// <summary>
    /// Returns null for every index, in range or not.
    /// </summary>
    public static string getPurchaseHistory(int index)
    {
        Debug.LogWarning("Invalid Platform Not Use NativeCode");
        return null;
    }

    /// <summary>
    /// No dialog appears; only the warning is logged.
    /// </summary>
    public static void showAlertView(string title, string message, string buttonTitle, string cancelButton)
    {
        Debug.LogWarning("Invalid Platform Not Use NativeCode");
    }
}
