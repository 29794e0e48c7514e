/*
 * Reports scores and achievements to the games service through Unity's Social API, after sign-in
 * with the Google Play Games platform that Start activates. The public send methods only record a
 * request in flags and fields. FixedUpdate drains those requests once sign-in succeeds, one report
 * at a time: the score first, then achievements 1 to 5 in order. The sendStatus field acts as a
 * shared lock, set to SENDING when a report starts and cleared by that report's completion
 * callback whatever the result. After a failed sign-in nothing is sent until showAchievements or
 * showLeaderboards resets the status to NONE.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

#region Enums
/// <summary>
/// Sign-in to the games service: NONE starts it on the next FixedUpdate, LOGIN_WAIT waits for the
/// answer.
/// </summary>
public enum GC_STATUS {NONE, LOGIN_WAIT, LOGGED_IN, LOGGED_IN_FAILED};
/// <summary>
/// SENDING while one report is in flight.
/// </summary>
public enum SEND_STATUS {NONE, SENDING};
#endregion

public class GameCenterScript : MonoBehaviour
{
	public static readonly string ACH_ZIGGYACHIEVEMENT1 = "CgkI2rXcr9kSEAIQAQ";
	public static readonly string ACH_ZIGGYACHIEVEMENT2 = "CgkI2rXcr9kSEAIQAg";
	public static readonly string ACH_ZIGGYACHIEVEMENT3 = "CgkI2rXcr9kSEAIQAw";
	public static readonly string ACH_ZIGGYACHIEVEMENT4 = "CgkI2rXcr9kSEAIQBA";
	public static readonly string ACH_ZIGGYACHIEVEMENT5 = "CgkI2rXcr9kSEAIQBQ";

	public static readonly string LEAD_ZIGGYMAINLEADERBOARD = "CgkI2rXcr9kSEAIQBg";
	public static readonly string LEAD_BONUS_GAME_NIGHT = "CgkI2rXcr9kSEAIQBw";
	public static readonly string LEAD_BONUS_GAME_CARNAGE = "CgkI2rXcr9kSEAIQCA";
	public static readonly string LEAD_BONUS_GAME_ZOMBIES = "CgkI2rXcr9kSEAIQCQ";

	/// <summary>
	/// Public so other code can read the sign-in state. It is set to LOGIN_WAIT just before
	/// Authenticate and to the result in ProcessAuthentication.
	/// </summary>
	public GC_STATUS gameCLoggedInStatus;
	private SEND_STATUS sendStatus;
	private bool sendTheScore;
	/// <summary>
	/// Holds only the latest pending score, so a second sendScore before FixedUpdate sends replaces
	/// it rather than queueing another report.
	/// </summary>
	private int scoreToSend;
	/// <summary>
	/// The pending flags are booleans, so repeated requests for the same achievement before it is
	/// sent collapse into one report.
	/// </summary>
	private bool sendTheAchievement1;
	private bool sendTheAchievement2;
	private bool sendTheAchievement3;
	private bool sendTheAchievement4;
	private bool sendTheAchievement5;
	private float timesToSend;
	private string leaderBoardID;
	// Use this for initialization
	void Start ()
	{
		// Activation has to happen before the first Authenticate, which FixedUpdate issues while
		// the status is NONE.
		PlayGamesPlatform.Activate();

		gameCLoggedInStatus = GC_STATUS.NONE;
		sendStatus = SEND_STATUS.NONE;
		sendTheScore = false;
		sendTheAchievement1 = false;
		sendTheAchievement2 = false;
		sendTheAchievement3 = false;
		sendTheAchievement4 = false;
		sendTheAchievement5 = false;
	}

	void FixedUpdate ()
	{
		// Only NONE passes this test, so one sign-in is started each time the status is reset to
		// NONE.
		if ((gameCLoggedInStatus != GC_STATUS.LOGGED_IN) &&
		    (gameCLoggedInStatus != GC_STATUS.LOGGED_IN_FAILED) &&
		    (gameCLoggedInStatus != GC_STATUS.LOGIN_WAIT))
		{
			gameCLoggedInStatus = GC_STATUS.LOGIN_WAIT;
			Social.localUser.Authenticate(ProcessAuthentication);
		}
		// Nothing is sent while signed out, so requests wait in their flags. The else-if chain
		// starts at most one report per step, with the score ahead of achievements 1 to 5.
		if (
			(gameCLoggedInStatus == GC_STATUS.LOGGED_IN) &&
			(sendStatus == SEND_STATUS.NONE))
		{
			if (sendTheScore)
			{
				doSendScore();
			}
			else if (sendTheAchievement1)
			{
				doSendAchievement1();
			}
			else if (sendTheAchievement2)
			{
				doSendAchievement2();
			}
			else if (sendTheAchievement3)
			{
				doSendAchievement3();
			}
			else if (sendTheAchievement4)
			{
				doSendAchievement4();
			}
			else if (sendTheAchievement5)
			{
				doSendAchievement5();
			}
		}
	}
	
	// This function gets called when Authenticate completes
	// Note that if the operation is successful, Social.localUser will contain data from the server.
	void ProcessAuthentication(bool success) {
		if (success) {
			gameCLoggedInStatus = GC_STATUS.LOGGED_IN;
			// Request loaded achievements, and register a callback to process them
			Social.LoadAchievements(ProcessLoadedAchievements);
			
			// ログイン失敗
		} else {
			gameCLoggedInStatus = GC_STATUS.LOGGED_IN_FAILED;
		}
	}
	
	// This function gets called when the LoadAchievement call completes
	void ProcessLoadedAchievements (IAchievement[] achievements) {
	}
	
	public void showAchievements()
	{
		if (gameCLoggedInStatus == GC_STATUS.LOGGED_IN)
		{
			Social.ShowAchievementsUI();
		}
		else
		{
			// Any state but LOGGED_IN, including LOGIN_WAIT, is set back to NONE, so the next
			// FixedUpdate calls Authenticate again.
			gameCLoggedInStatus = GC_STATUS.NONE;
		}
	}
	
	public void showLeaderboards()
	{
		if (gameCLoggedInStatus == GC_STATUS.LOGGED_IN)
		{
			Social.ShowLeaderboardUI();
		}
		else
		{
			// Same retry path as showAchievements.
			gameCLoggedInStatus = GC_STATUS.NONE;
		}
	}
	
	/// <summary>
	/// リーダーボードにスコアをポスト
	/// </summary>
	/// <param name="score">送信スコア</param>
	/// <param name="gameType">ゲームタイプ</param>
	public void sendScore(int score, GAMETYPE gameType)
	{
		// Each game type posts to its own leaderboard; the normal game's is the main one.
		if (gameType == GAMETYPE.NORMAL)
		{
			leaderBoardID = LEAD_ZIGGYMAINLEADERBOARD;
		}
		else if (gameType == GAMETYPE.BONUS1)
		{
			leaderBoardID = LEAD_BONUS_GAME_NIGHT;
		}
		else if (gameType == GAMETYPE.BONUS2)
		{
			leaderBoardID = LEAD_BONUS_GAME_CARNAGE;
		}
		else if (gameType == GAMETYPE.BONUS3)
		{
			leaderBoardID = LEAD_BONUS_GAME_ZOMBIES;
		}
		
		// A game type matching none of the four branches leaves leaderBoardID as an earlier call
		// set it.
		scoreToSend = score;
		sendTheScore = true;
	}
	
	private void doSendScore()
	{
		// FixedUpdate already checks this, and the guard also stops a direct call from starting a
		// second report.
		if (sendStatus != SEND_STATUS.NONE)
		{
			return;
		}
		sendStatus = SEND_STATUS.SENDING;
		// The flag is cleared before the call, so a sendScore arriving during the send sets it
		// again and queues a new report instead of being lost.
		sendTheScore = false;

		Social.ReportScore(scoreToSend, leaderBoardID,
		                   (bool success) =>
		{
			// The result is ignored, so a failed report is not retried and the lock is released
			// either way.
			sendStatus = SEND_STATUS.NONE;
		});
	}
	
	public void sendAchievement1()
	{
		sendTheAchievement1 = true;
	}
	
	private void doSendAchievement1()
	{
		if (sendStatus != SEND_STATUS.NONE)
		{
			return;
		}
		sendStatus = SEND_STATUS.SENDING;
		sendTheAchievement1 = false;

		// A value of 100 reports the achievement as fully complete.
		Social.ReportProgress(ACH_ZIGGYACHIEVEMENT1, 100.0f, (bool result) =>
		                        {
			sendStatus = SEND_STATUS.NONE;
		});
	}
	
	public void sendAchievement2()
	{
		sendTheAchievement2 = true;
	}
	
	private void doSendAchievement2()
	{
		if (sendStatus != SEND_STATUS.NONE)
		{
			return;
		}
		sendStatus = SEND_STATUS.SENDING;
		sendTheAchievement2 = false;
		
		Social.ReportProgress(ACH_ZIGGYACHIEVEMENT2, 100.0f, (bool result) =>
		                      {
			sendStatus = SEND_STATUS.NONE;
		});
	}
	
	public void sendAchievement3()
	{
		sendTheAchievement3 = true;
	}
	
	private void doSendAchievement3()
	{
		if (sendStatus != SEND_STATUS.NONE)
		{
			return;
		}
		sendStatus = SEND_STATUS.SENDING;
		sendTheAchievement3 = false;
		
		Social.ReportProgress(ACH_ZIGGYACHIEVEMENT3, 100.0f, (bool result) =>
		                      {
			sendStatus = SEND_STATUS.NONE;
		});
	}
	
	public void sendAchievement4()
	{
		sendTheAchievement4 = true;
	}
	
	private void doSendAchievement4()
	{
		if (sendStatus != SEND_STATUS.NONE)
		{
			return;
		}
		sendStatus = SEND_STATUS.SENDING;
		sendTheAchievement4 = false;
		
		Social.ReportProgress(ACH_ZIGGYACHIEVEMENT4, 100.0f, (bool result) =>
		                      {
			sendStatus = SEND_STATUS.NONE;
		});
	}
	
	public void sendAchievement5(float times)
	{
		// Stored as given, and the progress value is only derived when the report is sent.
		timesToSend = times;
		sendTheAchievement5 = true;
	}
	
	private void doSendAchievement5()
	{
		// For example, times 7 gives progress 0.7, which is passed to ReportProgress as it is.
		float progress = timesToSend / 10;
		sendStatus = SEND_STATUS.SENDING;
		sendTheAchievement5 = false;
		
		Social.ReportProgress(ACH_ZIGGYACHIEVEMENT5, progress, (bool result) =>
		                      {
			sendStatus = SEND_STATUS.NONE;
		});
	}
}
