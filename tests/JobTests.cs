/*
 * Runs scenes through Host.Run with scripted input lines and asserts on the console text and the
 * PlayerPrefs file. The constructor gives each test a fresh prefs file and resets
 * requiredPlayerstoStart, because both are static and outlast a test. Output swaps Console.Out for
 * a buffer and restores it in finally even when the run throws. Positions picks the positions out
 * of show lines in order.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of the store, character selection, the run and the GUI helper, through the start.
/// </summary>
public class JobTests {
	public JobTests(){
		// xUnit builds a new instance per test. GetTempFileName makes an empty file, so each test
		// starts with no keys.
		PlayerPrefs.path = Path.GetTempFileName();
		MironoMultiManager.requiredPlayerstoStart = 2;
	}

	static string Output(Action action){
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	static string Run(string input, params string[] args){
		return Output(() => Host.Run(args, new StringReader(input)));
	}

	// The positions that the show lines printed, in order.
	static string[] Positions(string output){
		// The lazy match stops at the first closing parenthesis. From "position (0, 0, 20) scale
		// (1, 1, 1)" it takes "(0, 0, 20)".
		return Regex.Matches(output, @"position (\(.*?\))").Select(m => m.Groups[1].Value).ToArray();
	}

	static int Coins { get { return PlayerPrefs.GetInt(GameEnums.Coins); } }

	[Fact]
	public void StoreOpenSetsFirstRunKeysRunsAdsAndSwitchesOffPurchasedPacks(){
		// Written before the run, so the store sees it when it starts.
		PlayerPrefs.SetInt(GameEnums.proPackPurchased, 1);
		string output = Run("show ProPackBuy\nshow BoosterPackBuy", "StorePage");
		Assert.Contains("actions for OTHER_page", output);
		Assert.Contains("ProPackBuy active False", output);
		Assert.Contains("BoosterPackBuy active True", output);
		foreach(string key in new[] { GameEnums.TotalUnlockedChars, "ShareDone", "ShareDone2" })
			Assert.True(PlayerPrefs.HasKey(key) && PlayerPrefs.GetInt(key) == 0, key);
	}

	[Fact]
	public void RecommendGives2000CoinsOnce(){
		// The second tap pays nothing, so the balance is 2000, not 4000.
		Run("tap Recommend\ntap Recommend", "StorePage");
		Assert.Equal(2000, Coins);
	}

	[Theory]
	[InlineData("Share", "ShareDone", 2000)]
	[InlineData("invite", "ShareDone2", 5000)]
	public void ShareAndInviteRewardOnce2sLater(string button, string doneKey, int reward){
		// 1.9 s is short of the 2 s delay, so no reward arrives and the balance stays 0.
		Assert.Contains("the game is shared", Run("tap " + button + "\nwait 1.9", "StorePage"));
		Assert.Equal(0, Coins);
		// Tap, wait past 2 s, tap and wait again. The reward is paid once, and the done key blocks
		// the second.
		Run("tap " + button + "\nwait 2.1\ntap " + button + "\nwait 2.1", "StorePage");
		Assert.Equal(reward, Coins);
		Assert.Equal(1, PlayerPrefs.GetInt(doneKey));
	}

	[Fact]
	public void PackButtonHandsThePaymentRequestAndNothingIsGranted(){
		string output = Run("tap ProPackBuy\ntap MiniKeysPackBuy", "StorePage");
		// The request is JSON built from the SDKUnityProtocolKeys names.
		Assert.Matches("billing: pay \\{\"app_name\":\"[^\"]+\",\"product_id\":\"79e174e912eb4872a462287d803319a2\"\\}", output);
		// Exactly one pay line: the MiniKeys tap prints its own message instead, checked next.
		Assert.Single(Regex.Matches(output, "billing: pay"));
		Assert.Contains("MiniKeys pack", output);
		Assert.Equal(0, PlayerPrefs.GetInt(GameEnums.proPackPurchased));
		Assert.Equal(0, Coins);
	}

	[Fact]
	public void PostOnFacebookShares(){
		// Runs a static script method directly, without any scene.
		Assert.Contains("the game is shared", Output(storeTween.postOnFacebook));
	}

	[Theory]
	[InlineData("StorePage", "tap Home", "scene menu")]
	[InlineData("CharacterSelection", "tap home", "scene Menu")]
	[InlineData("CharacterSelection", "tap 10 70", "scene Menu")]
	[InlineData("CharacterSelection", "tap StoreButton", "scene StorePage")]
	[InlineData("CharacterSelection", "tap backBbtn", "scene MultiSetup")]
	public void NavigationButtonsLoadTheirScene(string scene, string input, string loaded){
		// The trailing newline makes "scene Menu" match only a whole scene line. The point (10,
		// 70) lies outside home's collider, which covers x 10 to 70 and y 20 to 60.
		Assert.Contains(loaded + "\n", Run(input, scene));
	}

	[Fact]
	public void SelectionOpenShowsCoinsAndPlayAndHidesPopups(){
		PlayerPrefs.SetInt(GameEnums.Coins, 1234);
		// Set to Playing first to show that opening the page resets it to InPages.
		MironoMultiManager.MyGameState = MironoMultiManager.GameState.Playing;
		string output = Run("show TotalCoins\nshow playOrBuys\nshow waitingPop\nshow blurBoard", "CharacterSelection");
		Assert.Contains("text 1234", output);
		Assert.Contains("playOrBuys active True position (400, 30, 0) scale (1, 1, 1) texture PlayButton", output);
		Assert.Contains("waitingPop active False", output);
		Assert.Contains("blurBoard active False", output);
		Assert.Equal(MironoMultiManager.GameState.InPages, MironoMultiManager.MyGameState);
	}

	[Fact]
	public void ArrivingFromAnInvitationHidesPlayAndShowsJoiningOverBlur(){
		string output = Run("show playOrBuys\nshow joiningRoom\nshow blurBoard\ntap StoreButton", "CharacterSelection", "fromInvitation", "p1");
		Assert.Contains("playOrBuys active False", output);
		Assert.Contains("joiningRoom active True", output);
		Assert.Contains("blurBoard active True", output);
		// The store stays closed while joining from an invitation.
		Assert.DoesNotContain("scene StorePage", output);
	}

	[Fact]
	public void SwipeAndTapChooseASlot(){
		string output = Run("swipe left\nshow Char1\nshow Char2\nshow Price2\nshow playOrBuys\ntap Ch4\nshow Title4\nshow Char4", "CharacterSelection");
		Assert.Contains("Char1 active True position (0, 0, 0) scale (1, 1, 1)", output);
		Assert.Contains("Char2 active True position (10, 0, 0) scale (2, 2, 2)", output);
		Assert.Contains("Price2 active True", output);
		Assert.Contains("texture BuyButton", output);
		Assert.Contains("Title4 active True", output);
		Assert.Contains("Char4 active True position (30, 0, 0) scale (2, 2, 2)", output);
		// Slots count from 0, so Ch4 is slot 3.
		Assert.Equal(3, characterSelTween.index);
		// A scene without the popup manager.
		Run("", "CharacterSelection");
		PopupManager.mee = null;
		// (500, 400) is Ch5's point, so the index becomes 4 even with no popup manager.
		Host.Press(500, 400);
		Host.Release(500, 400);
		Assert.Equal(4, characterSelTween.index);
	}

	[Fact]
	public void SlotsStopAt0And6AndReleasesInTheBottomStripAreIgnored(){
		Run("swipe right", "CharacterSelection");
		Assert.Equal(0, characterSelTween.index);
		// Eight left swipes from slot 0 stop at 6.
		string output = Run(string.Concat(Enumerable.Repeat("swipe left\n", 8)) + "show playOrBuys", "CharacterSelection", "runWithFriends");
		Assert.Equal(6, characterSelTween.index);
		Assert.Contains("texture PlayButton", output);
		Host.Press(400, 70);
		// A release to the right would step back to slot 5, but y 50 is in the bottom strip, so
		// the index stays 6.
		Host.Release(600, 50);
		Assert.Equal(6, characterSelTween.index);
	}

	[Fact]
	public void BuyChargesThePriceAndUnlocksThenTheNextTapPlays(){
		PlayerPrefs.SetInt(GameEnums.Coins, 12000);
		// Removing the start scene line means any other scene line fails the test. 12000 falling
		// to 2000 means this slot costs 10000.
		Assert.DoesNotContain("scene", Run("swipe left\ntap playOrBuys", "CharacterSelection").Replace("scene CharacterSelection", ""));
		Assert.Equal(2000, Coins);
		Assert.Equal(1, PlayerPrefs.GetInt(GameEnums.TotalUnlockedChars));
		// Slot 1 is now unlocked, so the same tap plays and charges nothing.
		Assert.Contains("scene Game_Single", Run("swipe left\ntap playOrBuys", "CharacterSelection"));
		Assert.Equal(2000, Coins);
	}

	[Fact]
	public void BuyWithoutEnoughCoinsOpensTheStore(){
		PlayerPrefs.SetInt(GameEnums.Coins, 9999);
		Assert.Contains("scene StorePage", Run("swipe left\ntap playOrBuys", "CharacterSelection"));
		Assert.Equal(9999, Coins);
		Assert.Equal(0, PlayerPrefs.GetInt(GameEnums.TotalUnlockedChars));
	}

	[Fact]
	public void PlaySinglePlayerLoadsGameSingleThroughTheLoadingScene(){
		// The newline pins the order: LoadingScene, then straight to Game_Single.
		Assert.Contains("scene LoadingScene\nscene Game_Single\n", Run("tap playOrBuys", "CharacterSelection"));
		Assert.Equal("Game_Single", Loading.levelName);
		Assert.Equal(MironoMultiManager.GameState.Playing, MironoMultiManager.MyGameState);
	}

	[Fact]
	public void RunWithFriendsShowsLoadingAndOpensThePlayerSelector(){
		string output = Run("tap playOrBuys\nshow loadingAnim\nshow blurBoard", "CharacterSelection", "runWithFriends");
		Assert.Contains("player selector for 1 to 4", output);
		Assert.Contains("loadingAnim active True", output);
		Assert.Contains("blurBoard active True", output);
	}

	[Fact]
	public void QuickRunWaitsBlocksButtonsAndWaitingCloseLeavesTheRoom(){
		// Set to 3 so the assertion below shows that the quick run sets it back to 2.
		MironoMultiManager.requiredPlayerstoStart = 3;
		// blurBoard is hidden before the StoreButton tap, yet the store still does not open.
		string output = Run("tap playOrBuys\nshow waitingPop\nshow blurBoard\nhide blurBoard\ntap StoreButton\ntap waitingClose\nshow waitingPop\nshow waitingClose", "CharacterSelection", "quickRun", "p1");
		Assert.Contains("quick match with 1 to 1", output);
		Assert.Equal(2, MironoMultiManager.requiredPlayerstoStart);
		Assert.Contains("waitingPop active True", output);
		Assert.Contains("blurBoard active True", output);
		Assert.DoesNotContain("scene StorePage", output);
		Assert.Contains("left the room", output);
		Assert.Contains("waitingPop active False", output);
		Assert.Contains("waitingClose active False", output);
	}

	[Fact]
	public void InvitationsTellTheCharacterTwiceAndStartOnThePeersCharacter(){
		// "wait 1.5" runs 90 frames. The peer's message makes two characters, which reaches the
		// required two and loads Game.
		string output = Run("tap playOrBuys\nwait 1.5\nmessage p2 oppchar_Player3", "CharacterSelection", "invitations", "p1");
		Assert.Equal(2, Regex.Matches(output, "to all: oppchar_Player1").Count);
		Assert.Contains("character of p1 is Player1", output);
		Assert.Contains("character of p2 is Player3", output);
		Assert.Contains("scene LoadingScene\nscene Game\n", output);
		Assert.Equal("Game", Loading.levelName);
	}

	[Fact]
	public void InvitationsWaitForMorePlayersAndGoBackWhenNotInARoom(){
		MironoMultiManager.requiredPlayerstoStart = 3;
		// With three required, the peer's character makes only two, so nothing loads.
		string output = Run("tap playOrBuys\nshow waitingPop\nmessage p2 oppchar_Player3", "CharacterSelection", "invitations", "p1");
		Assert.Contains("waitingPop active True", output);
		Assert.DoesNotContain("scene LoadingScene", output);
		// No participant argument, so the id is null and no character is recorded.
		output = Run("tap playOrBuys", "CharacterSelection", "invitations");
		Assert.DoesNotContain("character of", output);
		Assert.Contains("scene MultiSetup", output);
	}

	[Fact]
	public void NxtAndPrevMoveCharGroup(){
		string output = Run("tap Nxt\nwait 0.2\nshow CharGroup\ntap Prev\nwait 0.2\nshow CharGroup", "CharacterSelection");
		// Each 0.2 s wait is 12 frames, so the move ends before each show.
		Assert.Equal(new[] { "(-1, 0, 0)", "(0, 0, 0)" }, Positions(output));
	}

	[Fact]
	public void MagnetPullsCoinsAfter2sAndACoinTouchingThePlayerGoesBack(){
		string output = Run("magnet on\nshow Coin2a\nmagnet off\nwait 2.1\nmagnet on\nmagnet off\nshow Coin2a\nshow magnetIcon\nmove 17\nshow Coin2a", "Game_Single");
		// Coin2a starts at set z 20 and is pulled to z 16.67. The third value is magnetIcon. At
		// player z 17 the boxes overlap, since 0.33 is less than 1, and the coin returns to (0, 0,
		// 20).
		Assert.Equal(new[] { "(0, 0, 20)", "(0, 0, 16.67)", "(0, 6, 0)", "(0, 0, 20)" }, Positions(output));
	}

	[Fact]
	public void CoinSetMoreThan150BehindGetsItsCoinsBack(){
		// Coin1a's set is at z 10. Player z 100 is 90 behind, so the coin stays off. z 200 is 190
		// behind, past 150, so the coins come back.
		string output = Run("move 100\nwait 0.5\nshow Coin1a\nmove 200\nwait 0.5\nshow Coin1a", "Game");
		Assert.Contains("Coin1a active False", output);
		Assert.Contains("Coin1a active True", output.Substring(output.IndexOf("Coin1a active False")));
	}

	[Fact]
	public void ButtonCalculationsSetTheScales(){
		guiControl.buttoncalculations(100, 50, 1000, 500);
		// The expected values, in order: xval, xdashval, ydashval and zval.
		Assert.Equal(new float[] { 2, 50, 10, 20 }, new[] { guiControl.xval, guiControl.xdashval, guiControl.ydashval, guiControl.zval });
	}
}
