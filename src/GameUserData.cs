/*
 * Stores the login session, player settings and server-supplied configuration in Unity PlayerPrefs
 * through a static class made of key-name fields and matching getter and setter methods. Most
 * setters write one value and then call PlayerPrefs.Save so it reaches disk at once. Getters read
 * the value back and often substitute a built-in default when the key is absent (HasKey) or the
 * stored number is zero. A stored review flag, read through IsAppReviewFinished, gates several
 * getters: while it holds 0, sound, music, notifications, mini games, gift menus, video help and
 * the exchange URL report off or empty, and invite blocking reports on. Entries keyed or compared
 * by the local date formatted "dd/MM/yyyy" track per-day account registrations and hidden news
 * items.
 */
using System;

public static class GameUserData
{
    #region List variable
    /// <summary>
    /// Key names for the PlayerPrefs entries. They are public static and not readonly, so an
    /// assignment elsewhere redirects the accessors that read them. Renaming a string leaves the
    /// values already saved on devices under the old name unreachable.
    /// </summary>
    public static string PlayerPrefsLoginTypeKey = "syrevia_logintype";

    public static string PlayerPrefsSocialIDKey = "syrevia_socialid";

    public static string PlayerPrefsSocialNameKey = "syrevia_socialname";
        
    public static string PlayerPrefsUserIDKey = "syrevia_userid";

    public static string PlayerPrefsUserNameKey = "syrevia_username";

    public static string PlayerPrefsUserTokenKey = "syrevia_usertoken";

    public static string PlayerPrefsPasswordKey = "syrevia_password";

    public static string PlayerPrefsPlayerNameKey = "syrevia_playername";

    public static string PlayerPrefsPlayerGoldKey = "syrevia_playergold";

    public static string PlayerPrefsIsNewPlayerKey = "syrevia_isnewplayer";

    public static string PlayerPrefsUserAvatarKey = "syrevia_useravatar";

    public static string PlayerPrefsLastJoinZone = "syrevia_lastJoinZone";

    public static string PlayerPrefsEnterGame = "syrevia_entergame";

    public static string PlayerPrefsSfsHost = "syrevia_sfshost";

    public static string PlayerPrefsSfsPort = "syrevia_sfsport";

    public static string PlayerPrefsIsRememberUsername = "syrevia_isrememberusername";

    public static string PlayerPrefsIsAutoLogin = "syrevia_isAutoLogin";

    public static string PlayerPrefsLastLoginType = "syrevia_lastLoginType";

    public static string PlayerPrefsSound = "syrevia_sound";
    public static string PlayerPrefsMusic = "syrevia_music";
    public static string PlayerPrefsVibrate = "syrevia_vibrate";
    public static string PlayerPrefsBlockInvite = "syrevia_blockinvite";

    /// <summary>
    /// These two keys lack the prefix the other keys share. Changing them to match would strand
    /// values that are already stored under these names.
    /// </summary>
    public static string PlayerPrefsSmsNetwork = "PlayerPrefsSmsNetwork";
    public static string PlayerPrefsSelectedCurrency = "PlayerPrefsSelectedCurrency";

    public static string PlayerPrefsIsNewMember = "syrevia_isNewMember";

    public static string PlayerPrefsGameServerId = "syrevia_gameserverid";

    public static string PlayerPrefsFanPage = "syrevia_fanpage";
    public static string PlayerPrefsMaxRoom = "syrevia_maxroom";

    public static string PlayerPrefsSmsForgotPasswordContent = "syrevia_smsForgotPasswordContent";
    public static string PlayerPrefsSmsForgotPasswordNumber = "syrevia_smsForgotPasswordNumber";
    public static string PlayerPrefsCSKHNumber = "syrevia_cskhNumber";

    public static string PlayerPrefsQuickSmsNumber = "syrevia_quicksmsnumber";
    public static string PlayerPrefsQuickSmsDefault = "syrevia_quicksmsdefault";
    public static string PlayerPrefsQuickSmsVT = "syrevia_quicksmsvt";
    public static string PlayerPrefsQuickSmsVN = "syrevia_quicksmsvn";
    public static string PlayerPrefsQuickSmsMB = "syrevia_quicksmsmb";
    public static string PlayerPrefsQuickSmsActive = "syrevia_quicksmsactive";

    public static string PlayerPrefsIOSUUID = "syrevia_ios_uuid";
    public static string PlayerPrefsAppReviewFinished = "syrevia_appreviewfinished";
    public static string PlayerPrefsHotlineAndVersion = "syrevia_hotline_version";
    public static string PlayerPrefsConfirmGetUUIDMessage = "syrevia_confirmgetuuidmessage";
    public static string PlayerPrefsForgotPasswordGuide = "syrevia_forgotpasswordguide"; 

    /// <summary>
    /// These four keys work together: SetRegisterDate and IsRegisterActive compare the stored date
    /// with today, and use the count and the limit to decide whether another registration is
    /// allowed.
    /// </summary>
    public static string PlayerPrefsDateRegister = "syrevia_dateregister";
    public static string PlayerPrefsMaxRegisterAccountPerDay = "syrevia_maxregiseteraccountperday";
    public static string PlayerPrefsCreatedAccount = "syrevia_createdaccount";
    public static string PlayerPrefsRegisterLimitMessage = "syrevia_registerlimitmessage";

    /// <summary>
    /// Used as a prefix rather than a full key: GetVideoHelpUrl and SetVideoHelpUrl append a game
    /// name, giving one entry per game.
    /// </summary>
    public static string PlayerPrefsVideoHelpUrl = "syrevia_videohelpurl";
    public static string PlayerPrefsKing7NotificationScreenGameList = "syrevia_notificationscreengamelist";
    public static string PlayerPrefsKing7WebDoiThuong = "syrevia_webdoithuong";

    public static string PlayerPrefsFreeSilingCash = "syrevia_freesilingcash";
    public static string PlayerPrefsActiveNapTienSms = "syrevia_activenaptiensms";
    public static string PlayerPrefsActiveNapTienCard = "syrevia_activenaptiencard";
    public static string PlayerPrefsActiveNapTienInApp = "syrevia_activenaptieninapp";
    public static string PlayerPrefsActiveNapTienSiling = "syrevia_activenaptien_siling";

    public static string PlayerPrefsServerPing = "syrevia_serverping";

    /// <summary>
    /// Also a prefix: the local date is appended, so hidden-news lists are stored separately for
    /// each day.
    /// </summary>
    public static string PlayerPrefsHideNews = "syrevia_hidenews";

    public static string PlayerPrefsLoadNotification = "syrevia_loadnotification";

    public static string PlayerPrefsFBShareLink = "syrevia_fbsharelink";
    public static string PlayerPrefsFBIcon = "syrevia_fbicon";
    public static string PlayerPrefsFBInviteMessage = "syrevia_fb_invite_message";
    public static string PlayerPrefsFBInviteTitle = "syrevia_fb_invite_title";

      public static string PlayerPrefsLoginDailyCount = "syrevia_logindailycount";

    public static string PlayerPrefsFBInviteEnable = "syrevia_fb_invite_enable";

    public static string PlayerPrefsFBLikeEnable = "syrevia_fb_like_enable";

    public static string PlayerPrefsFBShareEnable = "syrevia_fb_share_enable";

    public static string PlayerPrefsMenuFreeGiftEnable = "syrevia_menu_free_giftcode_enable";

    public static string PlayerPrefsGameMiniEnable = "syrevia_game_mini_enable";
    public static string PlayerPrefsGameMiniTaiXiuEnable = "syrevia_game_mini_taixiu_enable";
    public static string PlayerPrefsGameMiniQuaySoEnable = "syrevia_game_mini_quayso_enable";
    public static string PlayerPrefsGameMiniTheCaoEnable = "syrevia_game_mini_thecao_enable";

    public static string PlayerPrefsChatPopupEnable = "syrevia_chatpopup_enable";

    public static string PlayerPrefsOnlineGiftEnable = "syrevia_online_gift_enable";

    public static string PlayerPrefsAgeIconText = "syrevia_age_icon_text";





    /// <summary>
    /// Integer codes compared against the value stored by setLastLoginType. LOGIN_ACCOUNT has no
    /// initializer, so it holds 0, which is also what lastLoginType returns when nothing has been
    /// stored yet.
    /// </summary>
    public static int LOGIN_SOCIAL = 1;
    public static int LOGIN_CHOI_NGAY = 2;

    public static int LOGIN_ACCOUNT;
    #endregion

    #region SessionData

    /// <summary>
    /// Returns true for any stored login type other than the exact text "login", case included. A
    /// key that was never set also gives true, because GetString then returns its default and not
    /// "login".
    /// </summary>
    public static bool isLoginSocial()
    {
        return getLoginType() != "login";
    }

    public static string getLoginType()
    {
        return UnityEngine.PlayerPrefs.GetString(PlayerPrefsLoginTypeKey);
    }

    public static void setLoginType(string val)
    {
        // Save flushes right after the write, so the value survives the app being killed. The
        // other setters in the class repeat this write-then-Save pattern.
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsLoginTypeKey, val);
        UnityEngine.PlayerPrefs.Save();
    }

    public static string getSocialID()
    {
        return UnityEngine.PlayerPrefs.GetString(PlayerPrefsSocialIDKey);
    }

    public static void setSocialID(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsSocialIDKey, val);
        UnityEngine.PlayerPrefs.Save();
    }

    public static string getSocialName()
    {
        return UnityEngine.PlayerPrefs.GetString(PlayerPrefsSocialNameKey);
    }

    public static void setSocialName(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsSocialNameKey, val);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// Under a social login the stored social ID is returned instead of the saved user name.
    /// Whatever setUserName stored is therefore only visible while the login type is exactly
    /// "login".
    /// </summary>
    public static string getUserName()
    {
        if (isLoginSocial())
        {
            return getSocialID();
        }
        return UnityEngine.PlayerPrefs.GetString(PlayerPrefsUserNameKey);
    }

    public static void setUserName(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsUserNameKey, val);
        UnityEngine.PlayerPrefs.Save();
    }

    public static string getUserID()
    {
        return UnityEngine.PlayerPrefs.GetString(PlayerPrefsUserIDKey);
    }

    public static void setUserID(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsUserIDKey, val);
        UnityEngine.PlayerPrefs.Save();
    }

    public static string getUserToken()
    {
        return UnityEngine.PlayerPrefs.GetString(PlayerPrefsUserTokenKey);
    }

    public static void setUserToken(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsUserTokenKey, val);
        UnityEngine.PlayerPrefs.Save();
    }

    public static string getUserAvatar()
    {
        return UnityEngine.PlayerPrefs.GetString(PlayerPrefsUserAvatarKey);
    }

    public static void setUserAvatar(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsUserAvatarKey, val);
        UnityEngine.PlayerPrefs.Save();
    }

    public static string getPassword()
    {
        return UnityEngine.PlayerPrefs.GetString(PlayerPrefsPasswordKey);
    }

    public static void setPassword(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsPasswordKey, val);
        UnityEngine.PlayerPrefs.Save();
    }

    public static string getPlayerName()
    {
        return UnityEngine.PlayerPrefs.GetString(PlayerPrefsPlayerNameKey);
    }

    public static void setPlayerName(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsPlayerNameKey, val);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// Uses inverted encoding: 0, including a key that was never set, means new, and
    /// UpdateNewPlayer or newPlayerAddGold write 1 to mark the player as no longer new.
    /// </summary>
    public static bool isNewPlayer()
    {
        return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsIsNewPlayerKey) == 0;
    }

    public static void UpdateNewPlayer()
    {
        // No Save follows this write, so it reaches disk only at the next PlayerPrefs.Save call
        // from another setter or at Unity's own save on quit.
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsIsNewPlayerKey, 1);
    }

    #region Xử lý player chips

    /// <summary>
    /// Clears the new-player flag and then stores the gold. The Save inside setPlayerGold flushes
    /// both writes together.
    /// </summary>
    public static void newPlayerAddGold(float gold)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsIsNewPlayerKey, 1);
        setPlayerGold(gold);
    }

    public static int getPlayerGold()
    {
        // Gold is stored as a float, and the cast truncates toward zero, so 1234.9 is read back as
        // 1234. A float holds whole numbers exactly only up to 16,777,216.
        return (int)UnityEngine.PlayerPrefs.GetFloat(PlayerPrefsPlayerGoldKey);
    }

    public static string getPlayerGoldAsString()
    {
        // The "n0" format adds group separators and drops decimals using the current culture;
        // 1234567 becomes "1,234,567" under an English culture.
        return string.Format("{0:n0}", getPlayerGold());
    }

    public static void setPlayerGold(float val)
    {
        UnityEngine.PlayerPrefs.SetFloat(PlayerPrefsPlayerGoldKey, val);
        UnityEngine.PlayerPrefs.Save();
    }

    #endregion

    public static bool isRememberUsername()
    {
        // An unset key reads as 0, so remembering the user name is off until
        // setIsRememberUsername(true) is called.
        return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsIsRememberUsername) == 1;
    }

    public static void setIsRememberUsername(bool val)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsIsRememberUsername, val ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }

    public static bool isAutoLogin()
    {
        return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsIsAutoLogin) == 1;
    }

    public static void setIsAutoLogin(bool val)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsIsAutoLogin, val ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }

    public static int lastLoginType()
    {
        return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsLastLoginType);
    }

    public static void setLastLoginType(int val)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsLastLoginType, val);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// Toggles the setting rather than setting it: it reads the current state through IsSoundOn,
    /// writes the opposite and returns the state read back. While the review flag is 0, IsSoundOn
    /// returns false, so the call writes 1 but still returns false.
    /// </summary>
    public static bool SetSound()
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsSound, IsSoundOn() ? 0 : 1);
        UnityEngine.PlayerPrefs.Save();
        return IsSoundOn();


    }

    /// <summary>
    /// Sound is off by default, because an unset key reads as 0 and only 1 means on.
    /// </summary>
    public static bool IsSoundOn()
    {
        //Luon tat am thanh khi dang o trong apps store
        if (!IsAppReviewFinished())
        {
            return false;
        }
        return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsSound) == 1;
    }

    /// <summary>
    /// The same toggle as SetSound, applied to music and sharing the same review-gate behaviour
    /// through IsMusicOn.
    /// </summary>
    public static bool SetMusic()
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsMusic, IsMusicOn() ? 0 : 1);
        UnityEngine.PlayerPrefs.Save();
        return IsMusicOn();
    }

    public static bool IsMusicOn()
    {
        //Luon tat nhac khi dang o trong apps store
        if (!IsAppReviewFinished())
        {
            return false;
        }
        return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsMusic) == 1;
    }

    /// <summary>
    /// The same toggle pattern, but IsVibrateOn has no review gate, so the returned value does
    /// follow the write.
    /// </summary>
    public static bool SetVibrate()
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsVibrate, IsVibrateOn() ? 0 : 1);
        UnityEngine.PlayerPrefs.Save();
        return IsVibrateOn();
    }

    public static bool IsVibrateOn()
    {
        return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsVibrate) == 1;
    }

    public static UnityEngine.Sprite getAvata(int avataid)
    {
        // Builds the path for a sprite under a Resources folder; an id of 3 gives "Avata/avata_3".
        // Resources.Load returns null when no sprite exists at that path.
        return UnityEngine.Resources.Load<UnityEngine.Sprite>(string.Format("Avata/avata_{0}", avataid));
    }

    #region LAST JOIN ZONE

    public static string getLastJoinZone()
    {
        return UnityEngine.PlayerPrefs.GetString(PlayerPrefsLastJoinZone);
    }

    public static void setLastJoinZone(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsLastJoinZone, val);
        UnityEngine.PlayerPrefs.Save();
    }

    #endregion


    #region ENTER GAME

    public static string getEnterGame()
    {
        return UnityEngine.PlayerPrefs.GetString(PlayerPrefsEnterGame);
    }

    public static void setEnterGame(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsEnterGame, val);
        UnityEngine.PlayerPrefs.Save();
    }

    #endregion

    #region SFS

    public static string getSfsHost()
    {
        return UnityEngine.PlayerPrefs.GetString(PlayerPrefsSfsHost);
    }

    public static void setSfsHost(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsSfsHost, val);
        UnityEngine.PlayerPrefs.Save();
    }

    public static int getSfsPort()
    {
        // Returns 0 when no port has been stored, so a caller must have set it before connecting.
        return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsSfsPort);
    }

    public static void setSfsPort(int val)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsSfsPort, val);
        UnityEngine.PlayerPrefs.Save();
    }

    #endregion

    #region GAME SERVERD ID
    public static string getGameServerId()
    {
        return UnityEngine.PlayerPrefs.GetString(PlayerPrefsGameServerId);
    }

    public static void setGameServerId(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsGameServerId, val);
        UnityEngine.PlayerPrefs.Save();
    }
    #endregion

    //Mang nap sms;
    public static int getSmsNetwork()
    {
        return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsSmsNetwork);
    }

    public static void setSmsNetwork(int val)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsSmsNetwork, val);
        UnityEngine.PlayerPrefs.Save();
    }
    

    /// <summary>
    /// Reverses the gate used elsewhere: during review, invites report as blocked whatever is
    /// stored. Otherwise only a stored 1 blocks them.
    /// </summary>
    public static bool IsBlockInvite()
    {
        if (!IsAppReviewFinished())
        {
            return true;
        }
        return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsBlockInvite) == 1;
    }

    /// <summary>
    /// Toggles through IsBlockInvite. During review that method returns true, so this writes 0 but
    /// still returns true.
    /// </summary>
    public static bool SetBlockInvite()
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsBlockInvite, IsBlockInvite() ? 0 : 1);
        UnityEngine.PlayerPrefs.Save();
        return IsBlockInvite();
    }

    public static string getSelectedCurrency()
    {
        return UnityEngine.PlayerPrefs.GetString(PlayerPrefsSelectedCurrency);
    }

    public static void setSelectedCurrency(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsSelectedCurrency, val);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// Inverted encoding: a stored 0 or a missing key means a new member.
    /// </summary>
    public static bool IsNewMember()
    {
        return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsIsNewMember) == 0;
    }

    public static void SetIsNewMember(bool val)
    {
        // true is stored as 0 and false as 1, matching the inverted read in IsNewMember.
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsIsNewMember, val ? 0 : 1);
        UnityEngine.PlayerPrefs.Save();
    }
    #endregion

    #region FAN PAGE
    public static string GetFanPage()
    {
        return UnityEngine.PlayerPrefs.GetString(PlayerPrefsFanPage);
    }
    public static void SetFanPage(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsFanPage, val);
        UnityEngine.PlayerPrefs.Save();
    }
    #endregion

    #region Max room
    public static int GetMaxRoom()
    {
        // Both 0 and a missing key yield 48. Because 0 cannot be told apart from unset, a real
        // limit of 0 cannot be stored.
        return (UnityEngine.PlayerPrefs.GetInt(PlayerPrefsMaxRoom) == default(int)) ? 48 : UnityEngine.PlayerPrefs.GetInt(PlayerPrefsMaxRoom);
    }

    public static void SetMaxRoom(int val)
    {
        // A 0 passed in becomes 48, matching the getter's fallback. Negative values are stored
        // unchanged.
        if (val == default(int))
        {
            val = 48;
        }

        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsMaxRoom, val);
        UnityEngine.PlayerPrefs.Save();
    }
    #endregion

    #region FORGOT PASSWORD
    public static string GetSmsForgotPasswordContent()
    {
        return UnityEngine.PlayerPrefs.GetString(PlayerPrefsSmsForgotPasswordContent);
    }

    public static void SetSmsForgotPasswordContent(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsSmsForgotPasswordContent, val);
        UnityEngine.PlayerPrefs.Save();
    }

    public static string GetSmsForgotPasswordNumber()
    {
        return UnityEngine.PlayerPrefs.GetString(PlayerPrefsSmsForgotPasswordNumber);
    }

    public static void SetSmsForgotPasswordNumber(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsSmsForgotPasswordNumber, val);
        UnityEngine.PlayerPrefs.Save();
    }
    #endregion

    #region CSKH
    public static string GetCSKHNumber()
    {
        return UnityEngine.PlayerPrefs.GetString(PlayerPrefsCSKHNumber);
    }

    public static void SetCSKHNumber(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsCSKHNumber, val);
        UnityEngine.PlayerPrefs.Save();
    }
    #endregion

    #region QUICK SMS
    public static string GetQuickSmsVT()
    {
        // The fallback applies only when the key is missing. A stored empty string is returned as
        // it is, unlike GetQuickSmsNumber, which also replaces empty. The default contains
        // bracketed tokens that this class does not replace.
        return (UnityEngine.PlayerPrefs.HasKey(PlayerPrefsQuickSmsVT)) ? UnityEngine.PlayerPrefs.GetString(PlayerPrefsQuickSmsVT) : "MW 10000 TP6 NAP [userId]/[currency]";
    }
    public static void SetQuickSmsVT(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsQuickSmsVT, val);
        UnityEngine.PlayerPrefs.Save();
    }

    public static string GetQuickSmsVN()
    {
        // Same HasKey-based fallback as GetQuickSmsVT, with a different default text.
        return UnityEngine.PlayerPrefs.HasKey(PlayerPrefsQuickSmsVN) ? UnityEngine.PlayerPrefs.GetString(PlayerPrefsQuickSmsVN) : "MW TP6 NAP10 [userId]/[currency]";
    }
    public static void SetQuickSmsVN(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsQuickSmsVN, val);
        UnityEngine.PlayerPrefs.Save();
    }

    public static string GetQuickSmsMB()
    {
        return UnityEngine.PlayerPrefs.HasKey(PlayerPrefsQuickSmsMB) ? UnityEngine.PlayerPrefs.GetString(PlayerPrefsQuickSmsMB) : "MW TP6 NAP10 [userId]/[currency]";
    }

    public static void SetQuickSmsMB(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsQuickSmsMB, val);
        UnityEngine.PlayerPrefs.Save();
    }


    public static string GetQuickSmsDefault()
    {
        return UnityEngine.PlayerPrefs.HasKey(PlayerPrefsQuickSmsDefault) ? UnityEngine.PlayerPrefs.GetString(PlayerPrefsQuickSmsDefault) : "MW 10000 TP6 NAP [userId]/[currency]";
    }
    public static void SetQuickSmsDefault(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsQuickSmsDefault, val);
        UnityEngine.PlayerPrefs.Save();
    }

    public static string GetQuickSmsNumber()
    {
        // Replaces both a missing and an empty stored number with the built-in default, because
        // GetString returns its default for a missing key.
        return string.IsNullOrEmpty(UnityEngine.PlayerPrefs.GetString(PlayerPrefsQuickSmsNumber)) ? "9029" : UnityEngine.PlayerPrefs.GetString(PlayerPrefsQuickSmsNumber);
    }

    public static void SetQuickSmsNumber(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsQuickSmsNumber, val);
        UnityEngine.PlayerPrefs.Save();
    }

    public static bool IsQuickSmsActive()
    {
        // Defaults to inactive: true only when the key exists and holds exactly 1.
        return UnityEngine.PlayerPrefs.HasKey(PlayerPrefsQuickSmsActive) && (UnityEngine.PlayerPrefs.GetInt(PlayerPrefsQuickSmsActive) == 1);
    }

  
    public static void SetQuickSmsActive(bool val)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsQuickSmsActive, val ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }
    #endregion

    #region AppReview
    public static bool HasIOSUUID()
    {
        // True only once a non-empty value has been stored, for example by the first call to
        // GetIOSUUID.
        return !string.IsNullOrEmpty(UnityEngine.PlayerPrefs.GetString(PlayerPrefsIOSUUID));
    }

    /// <summary>
    /// Creates the identifier lazily: on the first call with nothing stored, a new GUID is
    /// generated and saved, and later calls return that same value until the key is deleted or
    /// overwritten. Guid.ToString gives 32 hex digits with hyphens, 36 characters in all.
    /// </summary>
    public static string GetIOSUUID()
    {
        if (string.IsNullOrEmpty(UnityEngine.PlayerPrefs.GetString(PlayerPrefsIOSUUID)))
        {
            System.Guid gid = System.Guid.NewGuid();
            string val = gid.ToString();
            SetIOSUUID(val);
        }
        return UnityEngine.PlayerPrefs.GetString(PlayerPrefsIOSUUID);
    }

    public static void SetIOSUUID(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsIOSUUID, val);
        UnityEngine.PlayerPrefs.Save();
    }

    public static string GetHotlineAndVersion()
    {
        // The default is returned only when the key is absent. A stored empty string is shown as
        // empty.
        return (UnityEngine.PlayerPrefs.HasKey(PlayerPrefsHotlineAndVersion)) ? UnityEngine.PlayerPrefs.GetString(PlayerPrefsHotlineAndVersion) : "v1.0 Hotline: 0000.000.000";
    }
    public static void SetHotlineAndVersion(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsHotlineAndVersion, val);
        UnityEngine.PlayerPrefs.Save();
    }

    public static string GetConfirmUUIDMessage()
    {
        return UnityEngine.PlayerPrefs.HasKey(PlayerPrefsConfirmGetUUIDMessage) ? UnityEngine.PlayerPrefs.GetString(PlayerPrefsConfirmGetUUIDMessage) : "Ứng dụng sẽ sử dụng thông tin thiết bị của bạn làm thông tin đăng nhập ?";
    }
    public static void SetConfirmUUIDMessage(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsConfirmGetUUIDMessage, val);
        UnityEngine.PlayerPrefs.Save();
    }

    public static string GetForgotPasswordGuide()
    {
        return UnityEngine.PlayerPrefs.HasKey(PlayerPrefsForgotPasswordGuide) ? UnityEngine.PlayerPrefs.GetString(PlayerPrefsForgotPasswordGuide) : "Vui lòng nhập tên đăng nhập của bạn. Mật khẩu sẽ được gửi về số điện thoại bạn đã đăng ký. (Phí dịch vụ 1000vnđ)";
    }
    public static void SetForgotPasswordGuide(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsForgotPasswordGuide, val);
        UnityEngine.PlayerPrefs.Save();
    }

    public static bool IsAppReviewFinished()
    {
        // A missing key counts as finished, so the gates stay open unless a value has been stored
        // explicitly. Once the key exists, anything other than 1 reads as still in review.
        if (!UnityEngine.PlayerPrefs.HasKey(PlayerPrefsAppReviewFinished))
        {
            return true;
        }
        return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsAppReviewFinished) == 1;
    }

    /// <summary>
    /// Despite the name, true means finished: it writes 1, which makes IsAppReviewFinished return
    /// true and opens the gated features.
    /// </summary>
    public static void SetAppInReviewStatus(bool val)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsAppReviewFinished, val ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }
    #endregion

    #region Register account with limited max account per day;
    public static string GetRegisterLimitMessage()
    {
        // The default text is fixed and is not built from GetMaxResiterAccountPerDay, so changing
        // the limit does not change this message.
        return UnityEngine.PlayerPrefs.HasKey(PlayerPrefsRegisterLimitMessage) ? UnityEngine.PlayerPrefs.GetString(PlayerPrefsRegisterLimitMessage) : "Bạn đã tạo quá 2 account cho phép trong 1 ngày";
    }
    public static void SetRegisterLimitMessage(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsRegisterLimitMessage, val);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// Counts registrations per local day. With no stored date, or a date other than today, the
    /// count restarts at 1; on the same day it increments. Two calls on one day give 2, and the
    /// first call on the next day gives 1 again.
    /// </summary>
    public static void SetRegisterDate()
    {
        DateTime date = DateTime.Now;
        // In a custom format "/" is the culture's date separator, so the text depends on the
        // current culture. A culture change between calls can make the stored and current strings
        // differ and reset the count.
        string today = date.ToString("dd/MM/yyyy");
        string dateRegister = UnityEngine.PlayerPrefs.HasKey(PlayerPrefsDateRegister) ? UnityEngine.PlayerPrefs.GetString(PlayerPrefsDateRegister) : string.Empty;

        if (string.IsNullOrEmpty(dateRegister) || dateRegister != today)
        {
            SetCreatedAccount(1);
        }
        else
        {
            AddCreatedAccount();
        }

        // The date is written after the count so that the comparison above sees the previous
        // registration's date.
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsDateRegister, today);
        UnityEngine.PlayerPrefs.Save();
    }

    public static int GetMaxResiterAccountPerDay()
    {
        // 0 or a missing key falls back to 2, so a limit of 0 cannot be stored.
        return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsMaxRegisterAccountPerDay) == 0 ? 2 : UnityEngine.PlayerPrefs.GetInt(PlayerPrefsMaxRegisterAccountPerDay);
    }

    public static void SetMaxRegisterAccountPerDay(int val)
    {
        // Mirrors the getter: 0 is replaced with 2 before it is stored. Negative values pass
        // through.
        if (val == 0)
        {
            val = 2;
        }
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsMaxRegisterAccountPerDay, val);
        UnityEngine.PlayerPrefs.Save();
    }

    public static int GetCreatedAccount()
    {
        return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsCreatedAccount);
    }

    public static void AddCreatedAccount()
    {
        // A read-modify-write with no locking. A missing key starts the count from 0.
        int current = GetCreatedAccount();
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsCreatedAccount, current + 1);
        UnityEngine.PlayerPrefs.Save();
    }

    public static void SetCreatedAccount(int val)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsCreatedAccount, val);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// Allows registration when nothing was registered today. Otherwise it compares the limit with
    /// today's count: with a limit of 2, a count of 1 allows another and a count of 2 blocks.
    /// </summary>
    public static bool IsRegisterActive()
    {
        DateTime d = System.DateTime.Now;
        string today = d.ToString("dd/MM/yyyy");
        string dateRegister = UnityEngine.PlayerPrefs.HasKey(PlayerPrefsDateRegister) ? UnityEngine.PlayerPrefs.GetString(PlayerPrefsDateRegister) : string.Empty;
        if (string.IsNullOrEmpty(dateRegister) || dateRegister != today)
        {
            return true;
        }

        return GetMaxResiterAccountPerDay() > GetCreatedAccount();
    }
    #endregion

    #region VideoHelp
    /// <summary>
    /// Returns empty during review. Otherwise it returns the entry stored under the prefix plus
    /// gameName, or empty if none exists; the gameName text must match the one used in
    /// SetVideoHelpUrl exactly.
    /// </summary>
    public static string GetVideoHelpUrl(string gameName)
    {
        if (!IsAppReviewFinished())
        {
            return string.Empty;
        }

        return (UnityEngine.PlayerPrefs.HasKey(PlayerPrefsVideoHelpUrl + gameName)) ? UnityEngine.PlayerPrefs.GetString(PlayerPrefsVideoHelpUrl + gameName) : string.Empty;
    }

    public static void SetVideoHelpUrl(string gameName, string val)
    {
        // Not gated, so a URL stored during review is kept and returned once IsAppReviewFinished
        // becomes true.
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsVideoHelpUrl + gameName, val);
        UnityEngine.PlayerPrefs.Save();
    }
    #endregion

    #region King7NotificationScreen
    public static string GetNotificationScreenGameList()
    {
        return UnityEngine.PlayerPrefs.HasKey(PlayerPrefsKing7NotificationScreenGameList) ? UnityEngine.PlayerPrefs.GetString(PlayerPrefsKing7NotificationScreenGameList) : "Syrevia đỉnh cao game bài, chơi nhiều thắng lớn.";
    }

    public static void SetNotificationScreenGameList(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsKing7NotificationScreenGameList, val);
        UnityEngine.PlayerPrefs.Save();
    }
    #endregion

    #region WEB_DOI_THUONG

    public static string GetWebDoiThuongUrl()
    {
        // Gated the same way as video help: empty during review, and empty when no URL has been
        // stored.
        if (!IsAppReviewFinished())
        {
            return string.Empty;
        }
        return UnityEngine.PlayerPrefs.HasKey(PlayerPrefsKing7WebDoiThuong) ? UnityEngine.PlayerPrefs.GetString(PlayerPrefsKing7WebDoiThuong) : string.Empty;
    }

    public static void SetWebDoiThuongUrl(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsKing7WebDoiThuong, val);
        UnityEngine.PlayerPrefs.Save();
    }
    #endregion

    #region ACTIVE_NAP_TIEN_SMS_CARD_INAPP
    /// <summary>
    /// These top-up flags default to enabled when the key is missing, unlike the Facebook and
    /// mini-game flags, which default to disabled. Only a stored 1 enables once the key exists.
    /// </summary>
    public static bool IsActiveNapTienSms()
    {
        if (UnityEngine.PlayerPrefs.HasKey(PlayerPrefsActiveNapTienSms))
        {
            return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsActiveNapTienSms) == 1;
        }
        return true;
    }
    public static void SetActiveNapTienSms(bool val)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsActiveNapTienSms, val ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }

    public static bool IsActiveNapTienCard()
    {
        if (UnityEngine.PlayerPrefs.HasKey(PlayerPrefsActiveNapTienCard))
        {
            return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsActiveNapTienCard) == 1;
        }
        return true;
    }
    public static void SetActiveNapTienCard(bool val)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsActiveNapTienCard, val ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }

    public static bool IsActiveNapTienInApp()
    {
        if (UnityEngine.PlayerPrefs.HasKey(PlayerPrefsActiveNapTienInApp))
        {
            return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsActiveNapTienInApp) == 1;
        }
        return true;
    }
    public static void SetActiveNapTienInApp(bool val)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsActiveNapTienInApp, val ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }
    #endregion

    #region SERVER_PING

    public static string GetServerPing()
    {
        // The built-in fallback is used only when the key is absent.
        return UnityEngine.PlayerPrefs.HasKey(PlayerPrefsServerPing) ? UnityEngine.PlayerPrefs.GetString(PlayerPrefsServerPing) : "203.0.113.10";
    }

    public static void SetServerPing(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsServerPing, val);
        UnityEngine.PlayerPrefs.Save();
    }
    #endregion

    #region HIDE THONG BAO
    /// <summary>
    /// Reads only today's list, so hidden items reappear once the local date changes. The list is
    /// split on ';' and searched for the exact token, so with a list of "&lt;today&gt;;news_7", id
    /// 7 matches but id 70 does not. An empty list splits to a single empty token and matches
    /// nothing.
    /// </summary>
    public static bool IsHideNew(int thongBaoId)
    {
        DateTime time = System.DateTime.Now;
        string today = time.ToString("dd/MM/yyyy");
        string hides = UnityEngine.PlayerPrefs.HasKey(PlayerPrefsHideNews + today) ? UnityEngine.PlayerPrefs.GetString(PlayerPrefsHideNews + today) : string.Empty;
        return Array.IndexOf(hides.Split(';'), "news_" + thongBaoId.ToString()) >= 0;
    }

    public static void SetHideThongBao(int thongBaoId)
    {
        DateTime time = System.DateTime.Now;
        string today = time.ToString("dd/MM/yyyy");
        string hides = UnityEngine.PlayerPrefs.HasKey(PlayerPrefsHideNews + today) ? UnityEngine.PlayerPrefs.GetString(PlayerPrefsHideNews + today) : string.Empty;
        // The first hide of the day finds an empty list, which lacks the date, so the list starts
        // with today's date. That leading token never equals a "news_" entry, so it does not
        // disturb IsHideNew.
        if (!hides.Contains(today))
        {
            hides = today;
        }

        // Hiding ids 5 and then 9 gives "<today>;news_5;news_9". Hiding the same id twice appends
        // it twice, which IsHideNew still reads correctly. Lists from earlier days stay stored
        // under their own keys.
        hides = hides + ";news_" + thongBaoId.ToString();

        UnityEngine.PlayerPrefs.SetString(PlayerPrefsHideNews + today, hides);
        UnityEngine.PlayerPrefs.Save();
    }
    #endregion

    #region Load notification
    public static void SetLoadNotification(bool val)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsLoadNotification, val ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// Off during review and off when the key is missing. Only a stored 1 enables loading.
    /// </summary>
    public static bool IsLoadNotification()
    {
        if (!IsAppReviewFinished())
        {
            return false;
        }
        if (UnityEngine.PlayerPrefs.HasKey(PlayerPrefsLoadNotification))
        {
            return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsLoadNotification) == 1;
        }
        return false;
    }
    #endregion

    #region Facebook Share and Link
    public static string GetFBShareLink()
    {
        // These Facebook defaults apply only when the key is absent; a stored empty string is
        // returned as it is.
        return UnityEngine.PlayerPrefs.HasKey(PlayerPrefsFBShareLink) ? UnityEngine.PlayerPrefs.GetString(PlayerPrefsFBShareLink) : "http://cardgame.example/";
    }

    public static void SetFBShareLink(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsFBShareLink, val);
        UnityEngine.PlayerPrefs.Save();
    }

    public static string GetFBIcon()
    {
        return UnityEngine.PlayerPrefs.HasKey(PlayerPrefsFBIcon) ? UnityEngine.PlayerPrefs.GetString(PlayerPrefsFBIcon) : "https://my.cardgame.example/images/icon.png";
    }

    public static void SetFBIcon(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsFBIcon, val);
        UnityEngine.PlayerPrefs.Save();
    }

    public static string GetFBInviteTitle()
    {
        return UnityEngine.PlayerPrefs.HasKey(PlayerPrefsFBInviteTitle) ? UnityEngine.PlayerPrefs.GetString(PlayerPrefsFBInviteTitle) : "Syrevia đỉnh cao game bài";
    }

    public static void SetFBInviteTitle(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsFBInviteTitle, val);
        UnityEngine.PlayerPrefs.Save();
    }

    public static string GetFBInviteMessage()
    {
        return UnityEngine.PlayerPrefs.HasKey(PlayerPrefsFBInviteMessage) ? UnityEngine.PlayerPrefs.GetString(PlayerPrefsFBInviteMessage) : " mời bạn chơi game Syrevia!";
    }

    public static void SetFBInviteMessage(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsFBInviteMessage, val);
        UnityEngine.PlayerPrefs.Save();
    }
    #endregion

    #region Login daily
    public static void SetLoginDailyCount(int val)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsLoginDailyCount, val);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// An unset key makes GetInt return 0, so this gives the same result as GetBonusLoginCount()
    /// &gt; 0. The HasKey check does not change the outcome.
    /// </summary>
    public static bool HasBonusLogin()
    {
        if (UnityEngine.PlayerPrefs.HasKey(PlayerPrefsLoginDailyCount))
        {
            return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsLoginDailyCount) > 0;
        }
        return false;
    }

    public static int GetBonusLoginCount()
    {
        return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsLoginDailyCount);
    }
    #endregion

    #region PopupFBGift
    public static void SetFBInviteEnable(bool val)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsFBInviteEnable, val ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }
    /// <summary>
    /// The Facebook popup flags default to disabled and are not gated by the review flag.
    /// </summary>
    public static bool IsFBInviteEnable()
    {
        if (UnityEngine.PlayerPrefs.HasKey(PlayerPrefsFBInviteEnable))
        {
            return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsFBInviteEnable) == 1;
        }
        return false;
    }

    public static void SetFBLikeEnable(bool val)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsFBLikeEnable, val ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }
    public static bool IsFBLikeEnable()
    {
        if (UnityEngine.PlayerPrefs.HasKey(PlayerPrefsFBLikeEnable))
        {
            return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsFBLikeEnable) == 1;
        }
        return false;
    }

    public static void SetFBShareEnable(bool val)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsFBShareEnable, val ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }
    public static bool IsFBShareEnable()
    {
        if (UnityEngine.PlayerPrefs.HasKey(PlayerPrefsFBShareEnable))
        {
            return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsFBShareEnable) == 1;
        }
        return false;
    }
    #endregion

    #region GameMini
    public static void SetGameMiniEnable(bool val)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsGameMiniEnable, val ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }
    /// <summary>
    /// Gated by the review flag and disabled by default. The per-game flags that follow have no
    /// gate of their own.
    /// </summary>
    public static bool IsGameMiniEnable()
    {
        if (!IsAppReviewFinished())
        {
            return false;
        }

        if (UnityEngine.PlayerPrefs.HasKey(PlayerPrefsGameMiniEnable))
        {
            return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsGameMiniEnable) == 1;
        }
        return false;
    }

    public static void SetGameMiniTaiXiuEnable(bool val)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsGameMiniTaiXiuEnable, val ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }
    public static bool IsGameMiniTaiXiuEnable()
    {
        if (UnityEngine.PlayerPrefs.HasKey(PlayerPrefsGameMiniTaiXiuEnable))
        {
            return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsGameMiniTaiXiuEnable) == 1;
        }
        return false;
    }

    public static void SetGameMiniQuaySoEnable(bool val)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsGameMiniQuaySoEnable, val ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }
    public static bool IsGameMiniQuaySoEnable()
    {
        if (UnityEngine.PlayerPrefs.HasKey(PlayerPrefsGameMiniQuaySoEnable))
        {
            return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsGameMiniQuaySoEnable) == 1;
        }
        return false;
    }

    public static void SetGameMiniTheCaoEnable(bool val)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsChatPopupEnable, val ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }
    public static bool IsGameMiniTheCaoEnable()
    {
        if (UnityEngine.PlayerPrefs.HasKey(PlayerPrefsChatPopupEnable))
        {
            return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsChatPopupEnable) == 1;
        }
        return false;
    }

    public static void SetChatPopupEnable(bool val)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsGameMiniTheCaoEnable, val ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }
    public static bool IsChatPopupEnable()
    {
        if (UnityEngine.PlayerPrefs.HasKey(PlayerPrefsGameMiniTheCaoEnable))
        {
            return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsGameMiniTheCaoEnable) == 1;
        }
        return false;
    }
    #endregion

    #region Online Gift
    public static void SetOnlineGiftEnable(bool val)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsOnlineGiftEnable, val ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }
    /// <summary>
    /// Gated by the review flag and disabled when no value has been stored.
    /// </summary>
    public static bool IsOnlineGiftEnable()
    {
        if (!IsAppReviewFinished())
        {
            return false;
        }

        if (UnityEngine.PlayerPrefs.HasKey(PlayerPrefsOnlineGiftEnable))
        {
            return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsOnlineGiftEnable) == 1;
        }
        return false;
    }
    #endregion

    #region Freegiftmenu
    public static void SetMenuFreeGiftEnable(bool val)
    {
        UnityEngine.PlayerPrefs.SetInt(PlayerPrefsMenuFreeGiftEnable, val ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }
    /// <summary>
    /// Same gating and default as the online gift flag.
    /// </summary>
    public static bool IsMenuFreeGiftEnable()
    {
        if (!IsAppReviewFinished())
        {
            return false;
        }

        if (UnityEngine.PlayerPrefs.HasKey(PlayerPrefsMenuFreeGiftEnable))
        {
            return UnityEngine.PlayerPrefs.GetInt(PlayerPrefsMenuFreeGiftEnable) == 1;
        }
        return false;
    }
    #endregion

    #region Age Icon
    public static string GetAgeIconText()
    {
        return UnityEngine.PlayerPrefs.HasKey(PlayerPrefsAgeIconText) ? UnityEngine.PlayerPrefs.GetString(PlayerPrefsAgeIconText) : string.Empty;
    }

    /// <summary>
    /// There is no separate visibility flag: the icon counts as visible exactly when non-empty text
    /// has been stored.
    /// </summary>
    public static bool IsAgeIconVisible()
    {
        return !string.IsNullOrEmpty(GetAgeIconText());
    }

    public static void SetAgeIconText(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsAgeIconText, val);
        UnityEngine.PlayerPrefs.Save();
    }
    #endregion

    #region ACTIVE_SILING_NAP_TIEN
    /// <summary>
    /// One string serves as both the switch and the message. Empty or missing means top-up is
    /// active; any non-empty text means inactive, and that text is what GetInActiveNapSilingMsg
    /// returns.
    /// </summary>
    public static void SetActiveNapSiling(string val)
    {
        UnityEngine.PlayerPrefs.SetString(PlayerPrefsActiveNapTienSiling, val);
        UnityEngine.PlayerPrefs.Save();
    }
    public static string GetInActiveNapSilingMsg()
    {
        if (UnityEngine.PlayerPrefs.HasKey(PlayerPrefsActiveNapTienSiling))
        {
            return UnityEngine.PlayerPrefs.GetString(PlayerPrefsActiveNapTienSiling);
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns true when the key is missing or empty. Storing any non-empty message turns the
    /// feature off, and storing an empty string turns it back on.
    /// </summary>
    public static bool IsActiveNapSiling()
    {
        if (UnityEngine.PlayerPrefs.HasKey(PlayerPrefsActiveNapTienSiling))
        {
            return string.IsNullOrEmpty(UnityEngine.PlayerPrefs.GetString(PlayerPrefsActiveNapTienSiling));
        }
        return true;
    }
    #endregion
}
