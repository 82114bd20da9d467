using UnityEngine;
using System;
using ChartboostSDK;
public class Ad : MonoBehaviour
{
	
	
	public static bool isBarADShowing;
	public static bool SHOW_BAR_AD_ALL_THE_TIME;
	public static bool IsBarADShowing { get { return isBarADShowing; } }

	public static  bool enanleAD=true;
	public static bool enanleInterstitialAD = true;
	void Awake ()
	{
		int count = PropManager.getBuyPropCount (PropManager.PropType.noad);
		if (count >= 1) {

			enanleAD=false;
			enanleInterstitialAD = false;
		}
		if (enanleAD&& Application.platform == RuntimePlatform.IPhonePlayer) {

			Chartboost.cacheInterstitial(CBLocation.Default);
			AdManager.initAndRequest();
		}
	}
	void Start(){

		if (!enanleAD) {
			return;
		}

		SHOW_BAR_AD_ALL_THE_TIME = AndroidBridge.IfAndroidAwaysShowBarAD ();
		if (SHOW_BAR_AD_ALL_THE_TIME) {

			showBarAD ();
		}
	}
	private void OnDestroy(){

		if (!enanleAD) {
			return;
		}
		
		hideBarAD ();
	}
	public static void showBarAD ()
	{

		if (!enanleAD) {
			return;
		}
		if (Application.platform == RuntimePlatform.Android) {
			AndroidBridge.init ();
			AndroidBridge.unityShowBanner ();
		} else {
			AdManager.ShowBarAd ();
		}
		isBarADShowing = true;
	}
	
		public static void hideBarAD ()
	{
		if (!enanleAD) {
			return;
		}
		if (Application.platform == RuntimePlatform.Android) {
			AndroidBridge.unityHideBanner ();

			//call android to hide admob bar ad
			
		} else {
			AdManager.HideBarAd ();
		}
		isBarADShowing = false;
	}

	public static bool needShowRemoveAd ()
	{
		return PropManager.getTotalPropCount (PropManager.PropType.noad) <= 0;
	}

	public static void showInterstitialAD ()
	{

		if(GameManager.IS_TEACH_SENCE){
			return;
		}

		if (!enanleAD) {
			return;
		}
		if (!enanleInterstitialAD) {
			return;
		}

		PlayerPrefs.SetInt ("ShowAdCount",PlayerPrefs.GetInt("ShowAdCount",0)+1);

		
		if (Application.platform == RuntimePlatform.Android) {
			
			//call android to show admob ad
			AndroidBridge.unityShowInter ();


		} else if (Application.platform == RuntimePlatform.IPhonePlayer) { 

			SettingJsonUtil settingjson=GameCommonVar.getAdJsonUtil();
			if(settingjson!=null)
			{
				SettingJsonUtil.AdType type=settingjson.getAdType();
				
				  
				if(type==SettingJsonUtil.AdType.admob&&AdManager.IsLoaded())
				{
					AdManager.ShowInterstitialAd();
				}
				else if((type==SettingJsonUtil.AdType.chartboost||type==SettingJsonUtil.AdType.facebook)&&Chartboost.hasInterstitial(CBLocation.Default))
				{
					Chartboost.showInterstitial(CBLocation.Default);
				}
				else if(SettingJsonUtil.getRemaining().Equals("admob")&&AdManager.IsLoaded())
				{
				AdManager.ShowInterstitialAd();
				}
				else if(SettingJsonUtil.getRemaining().Equals("chartboost")&&Chartboost.hasInterstitial(CBLocation.Default))
				{
					Chartboost.showInterstitial(CBLocation.Default);
				}
				else
				{
					InsertAdSelf insertad=GameCommonVar.getSelfInsertAd();
					if(insertad!=null)
					{
						insertad.ShowMyselfInsertAd();
					}
				}
				
			}
		} else {
			InsertAdSelf insertad=GameCommonVar.getSelfInsertAd();
			if(insertad!=null)
			{
				insertad.ShowMyselfInsertAd();
			}

			SettingJsonUtil settingjson=GameCommonVar.getAdJsonUtil();
			if(settingjson!=null)
			{
				SettingJsonUtil.AdType type=settingjson.getAdType();


				  
				if(type==SettingJsonUtil.AdType.admob)
				{
					AdManager.ShowInterstitialAd();
				}
				else if(type==SettingJsonUtil.AdType.chartboost)
				{
					Chartboost.showInterstitial(CBLocation.Default);
				}
				else if(type==SettingJsonUtil.AdType.facebook)
				{
					Chartboost.showInterstitial(CBLocation.Default);
				}
				else
				{
				}
			
			}
		}
	}

	public static void hideInterstitialAD ()
	{
		if (!enanleAD) {
			return;
		}
		if (!enanleInterstitialAD) {
			return;
		}
		if (Application.platform == RuntimePlatform.Android) {
			
			//call android to hide admob ad
			AndroidBridge.unityHideInter ();
			
		} else {

		}
	}
}
