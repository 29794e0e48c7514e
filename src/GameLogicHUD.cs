/*
 * Draws every screen and modal message with immediate-mode GUI and handles their buttons, all from
 * DisplayHUD on each OnGUI call. A non-negative messOn takes over the whole HUD until it is
 * cleared; some codes only poll another script and then move to a follow-up code. Otherwise
 * gameStatus picks the screen. Widgets slide in by lerping start and final rects with hudAnimPos
 * or messAnimPos. Buttons that change mode or coins write through CryptoPlayerPrefs and usually
 * return at once, so nothing else acts in that call.
 */
using UnityEngine;

#region Enums
/// <summary>
/// Tile kinds stored in Model3DClass.type. Start sets every grid cell to NONE.
/// </summary>
public enum MODEL_TYPE{NONE, FLOOR, ROAD, VEHICLE_CAR};
#endregion

/*
 * GameLogic methods for drawing HUD
 */ 
public partial class GameLogic : MonoBehaviour {
	
	#region Display

	/// <summary>
	/// Font sizes are reset on every call: 50 for English and 40 otherwise, with earn-style buttons
	/// 10 smaller than that.
	/// </summary>
	void DisplayHUD()
	{
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		int textSize = 50;
		if(smartLanguages.whichLanguage != "en")textSize -= 10;
		GUIStyle labelstyle = GUI.skin.label;

		styleButton.fontSize = textSize;
		GUI.skin.button.fontSize = textSize;
		GUI.skin.box.fontSize = textSize;
		labelstyle.fontSize = textSize;
		styleButtonEarn.fontSize = textSize - 10;
		// While a message is up, the code below draws only the message and then returns, so the
		// screen underneath is neither drawn nor clickable.
		if(messOn != -1)
		{
			if(messOff)
			{
				// Closing runs the slide backwards by Time.deltaTime on each OnGUI call. When it
				// passes 0, messOn and messOff are cleared and the message stops drawing.
				messAnimPos -= Time.deltaTime/ 1.0f;
				if(messAnimPos < 0)
				{
					messAnimPos = 0;
					messOn = -1;
					messOff = false;
				}
				else drawMessageBox();
				return;
			}
			else
			{
				// Opening grows messAnimPos by Time.deltaTime on each OnGUI call, capped at 1.
				messAnimPos += Time.deltaTime/ 1.0f;
				if(messAnimPos > 1.0f)messAnimPos = 1.0f;
			}
			// Codes 1 to 4 are one-button notices that differ only in their text key; OK starts
			// the slide-out.
			if(messOn == 1)
			{
				drawMessageBox();
				
				Vector4 v = animMessageVect(rectMessTextS, rectMessText);
				drawLable(smartLanguages.getText("ZiggyRoad.PurchaseSuccessful"), 60, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 0, rcol);
				
				v = animMessageVect(rectMessButtonS,rectMessButton);
				if(GUI.Button(new Rect(v.x, v.y, v.z, v.w),smartLanguages.getText("ZiggyRoad.Ok"), styleButtonEarn))
				{
					gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
					messOff = true;
 				}
			}
			else
			if(messOn == 2)
			{
				drawMessageBox();
				Vector4 v = animMessageVect(rectMessTextS, rectMessText);
				drawLable(smartLanguages.getText("ZiggyRoad.PurchaseCancelled"), 60, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 0, rcol);
				
				v = animMessageVect(rectMessButtonS,rectMessButton);
				if(GUI.Button(new Rect(v.x, v.y, v.z, v.w),smartLanguages.getText("ZiggyRoad.Ok"), styleButtonEarn))
				{
					gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
					messOff = true;
				}
			}
			else
			if(messOn == 3)
			{
				drawMessageBox();	
				Vector4 v = animMessageVect(rectMessTextS, rectMessText);
				drawLable(smartLanguages.getText("ZiggyRoad.PurchaseUnsuccessful"), 60, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 0, rcol);
				
				v = animMessageVect(rectMessButtonS,rectMessButton);
				if(GUI.Button(new Rect(v.x, v.y, v.z, v.w),smartLanguages.getText("ZiggyRoad.Ok"), styleButtonEarn))
				{
					gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
					messOff = true;
				}
			}
			else
			if(messOn == 4)
			{
				drawMessageBox();
				Vector4 v = animMessageVect(rectMessTextS, rectMessText);
				drawLable(smartLanguages.getText("ZiggyRoad.Paused"), 60, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 0, rcol);
				
				v = animMessageVect(rectMessButtonS,rectMessButton);
				if(GUI.Button(new Rect(v.x, v.y, v.z, v.w),smartLanguages.getText("ZiggyRoad.Ok"), styleButtonEarn))
				{
					gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
					messOff = true;
				}
			}
			else
			if(messOn == 9)
			{
				// Code 9 is the wait notice shown after a purchase or login is started. Cancel
				// only hides the notice.
				drawMessageBox();
				Vector4 v = animMessageVect(rectMessTextS, rectMessText);
				drawLable(smartLanguages.getText("ZiggyRoad.PleaseWait"), 60, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 0, rcol);
				
				v = animMessageVect(rectMessButtonS,rectMessButton);
				if(GUI.Button(new Rect(v.x, v.y, v.z, v.w),smartLanguages.getText("ZiggyRoad.Cancel"), styleButtonEarn))
				{
					gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
					messOff = true;
				}
			}
			else
			if(messOn == 10)
			{
				// Code 10 is the same wait text with no button, so only other code can clear it.
				drawMessageBox();
				Vector4 v = animMessageVect(rectMessTextS, rectMessText);
				drawLable(smartLanguages.getText("ZiggyRoad.PleaseWait"), 60, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 0, rcol);
			}
			else
			if(messOn == 11)
			{
				// Codes 11 to 13 show the unlock offer for bonus modes 1 to 3.
				displayBonusGameMessage(1);
			}
			else
			if(messOn == 12)
			{
				displayBonusGameMessage(2);
			}
			else
			if(messOn == 13)
			{
				displayBonusGameMessage(3);
			}
			else
			if(messOn == 50)
			{
				// Code 50 draws nothing and waits for socialScript.socialPostFinished to become
				// SHARE_FAIL or SHARE_OK. It then restarts the slide-in as code 51 or 52.
				if(socialScript.socialPostFinished == SOCIAL_STATUS.SHARE_FAIL)
				{
					messAnimPos = 0.0f;
					messOn = 51;
				}
				else
				if(socialScript.socialPostFinished == SOCIAL_STATUS.SHARE_OK)
				{
					messAnimPos = 0.0f;
					messOn = 52;
				}
			}
			else
			if(messOn == 51)
			{
				drawMessageBox();
				Vector4 v = animMessageVect(rectMessTextS, rectMessText);
				drawLable(smartLanguages.getText("ZiggyRoad.ShareFailed"), 60, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 0, rcol);
				
				v = animMessageVect(rectMessButtonS,rectMessButton);
				if(GUI.Button(new Rect(v.x, v.y, v.z, v.w),smartLanguages.getText("ZiggyRoad.Ok"), styleButtonEarn))
				{
					gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
					// Codes 51 and 52 close at once, with no slide-out.
					messOn = -1;
				}
			}
			else
			if(messOn == 52)
			{
				drawMessageBox();
				Vector4 v = animMessageVect(rectMessTextS, rectMessText);
				drawLable(smartLanguages.getText("ZiggyRoad.YouEarnedACoin"), 60, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 0, rcol);
				
				v = animMessageVect(rectMessButtonS,rectMessButton);
				if(GUI.Button(new Rect(v.x, v.y, v.z, v.w),smartLanguages.getText("ZiggyRoad.Ok"), styleButtonEarn))
				{
					gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
					// The share reward is paid when OK is pressed. The event sent depends on
					// whether the share came from the game-over screen or the earn screen.
					coins++;
					CryptoPlayerPrefs.SetInt("coins", coins);
					CryptoPlayerPrefs.Save();
					if(gameStatus == GAMEMODE.FINISHED_GAME)kiiCloudScript.kiiEventPressedShare();
					else kiiCloudScript.kiiEventEarnPressedShare();
					messOn = -1;
				}
			}
			else
			if(messOn == 60)
			{
				// Code 60 draws nothing either. It waits for the video: 2 pays 5 coins and closes,
				// 3 closes with no reward.
				if(chartboostGameScript.shownRVideo == 2)
				{
					coins += 5;
					CryptoPlayerPrefs.SetInt("coins", coins);
					CryptoPlayerPrefs.Save();
					messOn = -1;	// Must trail as don't want confirmation prompt with reward
				}
				if(chartboostGameScript.shownRVideo == 3)
				{
					messOn = -1;
				}
			}
			else
			if(messOn == 100)
			{
				// Code 100 sets the invite count to -1 as a not-yet-answered marker, starts the
				// request and moves straight to 101. Code 101 then polls until the count changes:
				// 0 leads to 102, anything else to 103.
				facebookScript.numFriendsInvited = -1;
				facebookScript.requestFriendsPlayGame();
				messOn = 101;
			}
			else
			if(messOn == 101)
			{
				if(facebookScript.numFriendsInvited != -1)
				{
					if(facebookScript.numFriendsInvited == 0)
					{
						messOn = 102;
					}
					else
					{
						messOn = 103;
					}
				}
			}
			else
			if(messOn == 102)
			{
				drawMessageBox();
				Vector4 v = animMessageVect(rectMessTextS, rectMessText);
				drawLable(smartLanguages.getText("ZiggyRoad.NoFriendsInvited"), 60, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 0, rcol);
				
				v = animMessageVect(rectMessButtonS,rectMessButton);
				if(GUI.Button(new Rect(v.x, v.y, v.z, v.w),smartLanguages.getText("ZiggyRoad.Ok"), styleButtonEarn))
				{
					gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
					messOff = true;
				}
			}
			else
			if(messOn == 103)
			{
				drawMessageBox();
				Vector4 v = animMessageVect(rectMessTextS, rectMessText);
				// One invited friend shows the single-coin text. Any other count, for example 3,
				// is built from two text keys around the number.
				if(facebookScript.numFriendsInvited == 1)
					drawLable(smartLanguages.getText("ZiggyRoad.YouEarnedACoin"), 60, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 0, rcol);
				else
					drawLable(smartLanguages.getText("ZiggyRoad.YouEarned") + " " + facebookScript.numFriendsInvited.ToString() + " " + smartLanguages.getText("ZiggyRoad.Coins"), 60, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 0, rcol);
				
				v = animMessageVect(rectMessButtonS,rectMessButton);
				if(GUI.Button(new Rect(v.x, v.y, v.z, v.w),smartLanguages.getText("ZiggyRoad.Ok"), styleButtonEarn))
				{
					kiiCloudScript.kiiEventEarnPressedRefer();
					// Pays one coin per invited friend, so 3 friends add 3 coins.
					coins += facebookScript.numFriendsInvited;
					CryptoPlayerPrefs.SetInt("coins", coins);
					CryptoPlayerPrefs.Save();
					gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
					messOff = true;
				}
			}
			else
			if(messOn == 499)
			{
				drawMessageBox();
				Vector4 v = animMessageVect(rectMessTextS, rectMessText);
				drawLable(smartLanguages.getText("ZiggyRoad.CoinsToRemoveAds"), 50, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 0, rcol);
				
				v = animMessageVect(rectMessCancelS,rectMessCancel);
				if(GUI.Button(new Rect(v.x, v.y, v.z, v.w),smartLanguages.getText("ZiggyRoad.Cancel"), styleButtonEarn))
				{
					gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
					messOff = true;
				}
				
				v = animMessageVect(rectMessPurchaseS,rectMessPurchase);
				if(GUI.Button(new Rect(v.x, v.y, v.z, v.w),smartLanguages.getText("ZiggyRoad.Purchase"), styleButtonEarn))
				{
					gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
					// Removing ads costs 50 coins. A player who is short goes to the earn screen
					// instead, and the message closes at once.
					if(coins >= 50)
					{
						coins -= 50;
						CryptoPlayerPrefs.SetInt("coins", coins);
						adsIsOn = 0;
						CryptoPlayerPrefs.SetInt("adsIsOn", adsIsOn);
						CryptoPlayerPrefs.Save();
						messOn = -1;
					}
					else
					{
						messOn = -1;
						setGameStatus(GAMEMODE.EARN);
					}
				}
			}
			else
			if(messOn == 500)
			{
				string s = string.Empty;
				// The help text follows the current gameType.
				if(gameType == GAMETYPE.NORMAL)
				s = smartLanguages.getText("ZiggyRoad.NormalGameHelp");
				else
				if(gameType == GAMETYPE.BONUS1)
				s = smartLanguages.getText("ZiggyRoad.BonusGame1Help");
				else
				if(gameType == GAMETYPE.BONUS2)
				s = smartLanguages.getText("ZiggyRoad.BonusGame2Help");
				else
				if(gameType == GAMETYPE.BONUS3)
				s = smartLanguages.getText("ZiggyRoad.BonusGame3Help");
				
				drawMessageBox();
				Vector4 v = animMessageVect(rectMessTextS, rectMessText);
				drawLable(s, 40, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 0, rcol);
				
				v = animMessageVect(rectMessButtonS,rectMessButton);
				if(GUI.Button(new Rect(v.x, v.y, v.z, v.w),smartLanguages.getText("ZiggyRoad.Ok"), styleButtonEarn))
				{
					gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
					// gameStatus is set directly, which keeps the level music setGameStatus
					// already started. waitUp stops this OK press from also becoming a lane
					// change.
					messOn = -1;
					waitUp = true;
					gameStatus = GAMEMODE.PLAYING_GAME;
				}
			}
			
			// Ends the call after any message code, which keeps the screen below hidden.
			return;
		}
		else
		{
			// The screen slide-in advances only while no message is open.
			hudAnimPos += Time.deltaTime/ 1.0f;
			if(hudAnimPos > 1.0f)hudAnimPos = 1.0f;
		}
		switch(gameStatus)
		{
			case GAMEMODE.MAIN_MENU:
			{
				// The whole menu is hidden while loginScript shows its own message.
				if(loginScript.loMessOn != -1)return;
				GUI.color = Color.white;
				Vector4 v = animHudVect(rectLogoS, rectLogo);
				GUI.DrawTexture (new Rect(v.x, v.y, v.z,v.w), imageLogo);
				GUI.color = new Color(1.0f, 1.0f, 1.0f,0.8f);
				
				v = animHudVect(rectMenuBoxS, rectMenuBox);
				GUI.DrawTexture (new Rect(v.x, v.y, v.z,v.w), imageMessageBox);
				v = animHudVect(rectMenuBox2S, rectMenuBox2);
				GUI.DrawTexture (new Rect(v.x, v.y, v.z,v.w), imageMessageBox);
				
				
				v = animHudVect(rectBestScoreLabelS,rectBestScoreLabel);
				drawLable(smartLanguages.getText("ZiggyRoad.BestScore") + ": ", 60, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 2, bcol);
				v = animHudVect(rectBestScoreS,rectBestScore);
				drawLable(bestScore.ToString(), 60, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 1, bcold);
				v = animHudVect(rectTimesPlayedLabelS,rectTimesPlayedLabel);
				drawLable(smartLanguages.getText("ZiggyRoad.TimesPlayed") + ": ", 60, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 2, bcol);
				v = animHudVect(rectTimesPlayedS,rectTimesPlayed);
				drawLable(timesPlayed.ToString(), 60, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 1, bcold);

				v = animHudVect(rectSoundS,rectSound);
				Texture2D t = null;
				if(soundIsOn == 1)t = imageSound;else t = imageNoSound;
				// Each menu button returns after its action, so no later button can fire in the
				// same call and the next call draws the new state.
				if(GUI.Button (new Rect(v.x, v.y, v.z, v.w),t))
				{
					gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
					if(soundIsOn == 1) soundIsOn = 0;else soundIsOn = 1;
					CryptoPlayerPrefs.SetInt("soundIsOn", soundIsOn);
					CryptoPlayerPrefs.Save();
					return;
				}
				v = animHudVect(rectMusicS,rectMusic);
				if(musicIsOn == 1)t = imageMusic;else t = imageNoMusic;
				if(GUI.Button (new Rect(v.x, v.y, v.z, v.w),t))
				{
					gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
					// Turning music off mutes it. Turning it on unmutes it and restarts the menu
					// music.
					if(musicIsOn == 1){gameMusicScript.muteMusic(true);musicIsOn = 0;}
					else
					{
						musicIsOn = 1;
						gameMusicScript.muteMusic(false);
						gameMusicScript.startMainMenuMusic(true);
					}
					CryptoPlayerPrefs.SetInt("musicIsOn", musicIsOn);
					CryptoPlayerPrefs.Save();
					return;
				}
				v = animHudVect(rectAboutS,rectAbout);
				if(GUI.Button (new Rect(v.x, v.y, v.z, v.w),imageAbout))
				{
					gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
					setGameStatus(GAMEMODE.ABOUT);
					return;
				}
				v = animHudVect(rectNoAdsS,rectNoAds);
				if(adsIsOn == 1)t = imageNoAds;else t = imageNoNoAds;
				if(GUI.Button (new Rect(v.x, v.y, v.z, v.w),t))
				{
					// The no-ads button only acts while ads are on. After the purchase it shows
					// the other icon and does nothing.
					if(adsIsOn == 1)
					{
						gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
						messOn = 499;
					}
					return;
				}
				v = animHudVect(rectEarnS,rectEarn);
				// Offline, Earn is drawn greyed as a plain texture, so it cannot be pressed.
				if(!loginScript.internetIsOn)
				{
					GUI.color = Color.gray;
					GUI.DrawTexture (new Rect(v.x, v.y, v.z, v.w),imageEarn);
					GUI.color = Color.white;
				}
				else
				{
					if(GUI.Button (new Rect(v.x, v.y, v.z, v.w),imageEarn))
					{
						gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
						kiiCloudScript.kiiEventEarn();
						// A rewarded video is requested on entry, so hasRewardedVideo may be true
						// by the time the earn screen is drawn.
						chartboostGameScript.cacheRVideo();
						setGameStatus(GAMEMODE.EARN);
						return;
					}
				}
				v = animHudVect(rectPurchaseS,rectPurchase);
				if(GUI.Button (new Rect(v.x, v.y, v.z, v.w),imagePurchase))
				{
					gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
					setGameStatus(GAMEMODE.PURCHASE_VEHICLE);
					return;
				}
				v = animHudVect(rectGameCenterS,rectGameCenter);
				if(GUI.Button (new Rect(v.x, v.y, v.z, v.w),imageGameCenter))
				{
					gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
					gameCenterScript.showLeaderboards();
					return;
				}
				v = animHudVect(rectGameAchievementsS,rectGameAchievements);
				if(GUI.Button (new Rect(v.x, v.y, v.z, v.w),imageGameAchievements))
				{
					gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
					gameCenterScript.showAchievements();
					return;
				}
				
				// Game selection
				v = animHudVect(rectBonusGame1S,rectBonusGame1);
				if(GUI.Button (new Rect(v.x, v.y, v.z, v.w),imageBonusGame1))
				{
					gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
					// Bonus modes start once bought or played for (1000, 2000 or 3000 plays).
					// Otherwise the unlock offer (codes 11 to 13) is shown.
					if(bonus1IsOn == 1 || timesPlayed >= 1000)
					{
						// setGameType must run before resetGame, because CreateVehicleModel3D
						// reads gameType to freeze the car's y in bonus modes.
						setGameType(GAMETYPE.BONUS1);
						kiiCloudScript.kiiEventPlayBonus1();
						resetGame();
						startGame();
					}
					else messOn = 11;
					return;
				}
				v = animHudVect(rectBonusGameText1S,rectBonusGameText1);
				// Each caption is drawn twice, a size-30 black copy under a size-28 white one,
				// which gives the white text a dark edge.
				drawLable(smartLanguages.getText("ZiggyRoad.BonusGame") + "\n1", 30, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 0, Color.black);
				drawLable(smartLanguages.getText("ZiggyRoad.BonusGame") + "\n1", 28, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 0, Color.white);
				
				v = animHudVect(rectBonusGame2S,rectBonusGame2);
				if(GUI.Button (new Rect(v.x, v.y, v.z, v.w),imageBonusGame2))
				{
					gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
					if(bonus2IsOn == 1 || timesPlayed >= 2000)
					{
						setGameType(GAMETYPE.BONUS2);
						kiiCloudScript.kiiEventPlayBonus2();
						resetGame();
						startGame();
					}
					else
					{
						messOn = 12;
					}
					return;
				}
				v = animHudVect(rectBonusGameText2S,rectBonusGameText2);
				drawLable(smartLanguages.getText("ZiggyRoad.BonusGame") + "\n2", 30, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 0, Color.black);
				drawLable(smartLanguages.getText("ZiggyRoad.BonusGame") + "\n2", 28, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 0, Color.white);
				
				v = animHudVect(rectBonusGame3S,rectBonusGame3);
				if(GUI.Button (new Rect(v.x, v.y, v.z, v.w),imageBonusGame3))
				{
					gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
					if(bonus3IsOn == 1 || timesPlayed >= 3000)
					{
						setGameType(GAMETYPE.BONUS3);
						kiiCloudScript.kiiEventPlayBonus3();
						resetGame();
						startGame();
					}
					else messOn = 13;
					return;
				}
				v = animHudVect(rectBonusGameText3S,rectBonusGameText3);
				drawLable(smartLanguages.getText("ZiggyRoad.BonusGame")  + "\n3", 30, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 0, Color.black);
				drawLable(smartLanguages.getText("ZiggyRoad.BonusGame")  + "\n3", 28, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 0, Color.white);
				
				v = animHudVect(rectTap2PlayS,rectTap2Play);
				// PingPong(Time.time * 0.5, 1) climbs from 0 to 1 in 2 seconds and back in 2, so
				// the text colour cycles every 4 seconds.
				styleButton.normal.textColor = Color.Lerp(rcoll,rcol, Mathf.PingPong(Time.time*0.5f, 1));
				if(GUI.Button (new Rect((int)v.x, (int)v.y, (int)v.z, (int)v.w),smartLanguages.getText("ZiggyRoad.TapHere"), styleButton))
				{
					gameSoundScript.playStopSound(gameSoundScript.audioLevelSelect, true, 0.0f);
					setGameType(GAMETYPE.NORMAL);
					kiiCloudScript.kiiEventPlay();
					// startGame runs without resetGame here. It uses the road and car already
					// built by Start, by the game-over Menu button or by createPlayer after a
					// vehicle choice.
					startGame();
				}
			}
			break;
			case GAMEMODE.PLAYING_GAME:
			{
				int total = score + bonusScore;
				// The black copy is drawn 2 units down and right of the white one, as a shadow.
				drawLable(total.ToString(), 60, (int)rectGameScore.x+2, (int)rectGameScore.y+2, (int)rectGameScore.width, (int)rectGameScore.height, 1, Color.black);
				drawLable(total.ToString(), 60, (int)rectGameScore.x, (int)rectGameScore.y, (int)rectGameScore.width, (int)rectGameScore.height, 1, Color.white);
				
			}
			break;
			case GAMEMODE.FINISHED_GAME:
			{
				int total = score + bonusScore;
				// Share sets takingScreenShot to 1, and each OnGUI call then counts it up while
				// the panel stays hidden. At 5 the screen is read into shareTexture without the
				// game-over panel. At 20 the post is sent and the counter returns to 0.
				if(takingScreenShot != 0 && takingScreenShot != 20)
				{
					if(takingScreenShot == 5)
					{
						shareTexture = new Texture2D(Screen.width, Screen.height);
						shareTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
						shareTexture.Apply();
					}
					takingScreenShot++;
				}
				else
				if(takingScreenShot == 20)
				{
					string u = kiiCloudScript.kiiUsername;
					// The shared text names kiiCloudScript's user, else the device name. When
					// neither is usable (empty or "<unknown>"), the unnamed text is used.
					if(string.IsNullOrEmpty(u))u = SystemInfo.deviceName;
					string s = null;
					if(string.IsNullOrEmpty(u) || u == "<unknown>")
					{
						s = smartLanguages.getText("ZiggyRoad.IScored") + " " + total.ToString() + " "+smartLanguages.getText("ZiggyRoad.OnZiggyRoad")+"\n\niOS\nhttp://ios.app.example\nAndroid\nhttp://android.app.example";
					}
					else
					{
						s = u + " "+smartLanguages.getText("ZiggyRoad.Scored") + " " + total.ToString() + " "+smartLanguages.getText("ZiggyRoad.OnZiggyRoad")+"\n\niOS\nhttp://ios.app.example\nAndroid\nhttp://android.app.example";	
					}
					string fname = string.Empty;
					// messOn 50 is set before posting, so the result polling in code 50 is waiting
					// when the post finishes.
					messOn = 50;

					socialScript.postToSocial(s, fname, shareTexture);
					takingScreenShot = 0;
				}
				else
				if(gameOverCount == 0)
				{
					GUI.color = new Color(1.0f, 1.0f, 1.0f,0.9f);
					
					Vector4 v = animHudVect(rectGameOverBoxS, rectGameOverBox);
					GUI.DrawTexture (new Rect(v.x, v.y, v.z,v.w), imageMessageBox);
					v = animHudVect(rectGameOverS, rectGameOver);
					GUI.DrawTexture (new Rect(v.x, v.y, v.z,v.w), imageGameOver);
					v = animHudVect(rectGameOverScoreLabelS,rectGameOverScoreLabel);
					drawLable(smartLanguages.getText("ZiggyRoad.Score") + ": ", 60, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 2, bcol);
					v = animHudVect(rectGameOverScoreS,rectGameOverScore);
					drawLable(total.ToString(), 60, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 2, bcold);
					v = animHudVect(rectGameOverBestScoreLabelS,rectGameOverBestScoreLabel);
					drawLable(smartLanguages.getText("ZiggyRoad.BestScore") + ": ", 60, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 2, bcol);
					v = animHudVect(rectGameOverBestScoreS,rectGameOverBestScore);
					drawLable(bestScore.ToString(), 60, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 2, bcold);
					
					
					v = animHudVect(rectRetryS,rectRetry);
					styleButtonEarn.normal.textColor = Color.Lerp(bcol2,rcol, Mathf.PingPong(Time.time*0.5f, 1));
					if(GUI.Button(new Rect( v.x, v.y, v.z, v.w), smartLanguages.getText("ZiggyRoad.Retry"), styleButtonEarn))
					{
						gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
						// The ad call comes before the road rebuild, and the play event matches
						// the mode being retried.
						chartboostGameScript.showAdd();
						if(gameType == GAMETYPE.NORMAL)kiiCloudScript.kiiEventPlay();
						else
						if(gameType == GAMETYPE.BONUS1)kiiCloudScript.kiiEventPlayBonus1();
						else
						if(gameType == GAMETYPE.BONUS2)kiiCloudScript.kiiEventPlayBonus2();
						else
						if(gameType == GAMETYPE.BONUS3)kiiCloudScript.kiiEventPlayBonus3();
						resetGame();
						startGame();
						return;
					}
					// The pulsing colour is reset, so Share and Menu are drawn in white.
					styleButtonEarn.normal.textColor = Color.white;
					v = animHudVect(rectShareS,rectShare);
					if(GUI.Button(new Rect( v.x, v.y, v.z, v.w), smartLanguages.getText("ZiggyRoad.Share"), styleButtonEarn))
					{
						gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
						takingScreenShot = 1;
						return;
					}
					v = animHudVect(rectRateS,rectRate);
					if(GUI.Button(new Rect( v.x, v.y, v.z, v.w), smartLanguages.getText("ZiggyRoad.Menu"), styleButtonEarn))
					{
						gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
						// Menu rebuilds the road and car ready for the next normal game. waitUp
						// keeps the same press from reaching a menu button.
						resetGame();
						waitUp = true;
						setGameType(GAMETYPE.NORMAL);
						setGameStatus(GAMEMODE.MAIN_MENU);
						return;
					}
				}
				else
				{
					gameOverCount--;
				}
			}
			break;
			case GAMEMODE.PURCHASE_VEHICLE:
			{
					GUI.color = new Color(1.0f, 1.0f, 1.0f,0.9f);
					
					Vector4 v = animHudVect(rectPurchaseBoxS, rectPurchaseBox);
					GUI.DrawTexture (new Rect(v.x, v.y, v.z,v.w), imageMessageBox);
					v = animHudVect(rectVehicleSelectS, rectVehicleSelect);
					drawLable(smartLanguages.getText("ZiggyRoad.SelectVehicle"), 70, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 0, rcol);
				
					v = animHudVect(rectPurchaseBox2S, rectPurchaseBox2);
					GUI.DrawTexture (new Rect(v.x, v.y, v.z,v.w), imageMessageBox);
				
					v = animHudVect(rectVehicleSelectBuyS, rectVehicleSelectBuy);
					// purchasedVehicles is split on commas and each part parsed. With "0,3,7" and
					// selectedVehicle 3 the Select button shows; with 4 it shows Purchase.
					string []vehiclePurchases = purchasedVehicles.Split(',');
					bool vehicleIsUnlocked = false;
					foreach(string s in vehiclePurchases)
					{
						if(int.Parse(s) == selectedVehicle)
						{
							vehicleIsUnlocked = true; break;
						}
					}
				
					if(vehicleIsUnlocked)
					{
						if(GUI.Button(new Rect( v.x, v.y, v.z, v.w), smartLanguages.getText("ZiggyRoad.Select"), styleButtonEarn))
						{
							gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
							// createPlayer stores selectedVehicle before deleteSelectVehicles
							// reads it back. Swapping the two calls would restore the old vehicle.
							createPlayer();
							deleteSelectVehicles();
							kiiCloudScript.kiiEventSelectedVehicle(selectedVehicle);
							waitUp = true;
							setGameStatus(GAMEMODE.MAIN_MENU);
						}
					}
					else
					if(GUI.Button(new Rect( v.x-150, v.y, v.z + 300, v.w), smartLanguages.getText("ZiggyRoad.Purchase") + " (" + PURCHASE_VEHICLE_COINS.ToString() + ") " + smartLanguages.getText("ZiggyRoad.Coins"), styleButtonEarn))
					{
						gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
						if(coins >= PURCHASE_VEHICLE_COINS)
						{
							coins -= PURCHASE_VEHICLE_COINS;
							CryptoPlayerPrefs.SetInt("coins", coins);
							CryptoPlayerPrefs.Save();
							// Appends the new index and saves, so the Split test above unlocks the
							// car from now on.
							purchasedVehicles = purchasedVehicles + "," + selectedVehicle.ToString();
							CryptoPlayerPrefs.SetString("purchasedV",purchasedVehicles);
							CryptoPlayerPrefs.Save();
							createPlayer();
							deleteSelectVehicles();
							kiiCloudScript.kiiEventSelectedVehicle(selectedVehicle);
							waitUp = true;
							setGameStatus(GAMEMODE.MAIN_MENU);
						}
						else
						{
							// A player without enough coins is sent to the earn screen and the
							// lineup is removed.
							setGameStatus(GAMEMODE.EARN);
							deleteSelectVehicles();
						}
					}
					v = animHudVect(rectVehicleSelectExitS, rectVehicleSelectExit);
					if(GUI.Button(new Rect(v.x, v.y, v.z, v.w), smartLanguages.getText("ZiggyRoad.Menu"), styleButtonEarn))
					{
						gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
						// Leaving without choosing restores the stored vehicle through
						// deleteSelectVehicles.
						deleteSelectVehicles();
						waitUp = true;
						setGameStatus(GAMEMODE.MAIN_MENU);
					}
			}
			break;
			case GAMEMODE.EARN:
			{
					GUI.color = new Color(1.0f, 1.0f, 1.0f,0.9f);
					
					Vector4 v = animHudVect(rectEarnBoxS, rectEarnBox);
					GUI.DrawTexture (new Rect(v.x, v.y, v.z,v.w), imageMessageBox);
					v = animHudVect(rectEarnTitleS, rectEarnTitle);
					drawLable(smartLanguages.getText("ZiggyRoad.EarnCoins"), 50, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 0, rcol);
					v = animHudVect(rectEarnCoinsS, rectEarnCoins);
					GUI.DrawTexture (new Rect(v.x, v.y, v.z, v.w), imageCoins);
					v = animHudVect(rectEarnCoinsLabelS, rectEarnCoinsLabel);
					drawLable(coins.ToString(), 40, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 1, bcold);
					v = animHudVect(rectEarnCoins1S, rectEarnCoins1);
					GUI.DrawTexture (new Rect(v.x, v.y, v.z, v.w), imageCoins);
					v = animHudVect(rectEarnCoins2S, rectEarnCoins2);
					GUI.DrawTexture (new Rect(v.x, v.y, v.z, v.w), imageCoins);
					v = animHudVect(rectEarnCoins3S, rectEarnCoins3);
					GUI.DrawTexture (new Rect(v.x, v.y, v.z, v.w), imageCoins);
					v = animHudVect(rectEarnCoins4S, rectEarnCoins4);
					GUI.DrawTexture (new Rect(v.x, v.y, v.z, v.w), imageCoins);
					v = animHudVect(rectEarnCoins6S, rectEarnCoins6);
					GUI.DrawTexture (new Rect(v.x, v.y, v.z, v.w), imageCoins);
					v = animHudVect(rectEarnCoins7S, rectEarnCoins7);
					GUI.DrawTexture (new Rect(v.x, v.y, v.z, v.w), imageCoins);
					v = animHudVect(rectEarnCoins8S, rectEarnCoins8);
					GUI.DrawTexture (new Rect(v.x, v.y, v.z, v.w), imageCoins);
					v = animHudVect(rectEarnCoins9S, rectEarnCoins9);
					GUI.DrawTexture (new Rect(v.x, v.y, v.z, v.w), imageCoins);
					
					#region Earn Coins Buttons
					v = animHudVect(rectEarnPlaysS, rectEarnPlays);
					drawLable("      1", 40, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 1, bcol);
					drawLable(smartLanguages.getText("ZiggyRoad.EveryPlays"), 40, (int)v.x+158, (int)v.y, (int)v.z, (int)v.w, 1, bcol);
					v = animHudVect(rectEarnPlaysBS, rectEarnPlaysB);
					// Games left until the next free coin: with coinsEarned at 7 this shows 3.
					int sp = 10 - coinsEarned;
					drawLable(smartLanguages.getText("ZiggyRoad.NextIn") + " " + sp.ToString(), 40, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 1, bcold);
					
					v = animHudVect(rectEarnVideoS, rectEarnVideo);
					drawLable("      5", 40, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 1, bcol);
					drawLable(smartLanguages.getText("ZiggyRoad.ToViewVideo"), 40, (int)v.x+158, (int)v.y, (int)v.z, (int)v.w, 1, bcol);
					v = animHudVect(rectEarnVideoBS, rectEarnVideoB);
					// The video button appears only when one is ready. Pressing it sets code 60,
					// which waits for the video's result.
					if(chartboostGameScript.hasRewardedVideo())
					{
						if(GUI.Button (new Rect(v.x, v.y, v.z, v.w), smartLanguages.getText("ZiggyRoad.Earn"), styleButtonEarn))
						{
							gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
							kiiCloudScript.kiiEventEarnPressedRVideo();
							chartboostGameScript.showRVideo();
							messOn = 60;
							return;
						}
					}
					
					v = animHudVect(rectEarnReferS, rectEarnRefer);
					drawLable("      1", 40, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 1, bcol);
					drawLable(smartLanguages.getText("ZiggyRoad.ToReferFriend"), 40, (int)v.x+158, (int)v.y, (int)v.z, (int)v.w, 1, bcol);
					v = animHudVect(rectEarnReferBS, rectEarnReferB);
					// When logged in, Earn starts the invite flow at code 100. Otherwise the
					// button shows an image, stores askedFacebook as 2, resets loginScript's three
					// statuses to NONE and opens the wait notice.
					if(FB.IsLoggedIn)
					{
						if(GUI.Button (new Rect(v.x, v.y, v.z, v.w), smartLanguages.getText("ZiggyRoad.Earn"), styleButtonEarn))
						{
							gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
							messOn = 100;
							return;
						}
					}
					else
					{
						if(GUI.Button (new Rect(v.x, v.y, v.z, v.w), imageFacebook))
						{
							gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
							messOn = 9;
							askedFacebook = 2;
							CryptoPlayerPrefs.SetInt("askedFacebook", askedFacebook);
							CryptoPlayerPrefs.Save();
							loginScript.loginStatusFB = LOGIN_FB.NONE;
							loginScript.loginStatusKII = LOGIN_KII.NONE;
							loginScript.loginStatus = LOGIN_STATUS.NONE;
							return;
						}
					}

					v = animHudVect(rectEarnShareS, rectEarnShare);
					drawLable("      1", 40, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 1, bcol);
					drawLable(smartLanguages.getText("ZiggyRoad.ToShare"), 40, (int)v.x+158, (int)v.y, (int)v.z, (int)v.w, 1, bcol);
					v = animHudVect(rectEarnShareBS, rectEarnShareB);
					if(GUI.Button (new Rect(v.x, v.y, v.z, v.w), smartLanguages.getText("ZiggyRoad.Earn"), styleButtonEarn))
					{
						gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
						string s = smartLanguages.getText("ZiggyRoad.ToShare") + "\n\niOS\nhttp://ios.app.example\nAndroid\nhttp://android.app.example";
						string fname = string.Empty;
						
						// Sharing the advert image uses the same code-50 wait and the one-coin
						// reward of code 52.
						messOn = 50;
						socialScript.postToSocial(s, fname, shareTextureAdvert);
						return;
					}

					v = animHudVect(rectEarnBuy100S, rectEarnBuy100);
					drawLable("  100", 40, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 1, bcol);
					// Price text comes from inAppScript by product index 0 to 3, matching the four
					// buy rows.
					drawLable(inAppScript.getInAppProductPrice(0), 40, (int)v.x+158, (int)v.y, (int)v.z, (int)v.w, 1, bcol);
					v = animHudVect(rectEarnBuy100BS, rectEarnBuy100B);
					if(GUI.Button (new Rect(v.x, v.y, v.z, v.w), smartLanguages.getText("ZiggyRoad.Buy"), styleButtonEarn))
					{
						gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
		           		// Each buy button starts a store purchase by product id and opens the wait
		           		// notice (code 9).
		           		inAppScript.makeInAppPurchase("coins100");
						messOn = 9;
						kiiCloudScript.kiiEventEarnPressed100();
						return;
					}
					v = animHudVect(rectEarnBuy200S, rectEarnBuy200);
					drawLable("  200", 40, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 1, bcol);
					drawLable(inAppScript.getInAppProductPrice(1), 40, (int)v.x+158, (int)v.y, (int)v.z, (int)v.w, 1, bcol);
					v = animHudVect(rectEarnBuy200BS, rectEarnBuy200B);
					if(GUI.Button (new Rect(v.x, v.y, v.z, v.w), smartLanguages.getText("ZiggyRoad.Buy"), styleButtonEarn))
					{
						gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
		           		inAppScript.makeInAppPurchase("coins200");
						messOn = 9;
						kiiCloudScript.kiiEventEarnPressed200();
						return;
					}
					v = animHudVect(rectEarnBuy500S, rectEarnBuy500);
					drawLable("  500" , 40, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 1, bcol);
					drawLable(inAppScript.getInAppProductPrice(2), 40, (int)v.x+158, (int)v.y, (int)v.z, (int)v.w, 1, bcol);
					v = animHudVect(rectEarnBuy500BS, rectEarnBuy500B);
					if(GUI.Button (new Rect(v.x, v.y, v.z, v.w), smartLanguages.getText("ZiggyRoad.Buy"), styleButtonEarn))
					{
						gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
		           		inAppScript.makeInAppPurchase("coins400");
						messOn = 9;
						kiiCloudScript.kiiEventEarnPressed500();
						return;
					}
					v = animHudVect(rectEarnBuy1500S, rectEarnBuy1500);
					drawLable("1500", 40, (int)v.x, (int)v.y, (int)v.z, (int)v.w, 1, bcol);
					drawLable(inAppScript.getInAppProductPrice(3), 40, (int)v.x+158, (int)v.y, (int)v.z, (int)v.w, 1, bcol);
					v = animHudVect(rectEarnBuyS1500S, rectEarnBuyS1500);
					drawLable(smartLanguages.getText("ZiggyRoad.BestValue"), 40, (int)v.x+158, (int)v.y, (int)v.z, (int)v.w, 1, bcold);
					v = animHudVect(rectEarnBuy1500BS, rectEarnBuy1500B);
					if(GUI.Button (new Rect(v.x, v.y, v.z, v.w), smartLanguages.getText("ZiggyRoad.Buy"), styleButtonEarn))
					{
						gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
		           		inAppScript.makeInAppPurchase("coins1500");
						messOn = 9;
						kiiCloudScript.kiiEventEarnPressed1500();
						return;
					}
					#endregion

					v = animHudVect(rectEarnMenuBS,rectEarnMenuB);
					if(GUI.Button(new Rect(v.x, v.y, v.z, v.w), smartLanguages.getText("ZiggyRoad.Menu"), styleButtonEarn))
					{
						gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
						setGameStatus(GAMEMODE.MAIN_MENU);
						return;
					}
			}
			break;
			case GAMEMODE.ABOUT:
			{
				GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.9f);
				Vector4 v = animHudVect(rectAboutBoxS, rectAboutBox);
				GUI.DrawTexture (new Rect(v.x, v.y, v.z,v.w), imageSB);
				// While the language list is up only its buttons answer.
				if(smartLanguages.showLanguageScreen)break;
				// Menu and Language share the same rect pair; Language is shifted 540 right, and
				// both are 20 wider and 10 further left.
				v = animHudVect(rectEarnMenuBS,rectEarnMenuB);
				if(GUI.Button(new Rect(v.x - 10, v.y, v.z+20, v.w), smartLanguages.getText("ZiggyRoad.Menu"), styleButtonEarn))
				{
					gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
					setGameStatus(GAMEMODE.MAIN_MENU);
					return;
				}
				v = animHudVect(rectEarnMenuBS,rectEarnMenuB);
				if(GUI.Button(new Rect(v.x+540-10, v.y, v.z+20, v.w), smartLanguages.getText("ZiggyRoad.Language"), styleButtonEarn))
				{
					gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
					smartLanguages.showLanguageScreen = true;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Lerps x, y, width and height together by hudAnimPos. rectLogoS y -450 to rectLogo y 22 gives
	/// y -214 at 0.5. Vector4.Lerp clamps t, so results stay between the two rects.
	/// </summary>
	public Vector4 animHudVect(Rect v1, Rect v2)
	{
		Vector4 newVect;
		Vector4 v1t = new Vector4(v1.x, v1.y, v1.width, v1.height);	
		Vector4 v2t = new Vector4(v2.x, v2.y, v2.width, v2.height);	
		newVect = Vector4.Lerp(v1t, v2t, hudAnimPos);
		return newVect;
	}
	/// <summary>
	/// Same lerp as animHudVect, driven by messAnimPos so message widgets slide independently of
	/// the screen.
	/// </summary>
	public Vector4 animMessageVect(Rect v1, Rect v2)
	{
		Vector4 newVect;
		Vector4 v1t = new Vector4(v1.x, v1.y, v1.width, v1.height);	
		Vector4 v2t = new Vector4(v2.x, v2.y, v2.width, v2.height);	
		newVect = Vector4.Lerp(v1t, v2t, messAnimPos);
		return newVect;
	}

	/// <summary>
	/// Draws the message backdrop at its current slide position between rectMessBoxOKS and
	/// rectMessBoxOK.
	/// </summary>
	public void drawMessageBox()
	{
		Vector4 vv1 = new Vector4(rectMessBoxOKS.x, rectMessBoxOKS.y, rectMessBoxOKS.width, rectMessBoxOKS.height);
		Vector4 vv2 = new Vector4(rectMessBoxOK.x, rectMessBoxOK.y, rectMessBoxOK.width, rectMessBoxOK.height);
		Vector4 newVect = Vector4.Lerp(vv1, vv2, messAnimPos);
		GUI.DrawTexture (new Rect(newVect.x, newVect.y, newVect.z,newVect.w), imageMessageBox);
	}
	/// <summary>
	/// Shows the unlock offer for bonus mode gameNo. It gives the plays left, which is 1000, 2000
	/// or 3000 minus timesPlayed (for example 3000 - 640 = 2360), and the BONUS_GAME_COINS price.
	/// </summary>
	void displayBonusGameMessage(int gameNo)
	{
		string s = string.Empty;
		int ss;
		if(gameNo == 1)
		{
			ss = 1000 - timesPlayed;
			s = smartLanguages.getText("ZiggyRoad.NightRider") + "\n" + smartLanguages.getText("ZiggyRoad.UnlocksIn") + " " + ss.ToString() +" " + smartLanguages.getText("ZiggyRoad.Plays") + "\n\n" + smartLanguages.getText("ZiggyRoad.PurchaseNow") + " " + BONUS_GAME_COINS.ToString() + " " +  smartLanguages.getText("ZiggyRoad.Coins");
		}
		else
		if(gameNo == 2)
		{
			ss = 2000 - timesPlayed;
			s = smartLanguages.getText("ZiggyRoad.Carnage") + "\n" + smartLanguages.getText("ZiggyRoad.UnlocksIn") + " " + ss.ToString() +" " + smartLanguages.getText("ZiggyRoad.Plays") + "\n\n" + smartLanguages.getText("ZiggyRoad.PurchaseNow") + " " + BONUS_GAME_COINS.ToString() + " " +  smartLanguages.getText("ZiggyRoad.Coins");
		}
		if(gameNo == 3)
		{
			ss = 3000 - timesPlayed;
			s = smartLanguages.getText("ZiggyRoad.Zombie") + "\n" + smartLanguages.getText("ZiggyRoad.UnlocksIn") + " " + ss.ToString() +" " + smartLanguages.getText("ZiggyRoad.Plays") + "\n\n" + smartLanguages.getText("ZiggyRoad.PurchaseNow") + " " + BONUS_GAME_COINS.ToString() + " " +  smartLanguages.getText("ZiggyRoad.Coins");
		}
		
		drawMessageBox();
		Vector4 v = animMessageVect(rectMessTextS, rectMessText);
		// The text is drawn 5 units higher than other messages to fit its four lines.
		drawLable(s, 50, (int)v.x, (int)v.y - 5, (int)v.z, (int)v.w, 0, rcol);
		
		v = animMessageVect(rectMessCancelS,rectMessCancel);
		if(GUI.Button(new Rect(v.x, v.y, v.z, v.w),smartLanguages.getText("ZiggyRoad.Cancel"), styleButtonEarn))
		{
			gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
			messOff = true;
		}
		
		v = animMessageVect(rectMessPurchaseS,rectMessPurchase);
		if(GUI.Button(new Rect(v.x, v.y, v.z, v.w),smartLanguages.getText("ZiggyRoad.Purchase"), styleButtonEarn))
		{
			gameSoundScript.playStopSound(gameSoundScript.audioButtonPositive, true, 0.0f);
			// A purchase deducts 200 coins, stores the unlock flag, closes at once and starts that
			// mode. Without enough coins the earn screen opens and the message slides out.
			if(coins >= BONUS_GAME_COINS)
			{
				if(gameNo == 1)
				{
					coins -= BONUS_GAME_COINS;
					CryptoPlayerPrefs.SetInt("coins", coins);
					bonus1IsOn = 1;
					CryptoPlayerPrefs.SetInt("bonus1IsOn", bonus1IsOn);
					CryptoPlayerPrefs.Save();
					messOn = -1;
					setGameType(GAMETYPE.BONUS1);
					resetGame();
					startGame();
					return;
				}
				else
				if(gameNo == 2)
				{
					coins -= BONUS_GAME_COINS;
					CryptoPlayerPrefs.SetInt("coins", coins);
					bonus2IsOn = 1;
					CryptoPlayerPrefs.SetInt("bonus2IsOn", bonus2IsOn);
					CryptoPlayerPrefs.Save();
					messOn = -1;
					setGameType(GAMETYPE.BONUS2);
					resetGame();
					startGame();
					return;
				}
				else
				if(gameNo == 3)
				{
					coins -= BONUS_GAME_COINS;
					CryptoPlayerPrefs.SetInt("coins", coins);
					bonus3IsOn = 1;
					CryptoPlayerPrefs.SetInt("bonus3IsOn", bonus3IsOn);
					CryptoPlayerPrefs.Save();
					messOn = -1;
					setGameType(GAMETYPE.BONUS3);
					resetGame();
					startGame();
					return;
				}
			}
			else
			{
				setGameStatus(GAMEMODE.EARN);
			}
			messOff = true;
		}
	}
	
	/// <summary>
	/// Builds a fresh label style on each call. align 0 centres, 1 aligns left, 2 aligns right, and
	/// any other value keeps the label default. Non-English text is 10 smaller, so a size-60 label
	/// draws at 50. The size is also written into GUI.skin.label.
	/// </summary>
	public void drawLable(string text, int size, int x, int y, int w, int h, int align, Color tcolour)
	{
		if(smartLanguages.whichLanguage != "en")size -= 10;
		GUIStyle labelstyle = new GUIStyle("label"); 
		if(align == 0)
		labelstyle.alignment = TextAnchor.MiddleCenter;
		else
		if(align == 1)
		labelstyle.alignment = TextAnchor.MiddleLeft;
		else
		if(align == 2)
		labelstyle.alignment = TextAnchor.MiddleRight;

		labelstyle.fontSize = size;
		GUI.skin.label.fontSize = size;
		labelstyle.normal.textColor = tcolour;
		GUI.Label(new Rect(x, y, w, h), text, labelstyle);
		labelstyle = null;
	}
	
	#endregion
}
