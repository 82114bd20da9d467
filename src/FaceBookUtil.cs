/*
 * Connects the game to the Facebook SDK for login, feed sharing and app requests, and pays diamond
 * rewards for them. Start calls FB.Init, and the share button appears once initialization
 * completes. ShareFacebook and AskFacebookFriend record the requested action in isFeedLast and log
 * in first when needed, and LoginCallback then resumes that action. The feed and request callbacks
 * grant diamonds at most once per day of the year, tracked in PlayerPrefs, and show a reward
 * display that hides itself after two seconds.
 */
using UnityEngine;
using System;
using Facebook;
using System.Collections.Generic;

public class FaceBookUtil : MonoBehaviour {
	/// <summary>
	/// Static, so once one instance has finished initializing, later CallFBInit calls from any
	/// instance or scene skip FB.Init.
	/// </summary>
	static bool s_isInit = false;

	public GameObject fbButton;
	/// <summary>
	/// Set before a possible login, so LoginCallback knows whether to continue with the feed or
	/// with the friend request.
	/// </summary>
	bool isFeedLast = false;
	bool isFbLogined = false;

	public string FriendSelectorTitle = "";
	public string FriendSelectorMessage = "Derp";
	public string FriendSelectorFilters = "[\"app_users\"]";
	public string FriendSelectorData = "{}";
	public string FriendSelectorExcludeIds = "";
	public string FriendSelectorMax = "";

	private Transform diamondAni; 
	private string lastResponse = string.Empty;

	public void stopJump() {
		PingPongItweenScale ping = fbButton.GetComponentInChildren<PingPongItweenScale>();
		ping.enabled = false ;
	}
	void Start() {
		CallFBInit();
	}
	
	public void CallFBInit()
	{
		if(!s_isInit)
		{
			FB.Init(OnInitComplete, OnHideUnity);
		}
	}
	
	private void OnInitComplete()
	{
		s_isInit = true;
		// The button is only activated from this callback, after the SDK reports that
		// initialization is complete.
		fbButton.SetActive(true);
	}
	
	private void OnHideUnity(bool isGameShown)
	{
	}
	
	public void CallFBLogin(FacebookDelegate cb)
	{
		// Requests email and publish permissions; the caller's delegate receives the result.
		FB.Login("email,publish_actions",cb);
	}
	
	public void CallFBLogout()
	{
		FB.Logout();
	}
	public void CallFBFeed(FacebookDelegate delegateCb)
	{
		string link = "https://play.google.com/store/apps/details?id=" + AndroidBridge.getAppPackage();
		string previewFile = "http://203.0.113.10/fb_preview/android/" + AndroidBridge.getAppPackage() + "_preview.png";
		LevelInfo li = GameCommonVar.getLevelInfo();
		// Falls back to level 1 when no level info is available.
		int levelNum = 1;
		if(li != null) levelNum = li.levelNum;
		int starCount = GameCommonVar.getGameManager().getStarCountOfCurrentLevel();
		FB.Feed(
			toId: "",
			link: link,
			linkName: GameManager.s_facebook_link_name,
			linkCaption: "A mario-style  game!",
			linkDescription: "I have passed level " + levelNum + " and pick " + starCount + " stars,come to challenge me!",
			picture: previewFile,
			mediaSource: "",
			actionName: "",
			actionLink: "",
			reference: "",
			properties: null,
			callback: delegateCb
		);
	}
	
	public void ShareFacebook() {
		isFeedLast = true;
		// Both the local flag and the SDK session are checked, so an existing SDK session skips
		// the login prompt.
		if(!isFbLogined && !FB.IsLoggedIn) {
			CallFBLogin(LoginCallback);
		}
		else {
			CallFBFeed(FeedCallback);
		}
		
	}
	#region Login / Logout

	void LoginCallback(FBResult result)
	{
		string log = "";
		if (result.Error != null) {
			log = "Error Response:\n" + result.Error;
		}
		else if (!FB.IsLoggedIn) {
			log = "Login cancelled by Player";
		}
		else {
			log = "Login was successful!";
			isFbLogined = true;
			if(isFeedLast)
				CallFBFeed(FeedCallback);
			else 
				CallAppRequestAsFriendSelector(AskFriendCallback);
		}
		AndroidBridge.androidLog(" LoginCallback lastResponse : "+log);
	}
	#endregion
	#region Feed stuff
	private void FeedCallback(FBResult result)
	{
		string log = "";
		if (!String.IsNullOrEmpty(result.Error))
		{
			log = "Error Response:\n" + result.Error;
		}
		else
		{
			log = "Success Response:\n";
			// The stored value is the day of year of the last reward, so one diamond is paid per
			// calendar day; the same day number a year later also matches and gives nothing.
			if(PlayerPrefs.GetInt("share_on_facebook_reward",0) != DateTime.Now.DayOfYear) {
				PropManager.addProp(PropManager.PropType.diamond,1);
				DoDiamondAni(1);
				PlayerPrefs.SetInt("share_on_facebook_reward",DateTime.Now.DayOfYear);
				AndroidBridge.unityShowToast("You are rewarded 1 diamonds");
			}
		}
		AndroidBridge.androidLog("FeedCallback: " + log);
	}
	#endregion
	
	#region AskFriend stuff
	
	public void AskFacebookFriend() {
		isFeedLast = false;
		if(!isFbLogined && !FB.IsLoggedIn) {
			CallFBLogin(LoginCallback);
		}
		else {
			CallAppRequestAsFriendSelector(AskFriendCallback);
		}
	}

	public void InviteFriends(FacebookDelegate delegateCb) {
		CallAppRequestAsFriendSelector(delegateCb);
	}
	
	private void CallAppRequestAsFriendSelector(FacebookDelegate delegateCb)
	{
		int? maxRecipients = null;
		// A non-numeric value is swallowed and leaves maxRecipients null.
		if (FriendSelectorMax != string.Empty)
		{
			try
			{
				maxRecipients = int.Parse(FriendSelectorMax);
			}
			catch (Exception)
			{}
		}
		
		// Ids are split on commas without trimming spaces.
		string[] excludeIds = (FriendSelectorExcludeIds == string.Empty) ? null : FriendSelectorExcludeIds.Split(',');
		
		List<object> filters = null;
		
		if (!String.IsNullOrEmpty(FriendSelectorFilters))
		{
			try
			{
				filters = Facebook.MiniJSON.Json.Deserialize(FriendSelectorFilters) as List<object>;
			}
			catch
			{
				filters = null;
			}
		}
		
		FB.AppRequest(
			"Come play this great game!",
			null,
			null,
			null,
			null,
			string.Empty,
			string.Empty,
			delegateCb
		);
	}
	
	protected void AskFriendCallback(FBResult result)
	{
		string log = string.Empty;
		if (!string.IsNullOrEmpty(result.Error))
		{
			log = "Error Response:" + result.Error;
		}
		else if (!string.IsNullOrEmpty(result.Text))
		{
			log = "Success Response:" + result.Text;
			int num = 0;
			// One diamond is paid per started group of five recipients: 7 recipients gives 7/5 =
			// 1, plus 1, for 2 diamonds; no recipients gives 0.
			Dictionary<string,object> response = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string,object>;
			object obj;
			if(response.TryGetValue("to",out obj) && obj is List<object>){
				List<object> recipients=obj as List<object>;
				num = recipients.Count/5;
				if(recipients.Count >0 ) num ++;
			}
			if(PlayerPrefs.GetInt("ask_on_facebook_reward",0) != DateTime.Now.DayOfYear) {
				
				PropManager.addProp(PropManager.PropType.diamond, num);
				if (num > 0) { DoDiamondAni(num); }
				// Two seconds later, CheckDialogAfterAskFriend may spend the new diamonds on a
				// dialog that is still open.
				Invoke("CheckDialogAfterAskFriend",2f);
				// The day is recorded only when something was paid, so a request with no
				// recipients leaves today's reward available.
				if (num > 0) { PlayerPrefs.SetInt("ask_on_facebook_reward",DateTime.Now.DayOfYear); }
				AndroidBridge.unityShowToast("You are rewarded " + num + " diamonds");
			}
		}
		AndroidBridge.androidLog("AskFriendCallback: " + log);
	}
	#endregion
	public void DoDiamondAni(int num) {
		// Looked up under the main camera on every call; if it is missing, nothing is shown and no
		// hide is scheduled.
		diamondAni = GameCommonVar.getMainCamera().transform.Find("diamondReward");
		if(diamondAni != null){
			diamondAni.gameObject.SetActive(true);
			tk2dTextMesh numText = diamondAni.GetComponentInChildren<tk2dTextMesh>();
			if(numText != null) {
				numText.text = "x" + num.ToString();
			}
			Invoke("HideDiamoinAni",2f);
		}
	}
	
	private void HideDiamoinAni() {
		if(diamondAni != null && diamondAni.gameObject.activeInHierarchy) diamondAni.gameObject.SetActive(false);
	}
	public void CheckDialogAfterAskFriend() {
		if(DialogHelper.isShowing
		   && DialogHelper.sType == 6 
		   && DialogHelper.sDialog !=null && DialogHelper.sDialog.activeInHierarchy) {
			GameManager gm = GameCommonVar.getGameManager();
			// The cost is FibUtil.GetFibOf of the current SaveMeTimes, which is raised only after
			// payment succeeds, so the next purchase uses the next index.
			int needCount = FibUtil.GetFibOf(gm.SaveMeTimes);
			if(PropManager.costDiamond(needCount)){
				bool pauseState = GameManager.s_GamePauseArg.Pause;
				// The game is unpaused before the player respawns and the dialog is destroyed.
				if(pauseState) { PauseButton.togglePauseButton(false); }
				gm.SaveMeTimes ++;
				gm.shakeDiamond();
				RespawnPoint.Respawn(null);
				DialogHelper.DestroyDialog();
			}
		}
	}
}
