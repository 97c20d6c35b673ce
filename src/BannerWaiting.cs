/*
 * A waiting screen that, while enabled, closes the bottom banner and shows the big native view
 * through CytarenSdk.Instance. Show stores a callback and activates the object; Continue swaps the
 * views back, reloads the big native view, deactivates the object and then runs the callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BannerWaiting : MonoBehaviour
{
    private Action onContinue;

    public void OnEnable()
    {
        X.Debug.Log("CloseBanner");
        X.Debug.Log("ShowBigBanner");
        CytarenSdk.Instance.CloseBanner();
        CytarenSdk.Instance.ShowBigNativeBottom();
    }

    public void Continue()
    {
        X.Debug.Log("CloseBigBanner");
        X.Debug.Log("ShowBanner");
        X.Debug.Log("LoadBigBanner");
        CytarenSdk.Instance.CloseBigNative();
        CytarenSdk.Instance.ShowBannerBottom();
        CytarenSdk.Instance.LoadBigNativeNormal();
        gameObject.SetActive(false);
        if (onContinue != null)
        {
            onContinue();
            // The callback is cleared after running, so a second Continue does not repeat it until
            // Show stores a new one.
            onContinue = null;
        }
    }

    public void Show(Action onContinue)
    {
        this.onContinue = onContinue;
        gameObject.SetActive(true);
    }
}
