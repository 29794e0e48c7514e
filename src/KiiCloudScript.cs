/*
 * Signs the player in to Kii Cloud and sends analytics events. FixedUpdate polls loginStatusKII,
 * the login state held in LoginScript. START_FB begins a Facebook-token login. START_PSE begins a
 * pseudo-user login, which reuses an encrypted stored token or else registers a new pseudo user
 * and stores its token. Both paths save profile fields built by createUserFields on the Kii user
 * and write a LOGGEDIN_ state back to LoginScript. Each public kiiEvent method goes through
 * skipEvent, which drops the event while offline or not signed in and may start pseudo
 * registration, and then hands the event to uploadEvent.
 */
using System;
using KiiCorp.Cloud.Analytics;
using KiiCorp.Cloud.Storage;
using UnityEngine;

public class KiiCloudScript : MonoBehaviour
{
    /// <summary>
    /// Shared login state: this class acts on the START_ values of loginStatusKII and writes INIT_
    /// and LOGGEDIN_ values back into it.
    /// </summary>
    public LoginScript loginScript;
    public GameLogic gameLogicScript;
    /// <summary>
    /// Refreshed by checkInternet on every physics tick and by userCreatePseudo; skipEvent drops
    /// every event while this is false.
    /// </summary>
    public bool internetOn;
    /// <summary>
    /// Becomes true when a Kii sign-in succeeds; events pass skipEvent only while it is true.
    /// </summary>
    public bool userLoggedIn;
    /// <summary>
    /// Display name last built by createUserFields, for either the pseudo or the Facebook path.
    /// </summary>
    public string kiiUsername;
    public FacebookScript facebookScript;
    // True while a pseudo registration or a stored-token login is on its way.
    private bool signInPending;

    private void Start()
    {
        userLoggedIn = false;
    }

    private void FixedUpdate()
    {
        // The network check runs first, so internetOn and userLoggedIn match this tick before any
        // login step runs.
        checkInternet();
        // START_FB is left in place until the Facebook SDK reports a login, so the check repeats
        // every tick; userLoginFacebook then switches to INIT_FB, so the Kii call starts once.
        if (loginScript.loginStatusKII == LOGIN_KII.START_FB) userLoginFacebook();
        if (loginScript.loginStatusKII == LOGIN_KII.START_PSE)
        {
            // The state moves to INIT_PSE before the call, so the next tick does not start a
            // second pseudo login.
            loginScript.loginStatusKII = LOGIN_KII.INIT_PSE;
            userLoginPseudo();
        }
    }

    /// <summary>
    /// A lost connection also clears userLoggedIn, so skipEvent tries to sign in again once the
    /// network returns.
    /// </summary>
    public void checkInternet()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            internetOn = false;
            userLoggedIn = false;
            return;
        }
        internetOn = true;
    }

    private void userLoginFacebook()
    {
        if (FB.IsLoggedIn)
        {
            loginScript.loginStatusKII = LOGIN_KII.INIT_FB;
            KiiUser.LoginWithFacebookToken(FB.AccessToken, OnKiiLoginAttempted);
        }
    }

    /// <summary>
    /// Callback of the Facebook-token login. On failure it sets START_PSE, which FixedUpdate picks
    /// up on the next tick as a fallback to pseudo login. On success it saves the Facebook profile
    /// fields on the user, reports LOGGEDIN_OK_FB or LOGGEDIN_ERR_FB, and after an OK sends one
    /// gender event and one age event.
    /// </summary>
    private void OnKiiLoginAttempted(KiiUser user, Exception e)
    {
        if (e != null)
        {
            loginScript.loginStatusKII = LOGIN_KII.START_PSE;
            return;
        }
        var userFields = createUserFields(0);
        user.Update(userFields, delegate(KiiUser user2, Exception e1)
        {
            if (e1 != null)
            {
                loginScript.loginStatusKII = LOGIN_KII.LOGGEDIN_ERR_FB;
                return;
            }
            loginScript.loginStatusKII = LOGIN_KII.LOGGEDIN_OK_FB;
            // Set before the event calls below, so skipEvent lets them through while the network
            // is up.
            userLoggedIn = true;
            var gender = facebookScript.profile["gender"];
            if (!string.IsNullOrEmpty(gender) && gender != "unknown")
            {
                // Any gender value that is not empty, "unknown" or "male" is sent as the female
                // event.
                if (gender == "male") kiiEventMale();
                else kiiEventFemale();
            }
            var ageRangeMin = facebookScript.profile["age_range_min"];
            if (!string.IsNullOrEmpty(ageRangeMin) && ageRangeMin != "unknown")
            {
                // The bucket comes from the low end of the age range: 13 gives 0to17, both 18 and
                // 21 give 18to21, and 22 gives 21Plus.
                var ageMin = int.Parse(ageRangeMin);
                if (ageMin < 18) kiiEventAge0to17();
                else if (ageMin <= 21) kiiEventAge18to21();
                else kiiEventAge21Plus();
            }
        });
    }

    /// <summary>
    /// Does nothing once signed in. With a stored token it logs in with that token. Without one it
    /// hands over to userCreatePseudo, which registers a user, stores its token and calls back
    /// here, so the second pass takes the token branch.
    /// </summary>
    private void userLoginPseudo()
    {
        if (userLoggedIn) return;
        var stored_AccessToken = CryptoPlayerPrefs.GetString("usertoken");
        // Pending only while the token login is in flight, so skipEvent does not start a
        // registration alongside it.
        signInPending = !string.IsNullOrEmpty(stored_AccessToken);
        if (!string.IsNullOrEmpty(stored_AccessToken))
            KiiUser.LoginWithToken(stored_AccessToken,
                delegate(KiiUser user, Exception e)
                {
                    // Cleared first, so both the failure branch and the success branch end the
                    // pending state.
                    signInPending = false;
                    if (e != null)
                    {
                        // The rejected token is erased, so userCreatePseudo finds no token and
                        // registers a fresh pseudo user rather than trying the same token again.
                        CryptoPlayerPrefs.SetString("usertoken", string.Empty);
                        CryptoPlayerPrefs.Save();
                        userCreatePseudo();
                        return;
                    }
                    // Set before the field update; if that update fails, it is set back to false.
                    userLoggedIn = true;
                    var userFields = createUserFields(2);
                    // Only a pseudo user gets its fields updated and a LOGGEDIN_ state written
                    // here.
                    if (KiiUser.CurrentUser.IsPseudoUser)
                    {
                        var currentUser = KiiUser.CurrentUser;
                        currentUser.Update(userFields,
                            delegate(KiiUser user2, Exception e1)
                            {
                                if (e1 != null)
                                {
                                    userLoggedIn = false;
                                    loginScript.loginStatusKII = LOGIN_KII.LOGGEDIN_ERR_PSE;
                                    return;
                                }
                                loginScript.loginStatusKII = LOGIN_KII.LOGGEDIN_OK_PSE;
                            });
                    }
                });
        else userCreatePseudo();
    }

    /// <summary>
    /// This method is public and is also called from skipEvent, so it checks the network itself
    /// and does not depend on checkInternet.
    /// </summary>
    public void userCreatePseudo()
    {
        // Offline, it reports LOGGEDIN_ERR_PSE, which LoginScript counts as a finished login
        // attempt.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            internetOn = false;
            userLoggedIn = false;
            loginScript.loginStatusKII = LOGIN_KII.LOGGEDIN_ERR_PSE;
            return;
        }
        internetOn = true;
        // With a token already stored, registration is skipped and control goes straight to the
        // token login at the end.
        var stored_token = CryptoPlayerPrefs.GetString("usertoken", string.Empty);
        if (string.IsNullOrEmpty(stored_token))
        {
            var userFields = createUserFields(2);
            // Set before the asynchronous call, so events fired during registration do not start
            // another one through skipEvent.
            signInPending = true;
            KiiUser.RegisterAsPseudoUser(userFields, delegate(KiiUser pseudoUser, Exception e)
            {
                signInPending = false;
                if (e != null)
                {
                    loginScript.loginStatusKII = LOGIN_KII.LOGGEDIN_ERR_PSE;
                    return;
                }
                // The new user's token is stored before userLoginPseudo runs, because that method
                // reads it back to log in.
                CryptoPlayerPrefs.SetString("usertoken", KiiUser.AccessToken);
                CryptoPlayerPrefs.Save();
                userLoginPseudo();
            });
            return;
        }
        userLoginPseudo();
    }

    /// <summary>
    /// A type of 2 builds pseudo-user fields from the stored name or the device name. Any other
    /// value builds Facebook fields from facebookScript.profile, copying only non-empty values.
    /// Both then add the system language, device model, operating system and the local time of this
    /// call.
    /// </summary>
    private UserFields createUserFields(int type)
    {
        var kii_fields = new UserFields();
        var userName = CryptoPlayerPrefs.GetString("username", string.Empty);
        // Fallback order: the stored "username", then the device name, then "Unknown".
        if (string.IsNullOrEmpty(userName)) userName = SystemInfo.deviceName;
        if (string.IsNullOrEmpty(userName)) userName = "Unknown";
        // The checks run in order: "Bob" becomes "Kii Bob", and a 60-character name is cut to its
        // first 49 characters.
        if (userName.Length < 4) userName = "Kii " + userName;
        if (userName.Length > 49) userName = userName.Substring(0, 49);
        if (type == 2)
        {
            kii_fields.Displayname = userName;
            kiiUsername = userName;
        }
        else
        {
            var email = facebookScript.profile["email"];
            if (!string.IsNullOrEmpty(email)) kii_fields["email"] = email;
            var ageRangeMax = facebookScript.profile["age_range_max"];
            if (!string.IsNullOrEmpty(ageRangeMax)) kii_fields["age_range_max"] = ageRangeMax;
            var gender = facebookScript.profile["gender"];
            if (!string.IsNullOrEmpty(gender)) kii_fields["gender"] = gender;
            var firstName = facebookScript.profile["first_name"];
            if (!string.IsNullOrEmpty(firstName)) kii_fields["first_name"] = firstName;
            var lastName = facebookScript.profile["last_name"];
            if (!string.IsNullOrEmpty(lastName)) kii_fields["last_name"] = lastName;
            // First and last names are joined with a space even when one is empty, so a missing
            // last name gives "Ann ".
            kii_fields.Displayname = firstName + " " + lastName;
            kiiUsername = firstName + " " + lastName;
        }
        var language = Application.systemLanguage.ToString();
        // "location" holds the name of the system language enum value, for example "English".
        if (!string.IsNullOrEmpty(language)) kii_fields["location"] = language;
        var deviceModel = SystemInfo.deviceModel;
        if (!string.IsNullOrEmpty(deviceModel)) kii_fields["deviceModel"] = deviceModel;
        var operatingSystem = SystemInfo.operatingSystem;
        if (!string.IsNullOrEmpty(operatingSystem)) kii_fields["operatingSystem"] = operatingSystem;
        // Local time, formatted with the current culture.
        var lastLogin = DateTime.Now.ToString();
        if (!string.IsNullOrEmpty(lastLogin)) kii_fields["lastLogin"] = lastLogin;
        return kii_fields;
    }

    /// <summary>
    /// Every event method follows the same pattern: return when skipEvent says sign-in is not
    /// ready, send a count of 1, add the display name when a user exists, then upload.
    /// </summary>
    public void kiiEventPlay()
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("pressedPlay");
        kiiEvent["buttonPlay"] = 1;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        uploadEvent(kiiEvent);
    }

    public void kiiEventPlayBonus1()
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("pressedBonus1");
        kiiEvent["buttonBonus1"] = 1;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        uploadEvent(kiiEvent);
    }

    public void kiiEventPlayBonus2()
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("pressedBonus2");
        kiiEvent["buttonBonus2"] = 1;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        uploadEvent(kiiEvent);
    }

    public void kiiEventPlayBonus3()
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("pressedBonus3");
        kiiEvent["buttonBonus3"] = 1;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        uploadEvent(kiiEvent);
    }

    public void kiiEventEarn()
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("pressedEarn");
        kiiEvent["buttonEarn"] = 1;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        uploadEvent(kiiEvent);
    }

    public void kiiEventEarnPressedRVideo()
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("pressedEarnRVideo");
        kiiEvent["buttonEarnRVideo"] = 1;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        uploadEvent(kiiEvent);
    }

    public void kiiEventEarnPressedRefer()
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("pressedEarnRefer");
        kiiEvent["buttonEarnRefer"] = 1;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        uploadEvent(kiiEvent);
    }

    public void kiiEventEarnPressedShare()
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("pressedEarnShare");
        kiiEvent["buttonEarnShare"] = 1;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        uploadEvent(kiiEvent);
    }

    public void kiiEventEarnPressedRate()
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("pressedEarnRate");
        kiiEvent["buttonEarnRate"] = 1;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        uploadEvent(kiiEvent);
    }

    public void kiiEventEarnPressed100()
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("pressedEarn100");
        kiiEvent["buttonEarn100"] = 1;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        uploadEvent(kiiEvent);
    }

    public void kiiEventEarnPressed200()
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("pressedEarn200");
        kiiEvent["buttonEarn200"] = 1;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        uploadEvent(kiiEvent);
    }

    public void kiiEventEarnPressed500()
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("pressedEarn500");
        kiiEvent["buttonEarn500"] = 1;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        uploadEvent(kiiEvent);
    }

    public void kiiEventEarnPressed1500()
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("pressedEarn1500");
        kiiEvent["buttonEarn1500"] = 1;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        uploadEvent(kiiEvent);
    }

    /// <summary>
    /// Sends the score as gameOverScore, next to the usual count of 1.
    /// </summary>
    public void kiiEventGameOver(int score)
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("gameOver");
        kiiEvent["gameOverScore"] = score;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        kiiEvent["buttonGameOver"] = 1;
        uploadEvent(kiiEvent);
    }

    /// <summary>
    /// Sends the vehicle number as selectedVehicleNo, next to the usual count of 1.
    /// </summary>
    public void kiiEventSelectedVehicle(int vehicle)
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("selectedVehicle");
        kiiEvent["selectedVehicleNo"] = vehicle;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        kiiEvent["buttonSelectedVehicle"] = 1;
        uploadEvent(kiiEvent);
    }

    public void kiiEventPressedShare()
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("pressedShare");
        kiiEvent["buttonShare"] = 1;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        uploadEvent(kiiEvent);
    }

    /// <summary>
    /// Called from OnKiiLoginAttempted after a Facebook login, with the female and age events.
    /// </summary>
    public void kiiEventMale()
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("loginMale");
        kiiEvent["buttonMale"] = 1;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        uploadEvent(kiiEvent);
    }

    public void kiiEventFemale()
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("loginFemale");
        kiiEvent["buttonFemale"] = 1;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        uploadEvent(kiiEvent);
    }

    public void kiiEventAge0to17()
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("login0to17");
        kiiEvent["button0to17"] = 1;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        uploadEvent(kiiEvent);
    }

    public void kiiEventAge18to21()
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("login18to21");
        kiiEvent["button18to21"] = 1;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        uploadEvent(kiiEvent);
    }

    public void kiiEventAge21Plus()
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("login21Plus");
        kiiEvent["button21Plus"] = 1;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        uploadEvent(kiiEvent);
    }

    public void kiiEventAge35to44()
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("login35to44");
        kiiEvent["button35to44"] = 1;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        uploadEvent(kiiEvent);
    }

    public void kiiEventAge45to54()
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("login45to54");
        kiiEvent["button45to54"] = 1;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        uploadEvent(kiiEvent);
    }

    public void kiiEventAge55to64()
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("login55to64");
        kiiEvent["button55to64"] = 1;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        uploadEvent(kiiEvent);
    }

    public void kiiEventAge65Plus()
    {
        if (skipEvent()) return;
        KiiEvent kiiEvent = KiiAnalytics.NewEvent("login65Plus");
        kiiEvent["button65Plus"] = 1;
        if (KiiUser.CurrentUser != null) kiiEvent["userName"] = KiiUser.CurrentUser.Displayname;
        uploadEvent(kiiEvent);
    }

    /// <summary>
    /// Returns true when the event must be skipped. A missing sign-in starts registration, but that
    /// is asynchronous, so the event that triggered it is still dropped. No second one starts while a
    /// sign-in is on its way.
    /// </summary>
    private bool skipEvent()
    {
        if (!internetOn) return true;
        // The INIT_FB check keeps a pseudo registration from starting while a Facebook-token login
        // is still waiting for its answer.
        if (!userLoggedIn && !signInPending && loginScript.loginStatusKII != LOGIN_KII.INIT_FB) userCreatePseudo();
        return !userLoggedIn;
    }

    private void uploadEvent(KiiEvent ev)
    {
        // The upload runs asynchronously, and its callback does nothing with the result.
        KiiAnalytics.Upload(delegate(Exception e) { }, ev);
    }
}
