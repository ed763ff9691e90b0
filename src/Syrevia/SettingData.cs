/*
 * Static properties that read and write game settings, player stats and flags in PlayerPrefs, each
 * stored under its own key. PlayerPrefs returns 0 or an empty string for a missing key, so the
 * encodings are chosen to give sensible defaults on first launch. Some booleans store 0 for true,
 * so they default to on, and others store 1 for true, so they default to off. The two fields at
 * the end are not stored and reset each run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Syrevia {
  public class SettingData {


    /// <summary>
    /// Stored inverted, so 0 means on. A missing key therefore reads as true.
    /// </summary>
    public static bool Vibrate {
      get {
        return PlayerPrefs.GetInt("Vibrate")==0?true:false;
      }
      set {
        if (value) {          
          PlayerPrefs.SetInt("Vibrate", 0);
        } else {
          PlayerPrefs.SetInt("Vibrate", 1);
        }
      }
    }


    public static bool Sound {
      get {
        return PlayerPrefs.GetInt("Sound")==0?true:false;
      }
      set {
        if (value) {          
          PlayerPrefs.SetInt("Sound", 0);
        } else {
          PlayerPrefs.SetInt("Sound", 1);
        }       
      }
    }

    /// <summary>
    /// A stored 0, or a missing key, reads as skin 1.
    /// </summary>
    public static int Skin {
      get {
        return PlayerPrefs.GetInt("Skin")==0?1:PlayerPrefs.GetInt("Skin");
      }
      set {
        PlayerPrefs.SetInt("Skin", value);
      }
    }

    public static string SaveGame {
        get {
          return PlayerPrefs.GetString("saveGame");
        }
        set {
          PlayerPrefs.SetString("saveGame", value);
        }
      }


    /// <summary>
    /// Stored as 1 for true, so a missing key reads as false.
    /// </summary>
    public static bool IsContinue {
      get {
        if(PlayerPrefs.GetInt("Continue")==1){
                return true;
            }
            return false;
      }
      set {
        if (value) {          
                    PlayerPrefs.SetInt("Continue", 1);
        } else {                    
                    PlayerPrefs.SetInt("Continue", 0);
        }
      }
    }

    public static bool IsPause {
        get
        {
            if (PlayerPrefs.GetInt("Pause") == 1)
            {
                return true;
            }
            return false;
      }
      set {
        if (value) {          
                    PlayerPrefs.SetInt("Pause", 1);
        } else {
                    PlayerPrefs.SetInt("Pause", 0);
        }
      }
    }    

    public static int Difficult {
      get {
                return PlayerPrefs.GetInt("Difficult");
      }
      set {
                PlayerPrefs.SetInt("Difficult", value);
      }
    }

    public static float GameCash {
      get {
                return PlayerPrefs.GetFloat("GameCash");
      }
      set {
                PlayerPrefs.SetFloat("GameCash", value);
      }
    }

    public static string UserName {

      get {
                return PlayerPrefs.GetString("UserName");
      }
      set {
                PlayerPrefs.SetString("UserName", value);
      }
    }

    public static string UserAvatar  {
      get {
                return PlayerPrefs.GetString("UserAvatar");
      }
      set {
                PlayerPrefs.SetString("UserAvatar", value);
      }
    }
    
    

    public static float UserCash {
      get {
                return PlayerPrefs.GetFloat("UserCash");
      }
      set {
                PlayerPrefs.SetFloat("UserCash", value);
      }
    }

    public static int UserExp {
      get {
                return PlayerPrefs.GetInt("UserExp");
      }
      set {
                PlayerPrefs.SetInt("UserExp", value);
      }
    }

    /// <summary>
    /// Derived from UserExp and never stored. Each band's division gives 0 inside that band, so
    /// stars step up at 600, 1800, 3600, 6000 and 9000 exp. For example, 2000 exp gives 2 +
    /// 200/1800 = 2.
    /// </summary>
    public static int UserStar {
      get {
                int exp = PlayerPrefs.GetInt("UserExp");
                int star = 0;
                if(exp < 600){
            star = exp / 600;
          } else if(exp < 1800) {
            star = 1 + (exp - 600) / 1200;
          } else if(exp < 3600) {
            star = 2 + (exp - 1800) / 1800;
          } else if(exp < 6000) {
            star = 3 + (exp - 3600) / 2400;
          } else if(exp < 9000) {
            star = 4 + (exp - 6000) / 3000;
          } else {
            star = 5;
          }
          return star;
      }
    }

    public static int GamesPlayed {
      get {
        return PlayerPrefs.GetInt("GamesPlayed");
      }
      set {
        PlayerPrefs.SetInt("GamesPlayed", value);
      }
    }

    public static int GamesWin {
      get {
        return PlayerPrefs.GetInt("GamesWin");        
      }
      set {
        PlayerPrefs.SetInt ("GamesWin", value);
      }
    }





    /// <summary>
    /// Stored inverted, so a fresh install with no key reads as true. Setting false writes 1.
    /// </summary>
    public static bool IsFirstOpen {
      get {
                if (PlayerPrefs.GetInt("IsFirstOpen") == 0)
                    return true;
                return false;
      }
      set {
                if (value)
                {                    
                    PlayerPrefs.SetInt("IsFirstOpen", 0);
                }
                else
                    PlayerPrefs.SetInt("IsFirstOpen", 1);
      }
    }

    public static bool IsFirstChangeInfo {
      get {
                if (PlayerPrefs.GetInt("IsFirstChangeInfo") == 0)
                    return true;
                return false;
      }
      set {
                if (value)
                {                    
                    PlayerPrefs.SetInt("IsFirstChangeInfo", 0);
                }
                else
                    PlayerPrefs.SetInt("IsFirstChangeInfo", 1);
      }
    }

    /// <summary>
    /// Only the date is saved, as yyyy/MM/dd, so the time of day is lost. When nothing is stored,
    /// today's date is formatted and parsed back, which gives midnight today.
    /// </summary>
    public static DateTime LastLogin {
      get {

                if (string.IsNullOrEmpty(PlayerPrefs.GetString("LastLogin")))
                {
                    DateTime dt = DateTime.Now;
                    string st = dt.ToString("yyyy/MM/dd");
                    return DateTime.Parse(st);
                }                    
                else
                    return DateTime.Parse(PlayerPrefs.GetString("LastLogin"));
      }
      set {
                string st = value.ToString("yyyy/MM/dd");
                PlayerPrefs.SetString("LastLogin", st);
      }
    }

    /// <summary>
    /// Plain static fields, not saved to PlayerPrefs, so they reset to false on every launch.
    /// </summary>
    public static bool CheckDemLa;

    public static bool CheckSolo = false;
  }
}
