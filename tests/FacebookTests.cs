using System.Linq;
using Facebook;
using UnityEngine;
using Xunit;

// The Facebook button, share and ask friends, through FaceBookUtil on the level.
public class FacebookTests
{
	readonly FaceBookUtil fb;
	readonly GameManager gm;
	readonly GameObject reward;

	public FacebookTests()
	{
		World.NewScene();
		// fb is readonly and a lambda may not assign it, so the component is caught in this local
		// and copied after.
		FaceBookUtil util = null;
		gm = World.Level(2, levelBase => {
			util = levelBase.AddComponent<FaceBookUtil>();
			util.fbButton = World.Make("fbButton", levelBase);
			util.fbButton.AddComponent<PingPongItweenScale>();
			util.fbButton.SetActive(false);
			levelBase.GetComponent<GameManager>().diamond = World.Make("diamond", levelBase);
		});
		fb = util;
		reward = World.Make("diamondReward", GameCommonVar.getMainCamera());
		World.Make("num", reward).AddComponent<tk2dTextMesh>();
		reward.SetActive(false);
		GameObject respawn = World.Make("respawn");
		respawn.AddComponent<RespawnPoint>();
		respawn.transform.position = new Vector3(1, 2, 0);
		respawn.SetActive(true);
		World.Character();
		World.Frames(1);
	}

	// The save-me dialog, as the game's dialog code leaves it while it shows.
	void ShowSaveMe()
	{
		DialogHelper.isShowing = true;
		DialogHelper.sType = 6;
		DialogHelper.sDialog = World.Make("saveMe");
		DialogHelper.sDialog.SetActive(true);
		// With SaveMeTimes at 2 a save-me costs FibUtil.GetFibOf(2), which is 2 diamonds.
		gm.SaveMeTimes = 2;
	}

	int Diamonds { get { return PropManager.getTotalPropCount(PropManager.PropType.diamond); } }

	[Fact]
	public void ButtonShowsOnInitAndPulsesUntilStopJump()
	{
		Assert.True(fb.fbButton.activeSelf);
		World.Frames(2);
		Assert.True(fb.fbButton.transform.localScale.x > 1);
		fb.stopJump();
		float scale = fb.fbButton.transform.localScale.x;
		World.Frames(2);
		Assert.Equal(scale, fb.fbButton.transform.localScale.x);
	}

	[Fact]
	public void ShareLogsInPostsAndRewardsOneDiamondOnceADay()
	{
		fb.ShareFacebook();
		Assert.True(FB.IsLoggedIn);
		Assert.Contains("level 2", FB.lastFeed["linkDescription"]);
		Assert.Equal(1, Diamonds);
		Assert.True(reward.activeSelf);
		Assert.Equal("x1", reward.GetComponentInChildren<tk2dTextMesh>().text);
		World.Frames(21);
		Assert.False(reward.activeSelf);

		fb.ShareFacebook();
		Assert.Equal(1, Diamonds);
	}

	// One diamond for up to four friends asked, one more for each five.
	[Theory]
	[InlineData(0, 0)]
	[InlineData(4, 1)]
	[InlineData(5, 2)]
	public void AskFriendsRewardsByFriendsAskedOnceADay(int friends, int diamonds)
	{
		for (int i = 0; i < friends; i++)
			FB.pickedFriends.Add("friend" + i);
		// Asking twice checks the once-a-day rule: the count matches a single reward, e.g. 5
		// friends give 2 diamonds, not 4.
		fb.AskFacebookFriend();
		fb.AskFacebookFriend();
		Assert.Equal(diamonds, Diamonds);
	}

	[Fact]
	public void AskFriendsPaysAShowingSaveMeDialogThenInvitesAndLogsOut()
	{
		FB.pickedFriends.AddRange(new[] { "a", "b", "c", "d", "e", "f" });
		ShowSaveMe();
		GameManager.s_GamePauseArg.Pause = true;
		GameObject character = GameCommonVar.getCharacter();
		character.transform.position = new Vector3(9, 0, 0);
		GameCommonVar.getCharacterHealth().Damage(3);

		fb.AskFacebookFriend();
		Assert.Equal(2, Diamonds);
		// Six friends give 2 diamonds, exactly the save-me cost, so after these frames the count
		// is 0, SaveMeTimes is 3, the character is back at the respawn's x of 1 with health 3 and
		// the dialog is gone.
		World.Frames(21);

		Assert.Equal(0, Diamonds);
		Assert.Equal(3, gm.SaveMeTimes);
		Assert.False(GameManager.s_GamePauseArg.Pause);
		Assert.Equal(1, character.transform.position.x);
		Assert.Equal(3, GameCommonVar.getCharacterHealth().health);
		Assert.False(DialogHelper.isShowing);
		Assert.Null(GameObject.Find("saveMe"));

		string invited = null;
		fb.InviteFriends(result => invited = result.Text);
		// The invite carries the picked friends as JSON, "a" first.
		Assert.Contains("\"to\":[\"a\"", invited);
		fb.CallFBLogout();
		Assert.False(FB.IsLoggedIn);
	}

	[Fact]
	public void SaveMeCostsTheFibonacciNumberOfItsTimes()
	{
		Assert.Equal(new[] { 1, 1, 2, 3, 5, 8 }, Enumerable.Range(0, 6).Select(FibUtil.GetFibOf));
	}

	[Fact]
	public void SaveMeDialogStaysWhenDiamondsAreShort()
	{
		FB.pickedFriends.Add("a");
		ShowSaveMe();
		fb.AskFacebookFriend();
		World.Frames(21);
		// One friend gives 1 diamond, short of the 2 needed, so nothing is spent and SaveMeTimes
		// and the dialog stay.
		Assert.Equal(1, Diamonds);
		Assert.Equal(2, gm.SaveMeTimes);
		Assert.True(DialogHelper.sDialog.activeInHierarchy);
	}
}
