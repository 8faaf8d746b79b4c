/*
 * Builds one interstitial ad on wake, requests its content and keeps the object across scene
 * loads, so callers can later load or show it; both calls are skipped while no ad exists.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class GoogleAdmobController : MonoBehaviour
{
    /// <summary>
    /// 广告单元Id。
    /// </summary>
    [SerializeField]
    private string m_adUnitId;
    /// <summary>
    /// 谷歌插页式广告对象
    /// </summary>
    private InterstitialAd m_interstitial;

    private void Awake()
    {
        // Runs first because LoadADs skips loading while the ad object is null.
        GoogleAdmobInit();
        // 初始化广告和加载广告
        LoadADs();
        // 跳转到场景时，不会销毁自身
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 谷歌管理初始化
    /// </summary>
    private void GoogleAdmobInit()
    {
        // An empty id leaves the ad null, which disables every later load and show.
        if (m_adUnitId.Equals(string.Empty))
        {
            Debug.Log("AdUnitId is empty.");
            return;
        }

        m_interstitial = new InterstitialAd(m_adUnitId);
    }

    /// <summary>
    /// 加载广告
    /// </summary>
    public void LoadADs()
    {
        if (m_interstitial != null && !m_interstitial.IsLoaded())
        {
            AdRequest request = new AdRequest.Builder().Build();
            m_interstitial.LoadAd(request);
        }
    }

    /// <summary>
    /// 显示广告
    /// </summary>
    public void ShowADs()
    {
        if (m_interstitial != null && m_interstitial.IsLoaded())
        {
            m_interstitial.Show();
        }
    }
}
