/*
 * Runs the login sequence on the main menu and earn screens and draws the prompt that asks whether
 * to link Facebook. Update turns a Facebook result in loginStatusFB into a START_ value in
 * loginStatusKII for KiiCloudScript, then waits for a LOGGEDIN_ result. When that result arrives,
 * it marks the player logged in and fetches in-app products. Going offline resets every state, so
 * the sequence restarts after reconnecting. OnGUI shows the prompt while loMessOn is 200 and saves
 * the answer in askedFacebook.
 */
using UnityEngine;

#region Enums
public enum LOGIN_STATUS {NONE, LOGGEDIN};
/// <summary>
/// START logs in to Facebook and reads the profile (GOTDETAILS, or FAIL); PART_START only
/// initialises it (PART_LOGGEDIN). INIT waits for the SDK's answer.
/// </summary>
public enum LOGIN_FB {NONE, START, PART_START, INIT, GOTDETAILS, PART_LOGGEDIN, FAIL, DONE};
/// <summary>
/// START_x begins a Facebook-linked or pseudo Kii login, INIT_x waits for it, LOGGEDIN_x is its
/// result.
/// </summary>
public enum LOGIN_KII {NONE, START_FB, INIT_FB, START_PSE, INIT_PSE, LOGGEDIN_OK_FB, LOGGEDIN_ERR_FB, LOGGEDIN_OK_PSE, LOGGEDIN_ERR_PSE};
#endregion

public class LoginScript : MonoBehaviour
{
    public FacebookScript facebookScript;
    public ChartboostGameScript chartboostGameScript;
    public InAppScript inAppScript;
    public GameLogic gameLogic;
    /// <summary>
    /// Set to LOGGEDIN once any Kii attempt has ended, whether it succeeded or failed.
    /// </summary>
    public LOGIN_STATUS loginStatus;
    public LOGIN_FB loginStatusFB;
    public LOGIN_KII loginStatusKII;
    public bool internetIsOn;
    /// <summary>
    /// -1 means no login message is shown; 200 shows the Facebook prompt.
    /// </summary>
    public int loMessOn;
    /// <summary>
    /// When set, the prompt plays its closing animation and then hides.
    /// </summary>
    public bool loMessOff;
    /// <summary>
    /// Saved answer: 1 after No and 2 after Yes; 0 shows the prompt, and the default -1 leads
    /// straight to START.
    /// </summary>
    public int askedFacebook;
    public GUISkin skin;

    private void Start()
    {
        loginStatusFB = LOGIN_FB.NONE;
        loginStatusKII = LOGIN_KII.NONE;
        internetIsOn = false;
        loMessOn = -1;
        loginStatus = LOGIN_STATUS.NONE;
    }

    private void Update()
    {
        // The login only advances on these two screens and not while the language screen is open.
        if (gameLogic.gameStatus != GAMEMODE.MAIN_MENU && gameLogic.gameStatus != GAMEMODE.EARN) return;
        if (gameLogic.smartLanguages.showLanguageScreen) return;
        // Offline, every state is reset, so a reconnect starts from NONE.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            loginStatusFB = LOGIN_FB.NONE;
            loginStatusKII = LOGIN_KII.NONE;
            internetIsOn = false;
            loMessOn = -1;
            loginStatus = LOGIN_STATUS.NONE;
            return;
        }
        internetIsOn = true;
        // After a finished attempt, nothing more happens until an offline reset.
        if (loginStatus == LOGIN_STATUS.LOGGEDIN) return;
        if (loginStatusFB == LOGIN_FB.NONE)
        {
            // 0 shows the prompt and waits; 1 only initialises Facebook; -1, 2 or any other value
            // does a full Facebook login.
            askedFacebook = CryptoPlayerPrefs.GetInt("askedFacebook", -1);
            if (askedFacebook == 0)
            {
                loMessOn = 200;
                return;
            }
            if (askedFacebook == 1) loginStatusFB = LOGIN_FB.PART_START;
            else loginStatusFB = LOGIN_FB.START;
        }
        // When Facebook failed or was only initialised, a pseudo Kii login is requested, but only
        // if no Kii step has begun.
        if (loginStatusFB == LOGIN_FB.FAIL || loginStatusFB == LOGIN_FB.PART_LOGGEDIN)
        {
            if (loginStatusKII == LOGIN_KII.NONE) loginStatusKII = LOGIN_KII.START_PSE;
        }
        else if (loginStatusFB == LOGIN_FB.GOTDETAILS)
        {
            // Moving to DONE means START_FB is issued only once for these details.
            loginStatusFB = LOGIN_FB.DONE;
            loginStatusKII = LOGIN_KII.START_FB;
        }
        // Any result ends the sequence. Because of the early return above, products are fetched
        // once per sequence.
        if (loginStatusKII == LOGIN_KII.LOGGEDIN_ERR_FB || loginStatusKII == LOGIN_KII.LOGGEDIN_ERR_PSE || loginStatusKII == LOGIN_KII.LOGGEDIN_OK_FB || loginStatusKII == LOGIN_KII.LOGGEDIN_OK_PSE)
        {
            loginStatus = LOGIN_STATUS.LOGGEDIN;
            inAppScript.getInAppProducts();
        }
    }

    private void OnGUI()
    {
        if (gameLogic.gameStatus != GAMEMODE.MAIN_MENU && gameLogic.gameStatus != GAMEMODE.EARN) return;
        if (gameLogic.smartLanguages.showLanguageScreen) return;
        GUI.skin = skin;
        var layoutHeight = 1024f;
        var layoutWidth = 768f;
        var screenHeight = Screen.height;
        var screenWidth = Screen.width;
        // The GUI is laid out for 768x1024. Height is scaled by scaleY and width by scaleX; a
        // 1536x2048 screen gives a scale of 2 on both axes.
        var scaleY = screenHeight / layoutHeight;
        var scaleX = screenWidth / layoutWidth;
        GUI.matrix = Matrix4x4.TRS(new Vector3(0f, 0f, 0f), Quaternion.identity,
            new Vector3(scaleX, scaleY, 1f));
        GUI.color = new Color(1f, 1f, 1f, 1f);
        // The prompt takes over the shared message area, so gameLogic's own message is hidden
        // while it shows.
        if (loMessOn != -1)
        {
            gameLogic.messOn = -1;
            if (loMessOff)
            {
                // Closing slides messAnimPos from 1 down to 0 over one second, then clears the
                // prompt.
                gameLogic.messAnimPos -= Time.deltaTime / 1f;
                if (gameLogic.messAnimPos < 0f)
                {
                    gameLogic.messAnimPos = 0f;
                    loMessOn = -1;
                    loMessOff = false;
                }
                return;
            }
            // Opening slides messAnimPos up to 1 over one second and holds it there.
            gameLogic.messAnimPos += Time.deltaTime / 1f;
            if (gameLogic.messAnimPos > 1f) gameLogic.messAnimPos = 1f;
            Vector4 vector;
            var textSize = 50;
            // Text is 50 in English and 40 in other languages; earn buttons are 6 smaller.
            if (gameLogic.smartLanguages.whichLanguage != "en") textSize -= 10;
            GUI.skin.label.fontSize = textSize;
            gameLogic.styleButton.fontSize = textSize;
            GUI.skin.button.fontSize = textSize;
            GUI.skin.box.fontSize = textSize;
            gameLogic.styleButtonEarn.fontSize = textSize - 6;
            if (loMessOn == 200)
            {
                gameLogic.drawMessageBox();
                vector = gameLogic.animMessageVect(gameLogic.rectMessTextS, gameLogic.rectMessText);
                GUI.DrawTexture(new Rect(vector.x + 250f, vector.y + 100f, vector.z / 3f, vector.w / 3f),
                    gameLogic.imageFacebook);
                gameLogic.drawLable(gameLogic.smartLanguages.getText("ZiggyRoad.LinkWithFacebook"), 50, (int) vector.x,
                    (int) vector.y + 70, (int) vector.z, (int) vector.w, 0, gameLogic.rcol);
                vector = gameLogic.animMessageVect(gameLogic.rectMessCancelS, gameLogic.rectMessCancel);
                if (GUI.Button(new Rect(vector.x, vector.y, vector.z, vector.w),
                    gameLogic.smartLanguages.getText("ZiggyRoad.No"), gameLogic.styleButtonEarn))
                {
                    gameLogic.gameSoundScript.playStopSound(
                        gameLogic.gameSoundScript.audioButtonPositive,
                        true);
                    // No saves 1, so later checks go to PART_START without the prompt.
                    loginStatusFB = LOGIN_FB.PART_START;
                    askedFacebook = 1;
                    CryptoPlayerPrefs.SetInt("askedFacebook", askedFacebook);
                    CryptoPlayerPrefs.Save();
                    loMessOn = -1;
                    return;
                }
                vector = gameLogic.animMessageVect(gameLogic.rectMessPurchaseS, gameLogic.rectMessPurchase);
                if (GUI.Button(new Rect(vector.x, vector.y, vector.z, vector.w),
                    gameLogic.smartLanguages.getText("ZiggyRoad.Yes"), gameLogic.styleButtonEarn))
                {
                    gameLogic.gameSoundScript.playStopSound(
                        gameLogic.gameSoundScript.audioButtonPositive,
                        true);
                    // Yes saves 2 and returns to NONE; the next Update reads 2 and moves to START.
                    loginStatusFB = LOGIN_FB.NONE;
                    askedFacebook = 2;
                    CryptoPlayerPrefs.SetInt("askedFacebook", askedFacebook);
                    CryptoPlayerPrefs.Save();
                    loMessOn = -1;
                }
            }
        }
    }
}
